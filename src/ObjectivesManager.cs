using UnityEngine;

public class ObjectivesManager : MonoBehaviour {

	public int numberOfObjectivesToHit;

	/// <summary>
	/// Sent by MoveTo when a crash ends a high-score run. Time scale 0 stops the flight and holds the
	/// respawn until a menu script sets it back to 1.
	/// </summary>
	void EndHighestScoreGame () {
		Time.timeScale = 0;
	}
}
