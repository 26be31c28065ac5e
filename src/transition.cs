/*
 * Links the intro transition to what follows it. startDialog shows the dialog and text manager and
 * hides this object, and toCPUArea loads the CPUIntro scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class transition : MonoBehaviour
{
    public GameObject textMgr;
    public GameObject dialog;

    public void startDialog()
    {
        dialog.SetActive(true);
        textMgr.SetActive(true);
        gameObject.SetActive(false);
    }

    public void toCPUArea()
    {
        SceneManager.LoadScene("CPUIntro");
    }
}
