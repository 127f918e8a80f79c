using UnityEngine;

/// <summary>
/// Pulses the chosen level button. LevelSelectionScript adds it to one button at a time and
/// destroys it on the others, which puts their scale back.
/// </summary>
public class BubbleFast : MonoBehaviour
{
    void Update()
    {
        float scale = 1f + Mathf.PingPong(Time.time, 0.15f);
        transform.localScale = new Vector3(scale, scale, 1f);
    }

    void OnDestroy()
    {
        transform.localScale = Vector3.one;
    }
}
