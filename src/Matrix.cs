/*
 * Scrolls the material on this object's RawImage vertically over time: at speed 0.5 and 10 seconds
 * the offset is (0, 5).
 */
using UnityEngine;

public class Matrix : MonoBehaviour
{
    public float speed = 0.5f;

    void Update()
    {
        Vector2 offset = new Vector2 (0, Time.time * speed);
        gameObject.GetComponent<UnityEngine.UI.RawImage>().material.mainTextureOffset = offset;
    }
}
