/*
 * When the player first enters, it shows NextLevelObject and HardleObjectLast, disables its
 * collider and hides LastLevelobject three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class OnAndOff : MonoBehaviour {

	public GameObject LastLevelobject;
	public GameObject NextLevelObject;
	public GameObject HardleObjectLast;
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{
			NextLevelObject.SetActive(true);
			GetComponent<BoxCollider>().enabled = false;
			HardleObjectLast.SetActive(true);

			StartCoroutine(waitforOff());

		}
	}

	IEnumerator waitforOff()
	{
		// A realtime wait ignores Time.timeScale.
		yield return new WaitForSecondsRealtime(3f);
		LastLevelobject.SetActive(false);
	}
	
	
}
