/*
 * Turns this object toward the camera every frame and shows its first child only while an object
 * tagged Player is inside its trigger.
 */
using UnityEngine;

public class InteractButton : MonoBehaviour
{
    public Transform Camera;

    void Start()
    {
    }

    void Update()
    {
        transform.LookAt(Camera);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
