/*
 * Moves the attached UI RectTransform upward at a constant rate every frame, as for scrolling
 * credits.
 */
using UnityEngine;

public class scroll : MonoBehaviour
{
    private RectTransform content;
    void Start()
    {
        content = gameObject.GetComponent<RectTransform>();
    }
 
    void Update()
    {
        var temp = content.anchoredPosition;
        // Multiplying by deltaTime makes the movement 100 units per second whatever the frame
        // rate, for example 1.67 per frame at 60 fps.
        temp.y += 100f * Time.deltaTime;
        content.anchoredPosition = temp;
    }
}
