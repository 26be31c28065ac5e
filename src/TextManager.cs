/*
 * Shows dialogue lines letter by letter and plays a sound when the player moves on. A coroutine
 * appends one character every typingSpeed seconds. NextSentence either fills in the rest of the
 * line at once or, if the line is already complete, moves to the next line. The line index is
 * static, so it is shared across instances and read by cutscene logic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
    public GameObject nextButton;
    public TextMeshProUGUI textDisplay;
    public string[] sentences;
    /// <summary>
    /// Static and shared with the cutscene controller, which also increments it. Setting it to
    /// sentences.Length marks the dialogue as finished.
    /// </summary>
    public static int index;
    [Range(0f,1f)]
    public float typingSpeed;
    private AudioSource Diaud;
    // Start is called before the first frame update
    void Start()
    {
        Diaud = GetComponent<AudioSource>();
        textDisplay.text = "";
        // The coroutine is started by its string name so that StopCoroutine("Type") can stop it.
        // Stopping by name only works for coroutines started this way.
        StartCoroutine("Type");
        nextButton.transform.parent.GetComponent<Button>().interactable = true;
        Debug.Log("Starting type");
        
    }
    void Update()
    {
        // Once index reaches sentences.Length the space key stops working, so a finished dialogue
        // can't be advanced past the end.
        if(index < sentences.Length && index >= 0)
        {
            if(Input.GetKeyDown(KeyCode.Space))
            {
                NextSentence();
            }
        }
    }
    IEnumerator Type()
    {
        foreach(char letter in sentences[index].ToCharArray())
        {
            textDisplay.text += letter;
            yield return new WaitForSeconds(typingSpeed);
        }
        
    }

    public void NextSentence()
    {
        
        // Matching the full sentence means typing is done. Otherwise this press skips the typing
        // effect and shows the whole line.
        if(textDisplay.text == sentences[index])
        {
            Diaud.Play();
            if(index < sentences.Length-1)
            {
                index++;
                textDisplay.text = "";
                StartCoroutine("Type");
            }
            else
            {
                // Placing the index past the last line tells Update to ignore the space key from
                // now on.
                index = sentences.Length;
                // Hides the ancestor four levels above the next button, which takes the whole
                // dialogue panel out of view.
                nextButton.transform.parent.parent.parent.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            StopCoroutine("Type");
            textDisplay.text = "";
            textDisplay.text = sentences[index];
        }
    }
    public void startCoroutine()
    {
        textDisplay.text = "";
        StartCoroutine("Type");
    }
    public void stopCoroutine()
    {
        StopCoroutine("Type");
    }
}
