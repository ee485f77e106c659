/*
 * Holds one public setting, maxGameTime, which Scenes leaves at 0.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {

	public float maxGameTime;
}
