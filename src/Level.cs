using UnityEngine;

/// <summary>
/// The settings that LevelManager generates for one level.
/// </summary>
public class Level {

	public float difficulty;
	public float unluckyGuysSpeed;
	public float timeAvailable;
	public int numberOfObjectivesToHit;
}
