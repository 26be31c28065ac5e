/*
 * Pages through tutorial video clips, with each paired with an instruction text, using the A and D
 * keys or the hint buttons. Moving past the last clip ends the tutorial. It gives camera control
 * back, clears the player's cutscene state, shows the HUD and turns off this object.
 */
using UnityEngine;
using UnityEngine.Video;
using TMPro;

public class tutorial : MonoBehaviour
{
    public TextMeshProUGUI instruction;
    /// <summary>
    /// Read with the same index as tutorialClip, so it must hold at least as many entries.
    /// </summary>
    public string[] instructions;
    public GameObject player;
    public GameObject Camera;
    public VideoClip[] tutorialClip;
    public VideoPlayer tutorialPlayer;
    private int index;
    // Start is called before the first frame update
    void Start()
    {
        index = 0;
        // Only the clip is set here. The instruction text keeps whatever it shows until the first
        // page change.
        tutorialPlayer.clip = tutorialClip[index];
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.A))
        {
            OnPreviousHint();
        }
        else if(Input.GetKeyDown(KeyCode.D))
        {
            OnNextHint();
        }
    }
    public void OnNextHint()
    {
        // On the last clip, the next hint closes the tutorial and returns control instead of
        // moving the index.
        if(index < tutorialClip.Length-1)
        {
            index++;
            instruction.text = instructions[index];
            tutorialPlayer.clip = tutorialClip[index];
        }
        else
        {
            Camera.GetComponent<cameraFollow>().isCutScene = false;
            player.GetComponent<playerController>().setCutscence();
            player.GetComponent<playerController>().HuD.SetActive(true);
            gameObject.SetActive(false);
        }
    }
    public void OnPreviousHint()
    {
        // At the first clip nothing happens, so the index never goes below 0.
        if(index > 0)
        {
            index--;
            instruction.text = instructions[index];
            tutorialPlayer.clip = tutorialClip[index];
        }
    }
}
