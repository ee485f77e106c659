/*
 * Sets up a gameplay scene from a level number. Awake shows or hides the second player and target
 * from the PlayerNum preference. Start caches tagged scene objects, derives a difficulty, builds a
 * Level and applies it. SetupEnemies must run before SetupLevel, because SetupLevel reads the
 * arrays and manager objects that SetupEnemies fills. Start sets _currentLevel to 0, so SetupLevel
 * takes only the level-0 branches.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class LevelManager : MonoBehaviour {

	public GameObject player1;
	public GameObject player2;
	public GameObject target1;
	public GameObject target2;

	private GameObject[] _umbrellas;
	private GameObject[] _rockets;
	private GameObject _peopleGeneratorGO;
	private GameObject _rocketLauncherManagerGO;
	private GameObject _umbrellasManagerGO;
	private GameObject _objectivesManagerGO;
	private GameObject _fireballManagerGO;
	private GameObject _timerGO;
	private RocketLauncherManager _rocketLauncherManager;
	private RocketUmbrellaManager _umbrellasManager;
	private PeopleGenerator _peopleGenerator;
	private ObjectivesManager _objectivesManager;
	private FireballMananger _fireballManager;
	private GameTimer _timer;
	private int _currentLevel;
	private GameObject[] _cartoonCharacters;
	private GameObject[] _cartoonCharactersUmbrella;

	void Awake()
	{
		// An unset preference reads as 0 and counts as single player. Any value other than 1 shows
		// player 2.
		int playerNum = PlayerPrefs.GetInt ("PlayerNum");
		if (playerNum == 0) {
			playerNum = 1;
		}

		if (playerNum == 1) {
			// Hide player 2 if we are in single player
			player2.SetActive (false);
			target2.SetActive (false);
		} else {
			player2.SetActive (true);
			target2.SetActive (true);
		}
	}

	void Start () {
		_currentLevel = 0;

		JSONNode enemies = Load ("enemies");
		SetupEnemies (enemies);

		float difficulty = CalculateDifficulty (_currentLevel);
		Level level = GenerateLevel (difficulty);
		SetupLevel (level);
	}

	bool ReadyForCoop()
	{
		string[] joysticks = Input.GetJoystickNames();
		if (joysticks.Length == 2) {
			return true;
		}
		return false;
	}

	List<GameObject> AddToList(GameObject[] gameObjects, List<GameObject> list)
	{
		for (int i = 0; i < gameObjects.Length; i++) {
			GameObject go = gameObjects[i];
			list.Add (go);
		}
		return list;
	}

	void DrawDifficultyGraph(int numberOfLevels)
	{
		LineRenderer lineRenderer = GetComponent<LineRenderer> ();
		// Plots 300 points spaced 4 units apart in x, with the difficulty for each index as y. The
		// LineRenderer on this object needs at least 300 positions, and the random factor makes
		// each redraw differ.
		for (int i = 0; i < 300; i++) {
			float difficulty = CalculateDifficulty (i);
			Vector2 point = CreateVector (difficulty);
			lineRenderer.SetPosition (i, new Vector3 (i * 4, difficulty, 0));
		}
	}

	float CalculateDifficulty(int levelIndex)
	{
		// Squares ln(levelIndex + 2), then scales it by a random factor in [0.4, 0.5] and by 5.
		// Level 0 gives 0.48 × 2.0 to 2.5, that is 0.96 to 1.2, and repeated calls with one index
		// differ.
		float difficulty = Mathf.Log (levelIndex + 2) * Mathf.Log (levelIndex + 2);
		difficulty = difficulty * Random.Range (0.4f, 0.5f);
		difficulty = difficulty * 5;
		return difficulty;
	}

	Vector2 CreateVector(float difficulty)
	{
		var magnitude = 3.0;
		var rads = 40.0;
		var resultX = magnitude * System.Math.Cos(rads);
		var resultY = magnitude * System.Math.Sin(rads);

		Vector2 point = new Vector2 ((float)resultX,(float)resultY);
		return point;


	}

	Level GenerateLevel(float difficulty)
	{
		// Integer division makes the values step up. Level 0 gives speed 1 and 3 objectives, level
		// 50 gives 5 objectives, and level 150 gives speed 2. The time is fixed at 180.
		Level level = new Level {
			difficulty = difficulty,
			unluckyGuysSpeed = (_currentLevel / 150) + 1,
			timeAvailable = 180,
			numberOfObjectivesToHit = (_currentLevel / 25) + 3,
		};

		return level;
	}

	JSONNode Load(string fileName)
	{
		TextAsset file = Resources.Load (fileName) as TextAsset;
		JSONNode result = JSON.Parse (file.text);
		return result;
	}

	void SetupLevel(Level level)
	{
		_objectivesManagerGO = GameObject.FindGameObjectWithTag ("ObjectivesManager");
		// The ObjectivesManager tag must exist because its component is used unchecked, while the
		// GameTimer is optional.
		_objectivesManager = _objectivesManagerGO.GetComponent<ObjectivesManager> ();
		_objectivesManager.numberOfObjectivesToHit = level.numberOfObjectivesToHit;

		_timerGO = GameObject.FindGameObjectWithTag ("GameTimer");
		if (_timerGO) {
			_timer = _timerGO.GetComponent<GameTimer> ();
			_timer.maxGameTime = level.timeAvailable;
		}

		// These blocks overlap. Level 150 or higher runs both character blocks, and the second
		// turns the umbrella variants back on.
		if (_currentLevel >= 0) {
			for (int i = 0; i < _cartoonCharacters.Length; i++) {
				GameObject go = _cartoonCharacters [i];
				go.SetActive (true);
			}
			for (int i = 0; i < _cartoonCharactersUmbrella.Length; i++) {
				GameObject go = _cartoonCharactersUmbrella [i];
				go.SetActive (false);
			}
		}

		if (_currentLevel >= 150) {
			for (int i = 0; i < _cartoonCharacters.Length; i++) {
				GameObject go = _cartoonCharacters [i];
				go.SetActive (true);
			}
			for (int i = 0; i < _cartoonCharactersUmbrella.Length; i++) {
				GameObject go = _cartoonCharactersUmbrella [i];
				go.SetActive (true);
			}
		}

		// Levels up to 100 enable umbrellas and disable fireballs. Levels 101 to 200 enable
		// rockets and the launcher manager, and 201 to 300 enable rockets and fireballs. Each band
		// needs its manager object to have been found.
		if (_currentLevel <= 100 && _fireballManagerGO) {
			for (int i = 0; i < _umbrellas.Length; i++) {
				GameObject go = _umbrellas [i];
				go.SetActive (true);
			}
			_fireballManagerGO.SetActive (false);
		}
		if (_currentLevel > 100 && _currentLevel <= 200 && _rocketLauncherManagerGO) {
			for (int i = 0; i < _rockets.Length; i++) {
				GameObject go = _rockets [i];
				go.SetActive (true);
			}
			_rocketLauncherManagerGO.SetActive (true);
		}
		if (_currentLevel > 200 && _currentLevel <= 300 && _fireballManagerGO) {
			for (int i = 0; i < _rockets.Length; i++) {
				GameObject go = _rockets [i];
				go.SetActive (true);
			}
			_fireballManagerGO.SetActive (true);
		}
	}

	void DisableObjects(GameObject[] goArray)
	{
		for (int i = 0; i < goArray.Length; i++) {
			GameObject go = goArray [i];
			go.SetActive (false);
		}
	}

	void EnableObjects(GameObject[] goArray)
	{
		for (int i = 0; i < goArray.Length; i++) {
			GameObject go = goArray [i];
			go.SetActive (true);
		}
	}

	void SetupEnemies(JSONNode enemies)
	{
		for (int i = 0; i < enemies.Count; i++) {
			JSONNode levelNode = enemies[i];
		}
		// FindGameObjectsWithTag returns only active objects, so anything disabled in the scene is
		// not cached and SetupLevel cannot enable it.
		_umbrellas = GameObject.FindGameObjectsWithTag ("Umbrella");
		_rockets = GameObject.FindGameObjectsWithTag ("Rocket");
		_cartoonCharacters = GameObject.FindGameObjectsWithTag ("UnluckyGuy");
		_cartoonCharactersUmbrella = GameObject.FindGameObjectsWithTag ("UnluckyGuyUmbrella");
		_rocketLauncherManagerGO = GameObject.FindGameObjectWithTag ("RocketLauncherManager");
		if (_rocketLauncherManagerGO) {
			_rocketLauncherManager = _rocketLauncherManagerGO.GetComponent<RocketLauncherManager>();
		}		
		_fireballManagerGO = GameObject.FindGameObjectWithTag ("FireballManager");
		if (_fireballManagerGO) {
			_fireballManager = _fireballManagerGO.GetComponent<FireballMananger>();
		}
		_peopleGeneratorGO = GameObject.FindGameObjectWithTag ("PeopleGenerator");
		if (_peopleGeneratorGO) {
			_peopleGenerator = _peopleGeneratorGO.GetComponent<PeopleGenerator> ();
		}		
	}

	void SetUnluckyGuysSpeed(float newSpeed)
	{
		// Every UnluckyGuy must carry an Animator, and SetupEnemies must already have filled the
		// array.
		for (int i = 0; i < _cartoonCharacters.Length; i++) {
			GameObject go = _cartoonCharacters [i];
			go.GetComponent<Animator>().SetFloat("Speed", newSpeed);
		}
	}


}
