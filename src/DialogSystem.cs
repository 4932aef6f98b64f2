/*
 * Shows a dialog read from a text asset one line at a time, typing each line letter by letter and
 * going back to the main menu after the last one. Lines are split at line breaks, with empty lines
 * dropped. A line that is only a speaker marker sets the coloured name label and is consumed, so
 * the spoken text comes from the next entry. A tap when a line is done starts the next one, and a
 * tap while typing makes the rest of the line appear at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DialogSystem : MonoBehaviour
{
    private List<string> txtList = new List<string>();

    public Text textLabel;
    public Text Name;
    public TextAsset testFile;

    public int index;

    private bool textFinished = true;
    private bool cancelTyping;
    private bool canTap = true;

    public float textSpeed;
    
    /// <summary>
    /// Awake runs before OnEnable, so the list is filled before the first line is typed.
    /// </summary>
    void Awake(){
        GetTextFromFile(testFile);
        textFinished = true;
    }

    void OnEnable(){
        StartCoroutine(SetTextUI());
        
    }

    private void Update() {
        if(Input.touchCount > 0) {
            // After the last line, SetTextUI has advanced index to the list count, and that is
            // what ends the dialog.
            if(canTap == true && index == txtList.Count) {
                index = 0;
                StartCoroutine(GameManager.instance.MainMenu());
                canTap = false;
                return;
            }

            // canTap lets one touch act only once; it is re-armed when the touch ends.
            if(canTap == true) {
                canTap = false;
                if(textFinished && !cancelTyping) {
                    StartCoroutine(SetTextUI());
                } else if (!textFinished) {
                    cancelTyping = !cancelTyping;
                }
            }
            if(Input.GetTouch(0).phase == TouchPhase.Ended) {
                canTap = true;
            }
        }
    }

    IEnumerator SetTextUI()
    {
        textFinished = false;
        textLabel.text = "";
        switch (txtList[index])
        {
            case "B":
                Name.text = "<color=#54ff9f>Brother</color>";
                index ++;
                break;
            case "G":
                Name.text = "<color=#FE1CA8>Rikki</color>";
                index ++;
                break;
            case "G’":
                Name.text = "<color=#00bfff>Rikki</color>";
                index ++;
                break;
            case "G&G’":
                Name.text = "<color=#FE1CA8>Rik</color><color=#00bfff>ki</color>";
                index ++;
                break;
        }
        // Stops at Length-1; the full line is written after the loop.
        for (int letter = 0; letter < txtList[index].Length-1; letter ++)
        {
            // Once cancelTyping is set, the loop runs on without waiting, so the full line is
            // written in the same frame.
            if (cancelTyping == false)
            {
                textLabel.text += txtList[index][letter];
                yield return new WaitForSeconds(textSpeed);
            }
        }
        textLabel.text = txtList[index];
        cancelTyping = false;
        textFinished = true;
        index ++;
}

    void GetTextFromFile(TextAsset file)
    {
        txtList.Clear();
        index = 0;
        var lineData = file.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (var line in lineData)
        {
            txtList.Add(line);
        }
    }
}
