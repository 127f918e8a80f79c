/*
 * Activates the assigned Hardle object when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class HardleOn : MonoBehaviour
{
    public GameObject Hardle;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Hardle.SetActive(true);
        }
    }
}
