/*
 * Reveals the Text on this object one letter at a time. Start copies and clears the text, then
 * TypeText appends a letter every letterPause seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


public class TextTyper : MonoBehaviour
{

    private string message;
    private Text textComp;
    private int TotalChar;
    private int typedLetters = 0;
    public float letterPause = 0.2f;


    // Use this for initialization
    void Start()
    {

        textComp = GetComponent<Text>();
        message = textComp.text;
        TotalChar = message.Length;
        textComp.text = string.Empty;
        StartCoroutine(TypeText());


    }
   


    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            textComp.text += letter;
            typedLetters++;
            // On the final letter, one extra frame is waited before the last pause.
            if (typedLetters == TotalChar)
            {
                yield return  0;
            }

            yield return new WaitForSeconds(letterPause);
        }
    }
}
