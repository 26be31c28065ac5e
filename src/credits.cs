/*
 * Gives the credits screen a close action that loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class credits : MonoBehaviour
{
    public void onClose()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
