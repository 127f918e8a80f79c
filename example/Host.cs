using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of a player's session: taps, waits, drives and the screen. Each command ends
/// with one frame.
/// </summary>
public static class Host
{
    /// <summary>
    /// "Type.Method [argument]" taps the method on the first active component of that type;
    /// "wait SECONDS" runs frames; "drive OBJECT SECONDS" has the player's car touch that trigger;
    /// "show" prints the screen.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ');
        try
        {
            if (words[0] == "wait") SceneManager.Run(Seconds(words[1]));
            else if (words[0] == "drive") Drive(Find(string.Join(" ", words[1..^1])), Seconds(words[^1]));
            else if (words[0] == "show") Show();
            else Tap(words[0].Split('.'), string.Join(" ", words.Skip(1)));
        }
        catch (Exception)
        {
            Console.WriteLine("Unknown command or object: " + line);
        }
        SceneManager.Run();
    }

    public static GameObject Find(string name) => SceneManager.Objects.First(go => go.name == name && go.activeInHierarchy);

    static float Seconds(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Tap(string[] names, string argument)
    {
        Type type = typeof(GameManager).Assembly.GetType(names[0]) ?? typeof(bl_SceneLoader).Assembly.GetType(names[0]);
        var target = (Component)UnityEngine.Object.FindObjectsOfType(type)[0];
        object[] args = target.GetType().GetMethod(names[1]).GetParameters()
            .Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        SceneManager.Send(target, names[1], args);
    }

    /// <summary>
    /// The player's car enters the trigger, stays in it at each fixed step while the trigger is
    /// active and its collider enabled, then leaves.
    /// </summary>
    static void Drive(GameObject trigger, float seconds)
    {
        Collider car = RCC_SceneManager.Instance.activePlayerVehicle.GetComponent<Collider>();
        bool Touching() => trigger.activeInHierarchy && trigger.GetComponent<Collider>().enabled;
        if (Touching()) trigger.SendMessage("OnTriggerEnter", car);
        for (int n = (int)Math.Round(seconds / SceneManager.Step); n > 0; n--)
        {
            if (Touching()) trigger.SendMessage("OnTriggerStay", car);
            SceneManager.Run();
        }
        trigger.SendMessage("OnTriggerExit", car);
    }

    static void Show()
    {
        Console.WriteLine("Scene: " + SceneManager.Current);
        foreach (var pref in PlayerPrefs.Saved) Console.WriteLine($"PlayerPrefs {pref.Key} = {pref.Value}");
        foreach (GameObject go in SceneManager.Objects.Where(go => go.transform.parent == null)) Print(go, "");
    }

    static void Print(GameObject go, string indent)
    {
        if (!go.activeSelf) return;
        string line = indent + go.name;
        if (go.GetComponent<Text>() is Text text) line += $" \"{text.text}\"";
        if (go.GetComponent<Image>() is Image image) line += $" fill {image.fillAmount}";
        if (go.GetComponent<Button>() is Button button) line += button.interactable ? " (tappable)" : " (disabled)";
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++) Print(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
