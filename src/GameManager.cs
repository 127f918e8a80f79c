using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Conductor of the "GamePlay" scene. LevelNos is 0-based: "Level" holds the 1-based choice from
/// level selection. The chosen level's first car gets control; ParkFunc hands it on from zone to
/// zone, and the last zone completes the level.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public Level[] Levels;
    public int LevelNos;

    public GameObject Loader;
    public GameObject CurrentParkingPoint;
    public GameObject RccCam;

    // Child 0 of the park bar is the fill.
    public Image ParkImage;
    public Text CarParkedText;
    public int parkindex;

    public GameObject LevelCompletePanel;
    public int LevelReward;

    void Awake()
    {
        instance = this;
        LevelNos = PlayerPrefs.GetInt("Level") - 1;
    }

    IEnumerator Start()
    {
        Levels[LevelNos].LevelObject.SetActive(true);

        Loader = Levels[LevelNos].StartCar;
        Loader.GetComponent<RCC_CarControllerV3>().canControl = true;
        RCC_SceneManager.Instance.activePlayerVehicle = Loader.GetComponent<RCC_CarControllerV3>();
        RccCam.GetComponent<RCC_Camera>().playerCar = Loader.GetComponent<RCC_CarControllerV3>();
        bl_MiniMap.instance.m_Target = Loader;

        CurrentParkingPoint = Levels[LevelNos].StartParkingPoint;
        CarParkedText.text = parkindex.ToString();

        // "Game" makes the main menu show its unlock dialog on return.
        PlayerPrefs.SetString("GamePlay", "Game");

        // TypingLevels sets its instance in its own Start, so the message waits one frame.
        yield return null;
        TypingLevels.instance.Typer(Levels[LevelNos].Message, 2f);
    }

    /// <summary>
    /// ParkFunc has just pointed CurrentParkingPoint at the next zone, which starts hidden.
    /// </summary>
    public IEnumerator waitforNextPark()
    {
        yield return new WaitForSeconds(1f);
        CurrentParkingPoint.SetActive(true);
    }

    public void LevelCompleteFunc()
    {
        // Level selection has one button per level, so nothing past the last level is unlocked.
        if (LevelNos + 2 > PlayerPrefs.GetInt("UnlockedLevel") && LevelNos + 2 <= Levels.Length)
        {
            PlayerPrefs.SetInt("UnlockedLevel", LevelNos + 2);
        }
        PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") + LevelReward);
        LevelCompletePanel.SetActive(true);
    }
}

[System.Serializable]
public class Level
{
    public GameObject LevelObject;
    public GameObject StartCar;
    public GameObject StartParkingPoint;
    public string Message;
    // ParkFunc moves the next car to LoadingPositions[parkindex].
    public GameObject[] LoadingPositions;
}
