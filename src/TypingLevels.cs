using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a message into the Text on this object after a start delay, and can also erase it from the
/// end.
/// </summary>
public class TypingLevels : MonoBehaviour
{

    public static TypingLevels instance;
    // The component that will be displaying the text
    public Text textComp;
    public Image arrowIcon;

    // The MESSAGE to be shown
    public  string message = "Hello World";

    // The delay before the typing starts
    // The delay before typing each character
    public float startdelay = 2f;
    public float typingDelay = 0.01f;


	// Use this for initialization
	void Start () {
        // Set in Start rather than Awake, so instance is not this object before its first frame.
        instance = this;
    }



    public void Typer(string msg,float startTime)
    {
        // Start typing text
        message = msg;
        startdelay = startTime;
        // Started by name so it can be stopped with StopCoroutine("TypeIn").
        StartCoroutine("TypeIn");

    }
	
	void Awake(){
	  textComp = GetComponent<Text>();
	}

public	IEnumerator TypeIn()
    {
        // Wait for initial delay
        yield return new WaitForSeconds(startdelay);

        // For each character in the text:
        for (int i = 0; i <= message.Length; i++)
        {
            // Add one more character from the message
			if(i ==70)
			{
				arrowIcon.gameObject.SetActive(true);
			}
            // i runs from 0 to message.Length inclusive, so the text goes from empty to the whole
            // message.
            textComp.text = message.Substring(0, i);
            // Wait for the specified amount of delay between each characters
            yield return new WaitForSeconds(typingDelay);
        }
        StartCoroutine("clearText");
    }

    public IEnumerator TypeOff()
    {
        // Shortens the text one character per step until it is empty.
        for (int i = message.Length; i >= 0; i--)
        {
            // Remove one character from the currently typed text
            textComp.text = message.Substring(0, i);

            // Wait for the specified amount of delay between each characters
            yield return new WaitForSeconds(typingDelay);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

	IEnumerator clearText() {
     
      yield return new WaitForSeconds(2f);
         


	}
}
