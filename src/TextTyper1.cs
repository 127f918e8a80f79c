using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types ObjectivesOfMission entries into MissionDescription, with the AudioSource enabled only
/// while typing.
/// </summary>
public class TextTyper1 : MonoBehaviour
{
    public string[] ObjectivesOfMission;
    public Text MissionDescription;
    private string message;
    private Text textComp;
    private int TotalChar;
    private int typedLetters = 0;
    public float letterPause = 0.2f;

    void Start()
    {

    }

    public void GetText(int Num)
    {
        // Num is 1-based: Num 1 shows ObjectivesOfMission[0].
        MissionDescription.text = ObjectivesOfMission[Num - 1];

        textComp = MissionDescription;
        message = textComp.text;
        TotalChar = message.Length;
        textComp.text = string.Empty;
        GetComponent<AudioSource>().enabled = true;
        // Reset before the start: the first letter is typed before StartCoroutine returns.
        typedLetters = 0;
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {

            textComp.text += letter;
            typedLetters++;
            // The sound is turned off when the counter reaches TotalChar - 1, one letter before
            // the text is complete, or after the only letter of a one-letter text.
            if (typedLetters >= TotalChar - 1)
            {
                gameObject.GetComponent<AudioSource>().enabled = false;
            }

            yield return 0;
            yield return new WaitForSeconds(letterPause);
        }
    }
}
