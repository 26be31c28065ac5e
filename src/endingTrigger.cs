/*
 * When an object tagged Player enters, calls isEnding on the ramArea component of the linked
 * object.
 */
using UnityEngine;

public class endingTrigger : MonoBehaviour
{
    public GameObject cutsceneScript;

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            cutsceneScript.GetComponent<ramArea>().isEnding();
        }
    }
}
