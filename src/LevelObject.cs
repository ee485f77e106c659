/*
 * Makes a clickable level tile. Awake adds a quiet 2D AudioSource and loads its clips. Hovering
 * plays a sound and enlarges the tile by 1.2, leaving restores its size, and clicking loads a
 * scene chosen from LevelName. Unlock spawns a poof effect and swaps in a material named after
 * LevelName.
 */
using UnityEngine;

public class LevelObject : MonoBehaviour {
	
	private AudioClip mouseOverSoundEffect;
	private AudioClip unlockSoundEffect;
	private AudioSource audioSource;

	private bool unlocked;
	public bool Unlocked
	{
		get{ return unlocked; }
		set
		{
			unlocked = value;
		}
	}

	private int levelIndex;
	public int LevelIndex
	{
		get{ return levelIndex; }
		set
		{
			levelIndex = value;
		}
	}
	
	private string levelName;
	public string LevelName
	{
		get{ return levelName; }
		set
		{
			levelName = value;
		}
	}

	bool selected = false;

	void Awake()
	{
		mouseOverSoundEffect = (AudioClip)Resources.Load("Sounds/PLOP03",typeof(AudioClip));
		unlockSoundEffect = (AudioClip)Resources.Load("Sounds/Achievement",typeof(AudioClip));
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.playOnAwake = false;
		audioSource.volume = 0.2f;
		audioSource.spatialBlend = 0.0f;
	}
	void Start () {
		// LevelAttachPoint calls Unlock in the frame this component is added, before this Start
		// runs, so unlocked tiles get a wobble of random strength.
		if (unlocked) {
			gameObject.AddComponent<WobbleCSharp>();
			gameObject.GetComponent<WobbleCSharp>().wobble = Random.Range(0.2f, 1.6f);
		}
	}

	//
	// MOUSE CONTROLLS
	//
	void OnMouseEnter() 
	{
		audioSource.clip = mouseOverSoundEffect;
		audioSource.Play();
		this.transform.localScale = new Vector3 (2.56f, 5.12f, 0.1f) * 1.2f;
	}

	void OnMouseDown() 
	{
		string sceneName = string.Empty;
		// Both Town entries load the Town scene and differ only in the TimeOfDay preference. Any
		// other name is used directly as the scene name, so "Traffic" loads a scene called
		// Traffic.
		if (LevelName == "Town Day") {
			sceneName = "Town";
			PlayerPrefs.SetString("TimeOfDay","Day");
		} else if (LevelName == "Town Night") {
			sceneName = "Town";
			PlayerPrefs.SetString("TimeOfDay","Night");
		} else {
			sceneName = LevelName;
		}
		Application.LoadLevel(sceneName);
	}

	void OnMouseExit() 
	{
		this.transform.localScale = new Vector3 (2.56f, 5.12f, 0.1f);
	}

	//
	// OTHER METHODS
	//
	public void Unlock(bool silently)
	{
		unlocked = true;
		if (!silently) {
			audioSource.clip = unlockSoundEffect;
			audioSource.Play();
		}
		GameObject ps = Instantiate (Resources.Load ("Toon Poof 02 PS"),this.transform.position, this.transform.rotation) as GameObject;
		ps.transform.parent = transform;
		Material mat = (Material)Resources.Load("Materials/level_" + LevelName,typeof(Material));
		gameObject.GetComponent<Renderer>().material = mat;
	}
}
