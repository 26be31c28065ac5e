/*
 * Loads the scene named in SceneToLoad a quarter second after an object tagged "Player" enters
 * this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal : MonoBehaviour
{
    public string SceneToLoad;
    private void OnTriggerEnter(Collider other) 
    {
        if(other.CompareTag("Player"))
        {
            // Invoke looks the method up by its name string, so renaming TeleportToScene silently
            // breaks the portal.
            Invoke("TeleportToScene", .25f);
        }
    }
    private void TeleportToScene()
    {
        SceneManager.LoadScene(SceneToLoad);
    }
}
