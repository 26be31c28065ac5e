/*
 * Sets the gate animator's close flag when an object tagged Player enters. Nothing here clears it
 * again.
 */
using UnityEngine;

public class gateTrigger : MonoBehaviour
{
    public GameObject gates;
    private Animator gateAnim;

    private void Start()
    {
        gateAnim = gates.GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            gateAnim.SetBool("gateClose", true);
        }
    }
}
