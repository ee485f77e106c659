/*
 * Handles a button by its object name. Before loading levelName, it stores the player count, or
 * stores TimeOfDay after a high-score lookup. Quit exits instead of loading, and any other name
 * just loads the scene.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour 
{
	public void LevelLoad (string levelName)
	{
		if (this.gameObject.name == "SinglePlayerButton") {
			PlayerPrefs.SetInt("PlayerNum",1);
		} else if (this.gameObject.name == "LocalCoopButton") {
			PlayerPrefs.SetInt("PlayerNum",2);
		} else if (this.gameObject.name == "Quit") {
			Application.Quit();
		} else if (this.gameObject.name == "Day") {
			SteamStats.instance.FindHighestScore("Day");
			PlayerPrefs.SetString("TimeOfDay","Day");
		} else if (this.gameObject.name == "Traffic") {
			SteamStats.instance.FindHighestScore("Traffic");
			PlayerPrefs.SetString("TimeOfDay","Traffic");
		} else if (this.gameObject.name == "Night") {
			SteamStats.instance.FindHighestScore("Night");
			PlayerPrefs.SetString("TimeOfDay","Night");
		}

		if (this.gameObject.name != "Quit") {
			Application.LoadLevel (levelName);
		}
	}
}
