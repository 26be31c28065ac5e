using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenu : MonoBehaviour
{
    public GameObject[] SFXObjects;
    public GameObject transition;
    public Sprite[] music, sfx;
    private AudioSource[] sfxaud = new AudioSource[3];
    private bool isMusicOn, isSFXOn;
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
        GameObject buttons = EventSystem.current.currentSelectedGameObject;

        switch (buttons.name)
        {
            case "Music":
                if (isMusicOn)
                {
                    aud.UnPause();
                    buttons.transform.GetChild(0).GetComponent<Image>().sprite = music[0];
                }
                else
                {
                    aud.Pause();
                    buttons.transform.GetChild(0).GetComponent<Image>().sprite = music[1];
                }
                isMusicOn = !isMusicOn;
                break;
            case "sfx":
                if(isSFXOn)
                {
                    foreach(AudioSource aud in sfxaud)
                    {
                        aud.playOnAwake = true;
                    }
                    buttons.transform.GetChild(0).GetComponent<Image>().sprite = sfx[0];
                }
                else
                {
                    foreach (AudioSource aud in sfxaud)
                    {
                        aud.playOnAwake = false;
                    }
                    buttons.transform.GetChild(0).GetComponent<Image>().sprite = sfx[1];
                }
                isSFXOn = !isSFXOn;
                break;
            case "newGame":
                transition.SetActive(true);
                Invoke("NewGame", 2);
                break;
            case "credits":
                SceneManager.LoadScene("credits");
                break;
            case "quitGame":
                Application.Quit();
                break;
        }

        Debug.Log(isMusicOn + " " + isSFXOn);
    }




    public void NewGame()
    {
        SceneManager.LoadScene("Introduction");
    }
}
