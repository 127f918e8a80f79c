/*
 * Holds the Person object that ParkFunc shows or hides during vehicle handovers.
 */
using UnityEngine;

public class QuadPhysics : MonoBehaviour {

	public	GameObject Person;
}
