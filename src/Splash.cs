/*
 * After a brief realtime wait, sets "GamePlay" to "NotGame", so the menu's unlock dialog stays
 * hidden, and loads the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Splash : MonoBehaviour
{

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSecondsRealtime(0.002f);
        PlayerPrefs.SetString("GamePlay", "NotGame");
        bl_SceneLoader._instance.LoadLevel("Main Menu");
    }

}
