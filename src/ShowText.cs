/*
 * On player contact, shows a tutorial text and, if ifShow is set, an image, while freezing game
 * time for `time` real seconds. Then it clears both and sets timeScale back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ShowText : MonoBehaviour
{
    public Text txt_Tutorial;
    public string text;
    public GameObject image;
    public bool ifShow;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        // Turns a typed backslash-n from the inspector into a real line break.
        text = text.Replace("\\n", "\n");
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            StartCoroutine(ShowAndOff());
        }
    }

    IEnumerator ShowAndOff()
    {
        txt_Tutorial.text = text;
        image.SetActive(ifShow);
        Time.timeScale = 0.0f;
        yield return new WaitForSecondsRealtime(time);
        Time.timeScale = 1;
        txt_Tutorial.text = "";
        image.SetActive(false);
    }
}
