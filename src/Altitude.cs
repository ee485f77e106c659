/*
 * Holds one public GameObject reference, currentPoo, and runs no code.
 */
using UnityEngine;

public class Altitude : MonoBehaviour {

	public GameObject currentPoo;
}
