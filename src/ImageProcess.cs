/*
 * Resizes its RectTransform to the screen's pixel size when it wakes.
 */
using UnityEngine;

public class ImageProcess : MonoBehaviour
{
    void Awake()
    {
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
    }
}
