/*
 * Adds LevelAttachPoints to objects LevelAttachPoint1 to 3, numbering them 1 to 3.
 */
using UnityEngine;

public class LevelsBoard : MonoBehaviour {
	
	void Start()
	{
		for (int i = 1; i <= 3; i++) {
			GameObject go = GameObject.Find("LevelAttachPoint"+i);
			LevelAttachPoint levelAttachPoint = go.AddComponent<LevelAttachPoint>();
			levelAttachPoint.LevelIndex = i;
		}
	}
		
}
