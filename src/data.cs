/*
 * Lets a caller hide this object through deleteMe.
 */
using UnityEngine;

public class data : MonoBehaviour
{
    public void deleteMe()
    {
        gameObject.SetActive(false);
    }
}
