/*
 * Sets up the level-selection screen from the saved "UnlockedLevel" count, which is forced to at
 * least 1, and keeps the earnings label current. OnEnable marks finished levels, shows every
 * unlocked button and gives the newest one a BubbleFast component. LevelNo is the button handler.
 * For an unlocked level it moves BubbleFast and the child 6 highlight to the chosen button, types
 * that mission's objective through TypeText and saves the choice under "Level". For a locked level
 * it raises LockDialoge, which LockOk closes. Play stays disabled until typing nearly ends, and
 * Playbtn and Back leave through bl_SceneLoader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{

    /// <summary>
    /// Indexed by level number minus one; the code toggles each button's children by position (1 to
    /// 4 and 6), so the child order in every button matters.
    /// </summary>
    public GameObject[] LevelBtns;
    public string[] ObjectivesOfMission;
    public Text MissionDescription;
    public GameObject LockDialoge;

    public int loadingPercent;

    public int count = 0;

    private string message;
    private int TotalChar;
    private int typedLetters = 0;


    public bool IsLocked = false;

    public static LevelSelectionScript instance;

    public Button play;


    public float letterPause = 0.0001f;
    public bool Active = true;
    public Text LevelCashText;
    private void OnEnable()
    {

        instance = this;
        LevelCashText.text = "$" + PlayerPrefs.GetInt("Earning");
        count = 0;
        play.interactable = false;
        loadingPercent = 0;
        // GetInt returns 0 for a missing key, so a first run becomes 1; this keeps the index
        // UnlockedLevel - 1 used below at 0 or more.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
        }

        // Only levels before the newest get both completion children. Example: UnlockedLevel 3
        // marks buttons 0 and 1, and button 2 stays unmarked as the current level.
        for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevel") - 1; i++)
        {
            if (PlayerPrefs.GetInt("UnlockedLevel") > 1)
            {
                LevelBtns[i].transform.GetChild(3).gameObject.SetActive(true);
                LevelBtns[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            }
        }
        // Every unlocked button, indices 0 to UnlockedLevel - 1, has child 4 hidden.
        for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevel"); i++)
        {
            LevelBtns[i].transform.GetChild(4).gameObject.SetActive(false);
        }

        // The newest unlocked button gets child 2 and the BubbleFast component; LevelNo later
        // finds that component by scanning the unlocked buttons.
        LevelBtns[PlayerPrefs.GetInt("UnlockedLevel") - 1].transform.GetChild(2).gameObject.SetActive(true);

        LevelBtns[PlayerPrefs.GetInt("UnlockedLevel") - 1].gameObject.AddComponent<BubbleFast>();
    }




    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

       
        // Redrawn every frame, so changes other scripts make to "Earning" show without a
        // notification.
        LevelCashText.text = "$" + PlayerPrefs.GetInt("Earning");
    }

    public void LeftFun()

    {
        // Keeps count at 0 or above.
        if (count > 0)
        {
            count--;
        }

        if (count < 1)
        {

        }
    }

    public void RightFun()
    {


    }

    public void LevelNo(int Levelno)
    {


        // Levelno is 1-based, so a value equal to UnlockedLevel selects the newest level.
        if (Levelno <= PlayerPrefs.GetInt("UnlockedLevel"))
        {

            // Strips BubbleFast and child 6 from whichever unlocked button carries them, so only
            // the chosen button has them afterwards.
            for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevel"); i++)
            {
                if (LevelBtns[i].GetComponent<BubbleFast>())
                {
                    Destroy(LevelBtns[i].GetComponent<BubbleFast>());
                    LevelBtns[i].transform.GetChild(6).gameObject.SetActive(false);
                }

            }

            LevelBtns[Levelno - 1].AddComponent<BubbleFast>();
            LevelBtns[Levelno - 1].transform.GetChild(6).gameObject.SetActive(true);

            // ObjectivesOfMission must have an entry for every selectable level, because it is
            // indexed with Levelno - 1.
            MissionDescription.text = ObjectivesOfMission[Levelno - 1];

            // The label is copied into message and then cleared, so TypeText rebuilds it from
            // empty.
            textComp = MissionDescription;
            message = textComp.text;
            TotalChar = message.Length;
            textComp.text = string.Empty;
            // Reset before the start: the first letter is typed before StartCoroutine returns.
            typedLetters = 0;
            StartCoroutine(TypeText());
           
            
            // The 1-based choice is kept in PlayerPrefs so that the gameplay scene loaded by
            // Playbtn can read it.
            PlayerPrefs.SetInt("Level", Levelno);
            Debug.Log("Level Loaded");

        }
       
        else
        {
            // Stays true until LockOk closes the dialog.
            IsLocked = true;
            LockDialoge.SetActive(true);
            

        }
    }
	 private Text textComp;
    /// <summary>
    /// While typing, every unlocked button is disabled. Play and the buttons come back when
    /// typedLetters reaches TotalChar - 1: on the second-to-last letter, or on the only letter of a
    /// one-letter mission.
    /// </summary>
    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            Active = false;
            textComp.text += letter;
            typedLetters++;
            for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevel"); i++)
            {
                LevelBtns[i].GetComponent<Button>().interactable = false;
            }
            if (typedLetters >= TotalChar - 1)
            {
                play.interactable = true;
                for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevel"); i++)
                {
                    LevelBtns[i].GetComponent<Button>().interactable = true;
                    Active = true;
                }
              
            }
            // Waiting one frame and then letterPause gives each letter at least two frames,
            // because the default pause is shorter than a frame.
            yield return  0;
            yield return new WaitForSeconds(letterPause);
        }
    }

    public void LockOk()
    {

        LockDialoge.SetActive(false);
        IsLocked = false;
    }

    public void Playbtn()
    {
        bl_SceneLoader._instance.LoadLevel("GamePlay");

    }

    public void Back()
    {
        // "NotGame" makes MainMenu.OnEnable hide its unlock dialog on return.
        PlayerPrefs.SetString("GamePlay", "NotGame");
        bl_SceneLoader._instance.LoadLevel("Main Menu");

    }
}
