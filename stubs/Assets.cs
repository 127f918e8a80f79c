// Stand-ins for the outside assets that src/ calls (a car controller with its settings, scene
// manager and camera; a scene loader; a minimap; a tween library) and for the ad service: only the
// members that src/ calls, written from those callers. No driving physics, map or ads.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RCC_Settings
{
    public static RCC_Settings Instance { get; } = new RCC_Settings();
    public MobileController mobileController;
    public enum MobileController { TouchScreen, SteeringWheel }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
}

public class RCC_SceneManager
{
    public static RCC_SceneManager Instance { get; } = new RCC_SceneManager();
    public RCC_CarControllerV3 activePlayerVehicle;
}

public class RCC_Camera : MonoBehaviour
{
    public RCC_CarControllerV3 playerCar;
}

/// <summary>Each scene holds one; it hands loads on to the engine.</summary>
public class bl_SceneLoader : MonoBehaviour
{
    public static bl_SceneLoader _instance;
    void Awake() => _instance = this;
    public void LoadLevel(string level) => SceneManager.LoadSceneAsync(level);
}

public class bl_MiniMap : MonoBehaviour
{
    public static bl_MiniMap instance;
    public GameObject m_Target;
    void Awake() => instance = this;
}

/// <summary>A punch: the scale jumps by the "x" and "y" amounts and settles back over a second.</summary>
public class iTween : MonoBehaviour
{
    Vector3 start;
    float x, y, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.start = target.transform.localScale;
        tween.x = args["x"] as float? ?? 0;
        tween.y = args["y"] as float? ?? 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float left = Math.Max(0, 1 - elapsed);
        transform.localScale = new Vector3(start.x + x * left, start.y + y * left, start.z);
        if (left == 0) Destroy(this);
    }
}

/// <summary>The ad service is not rebuilt: no ad is ever shown.</summary>
public class AdsLoader
{
    public static AdsLoader instance { get; } = new AdsLoader();
    public void MainMenuStart_Ads() => Debug.Log("AdsLoader: no ad service here, no ad shown");
}
