/*
 * Plays the map's audio source on request, and closeThis deactivates this object's parent.
 */
using UnityEngine;

public class map : MonoBehaviour
{
    private AudioSource mapClose;
    
    void Start()
    {
        mapClose = gameObject.GetComponent<AudioSource>();    
    }

    public void PlaySound()
    {
        mapClose.Play();
    }

    public void closeThis()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
