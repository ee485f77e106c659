/*
 * Spawns a level-select tile at this anchor in Start, parents it here and gives it a LevelObject
 * carrying LevelIndex, which LevelsBoard sets before Start runs. Index 1 becomes the event
 * system's first selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class LevelAttachPoint : MonoBehaviour {
	public GameObject levelGO;

	private	int levelIndex;
	public int LevelIndex
	{
		get{ return levelIndex; }
		set
		{
			levelIndex = value;
		}
	}
	
	private string[] levelNames;
	private EventSystem _eventSystem;

	//
	// MONOBEHAVIOUR METHODS
	//
	void Awake()
	{
		levelNames = new string[]{"Town Day", "Town Night", "Traffic"};
	}

	void Start () 
	{
		_eventSystem = GameObject.Find ("EventSystem").GetComponent<EventSystem>();

		levelGO = Instantiate (Resources.Load ("Prefabs/LevelObject"), this.transform.position, this.transform.rotation) as GameObject;
		levelGO.transform.parent = this.transform;
		levelGO.AddComponent<LevelObject> ();
		levelGO.GetComponent<LevelObject> ().LevelIndex = this.LevelIndex;

		if (levelGO.GetComponent<LevelObject>().LevelIndex == 1) {
			_eventSystem.firstSelectedGameObject = levelGO;
		}

		if (LevelIndex <= 3) {
			// LevelIndex is 1-based here, so index 2 reads "Town Night". The name chosen also
			// selects the tile's material in Unlock.
			levelGO.GetComponent<LevelObject> ().LevelName = levelNames [LevelIndex - 1];
			levelGO.GetComponent<LevelObject> ().Unlock (true);
		}
	}
}
