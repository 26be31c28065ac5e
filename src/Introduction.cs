/*
 * Activates the transition object once the shared dialog index reaches 6, and keeps doing so each
 * frame after that.
 */
using UnityEngine;

public class Introduction : MonoBehaviour
{
    public GameObject transition;

    private void Update()
    { 
        if(TextManager.index == 6)
        {
            this.transition.SetActive(true);
        }
    }
}
