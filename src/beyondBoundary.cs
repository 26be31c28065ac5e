/*
 * Reloads the active scene by name when an object tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class beyondBoundary : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
