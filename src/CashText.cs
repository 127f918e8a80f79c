using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cash label of the main menu. It shows no cash while MainMenu has the privacy panel up.
/// </summary>
public class CashText : MonoBehaviour
{
    public static CashText instance;
    public bool Privacy;

    private Text cashText;

    void Awake()
    {
        instance = this;
        cashText = GetComponent<Text>();
    }

    void Update()
    {
        if (Privacy)
        {
            cashText.text = string.Empty;
        }
        else
        {
            cashText.text = "$" + PlayerPrefs.GetInt("Earning");
        }
    }
}
