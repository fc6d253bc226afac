/*
 * A typewriter effect. Speak passes the label's current text in, saves it to text, clears the
 * label, and adds it back one character every delayWrite seconds; at the 0.05 s default, 40
 * characters take 2 s. StopSpeak stops by name and leaves the partial text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class WriteDialogue : MonoBehaviour
{
    public float delayWrite = 0.05f;
    public TextMeshProUGUI TextDialogue;
    public string text;

    public void Speak()
    {
        StartCoroutine("WriteText", TextDialogue.text);
    }

    public void StopSpeak()
    {
        StopCoroutine("WriteText");
    }

    IEnumerator WriteText(string dialogue)
    {
        // The dialogue argument was captured before the clear, so the loop still writes the whole
        // string.
        if (TextDialogue.text != "")
        {
            text = TextDialogue.text;
            TextDialogue.text = "";
        }

        for (int letter = 0; letter < dialogue.Length; letter++)
        {
            TextDialogue.text += dialogue[letter];
            yield return new WaitForSeconds(delayWrite);
        }
        
    }
}
