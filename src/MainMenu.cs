/*
 * Handles the main menu's buttons through one click handler, which picks an action from the
 * selected button's name. It pauses or resumes the menu music, switches play-on-awake for up to
 * three sound-effect sources, swaps each toggle's icon, and starts a new game, opens the credits
 * or quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenu : MonoBehaviour
{
    public GameObject[] SFXObjects;
    public GameObject transition;
    public Sprite[] music, sfx;
    /// <summary>
    /// Fixed at three slots, and Start fills one per SFXObjects entry.
    /// </summary>
    private AudioSource[] sfxaud = new AudioSource[3];
    private bool isMusicOff, isSFXOff;
    private AudioSource aud;

    void Start()
    {
        for(int i = 0; i < SFXObjects.Length; i++)
        {
            sfxaud[i] = SFXObjects[i].GetComponent<AudioSource>();
        }
        aud = GetComponent<AudioSource>();
    }

    public void Onclick()
    {
        // Names must match the case labels exactly; any other name does nothing except the log
        // below.
        GameObject button = EventSystem.current.currentSelectedGameObject;

        switch (button.name)
        {
            case "Music":
                if (isMusicOff)
                {
                    aud.UnPause();
                    button.transform.GetChild(0).GetComponent<Image>().sprite = music[0];
                }
                else
                {
                    aud.Pause();
                    button.transform.GetChild(0).GetComponent<Image>().sprite = music[1];
                }
                isMusicOff = !isMusicOff;
                break;
            case "sfx":
                if(isSFXOff)
                {
                    foreach(AudioSource aud in sfxaud)
                    {
                        // Only playOnAwake changes, so this affects sources when they next awake
                        // and does not start or stop a sound that is already playing.
                        aud.playOnAwake = true;
                    }
                    button.transform.GetChild(0).GetComponent<Image>().sprite = sfx[0];
                }
                else
                {
                    foreach (AudioSource aud in sfxaud)
                    {
                        aud.playOnAwake = false;
                    }
                    button.transform.GetChild(0).GetComponent<Image>().sprite = sfx[1];
                }
                isSFXOff = !isSFXOff;
                break;
            case "newGame":
                transition.SetActive(true);
                // The scene load waits two seconds after the transition object is shown.
                Invoke("NewGame", 2);
                break;
            case "credits":
                SceneManager.LoadScene("credits");
                break;
            case "quitGame":
                Application.Quit();
                break;
        }

        Debug.Log(isMusicOff + " " + isSFXOff);
    }




    public void NewGame()
    {
        SceneManager.LoadScene("Introduction");
    }
}
