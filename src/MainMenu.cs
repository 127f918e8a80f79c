/*
 * Runs the main menu. It shows the saved earnings, shows the unlock dialog only when "GamePlay"
 * reads "Game", and shows the privacy panel until "Privacy" is stored as 1, mirroring that state
 * into CashText.instance.Privacy. Play makes an ad call and then loads level selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{ public GameObject PrivacyPolicy;
    public static MainMenu instance;

    public GameObject UnlockDialoge;
    public Text LevelCashText;

    void OnEnable()
    {

        LevelCashText.text = "$" + PlayerPrefs.GetInt("Earning");
        instance = this;
        if (PlayerPrefs.GetString("GamePlay") == "Game")
        {
            UnlockDialoge.SetActive(true);
        }
        else if (PlayerPrefs.GetString("GamePlay") != "Game")
        {
            UnlockDialoge.SetActive(false);
        }
    }

    private void Awake()
    {
        // Awake runs before OnEnable. A missing "Privacy" key reads 0, so a first launch shows the
        // panel.
        if (PlayerPrefs.GetInt("Privacy") == 0)
        {
            PrivacyPolicy.SetActive(true);
            CashText.instance.Privacy = true;
        }
        if (PlayerPrefs.GetInt("Privacy") == 1)
        {
            PrivacyPolicy.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
       
        LevelCashText.text = "$" + PlayerPrefs.GetInt("Earning");
    }

    public void Play()
    {
        AdsLoader.instance.MainMenuStart_Ads();
        bl_SceneLoader._instance.LoadLevel("Level Selection");
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void VisitWeb()
    {
        Application.OpenURL("https://privacy.example/policy");

        // Opening the policy page records acceptance but leaves the panel on screen.
        PlayerPrefs.SetInt("Privacy", 1);

    }

    public void PrivacyPolicyOpen()
    {
        CashText.instance.Privacy = true;
        PrivacyPolicy.SetActive(true);
    }
    public void AcceptFunc()
    {
        CashText.instance.Privacy = false;
        PrivacyPolicy.SetActive(false);
        // Saving 1 here keeps Awake from showing the panel on later launches.
        PlayerPrefs.SetInt("Privacy", 1);
    }
}
