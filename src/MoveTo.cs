/*
 * Steers a flying player toward a target each frame and sets camera FlyHigh flags from its height.
 * A collision with anything not tagged Poo starts Die. Die hides the pigeon, stops movement,
 * freezes physics and schedules Reset after three seconds. Reset restores speed and physics and
 * moves the player to the spawn point matching its name. In high-score mode, a crash also ends
 * that game and uploads the score when Steam is initialized.
 */
using UnityEngine;
using System.Collections;
using System;

public class MoveTo : MonoBehaviour {
	public Transform target;
	public GameObject pigeon;
	public GameObject pigeonRocket;
	public float speed;
	public float rotationSpeed;
	public GameObject _objectivesManager;
	private float step;
	public float height;
	private Camera[] _cams;

	public GameObject crashEffect;
	public GameObject zapEffect;
	public AudioClip[] crashAudioClips;
	private bool _cameraLow;
	private float _sensitivity;
	public bool died;
	
	void Start()
	{
		_objectivesManager = GameObject.Find ("ObjectivesManager");
		// Scales every movement step. An unset preference reads as 1.
		_sensitivity = PlayerPrefs.GetFloat ("Sensitivity", 1f);
		// FindObjectsOfTypeAll includes inactive objects, so disabled cameras are found too, and
		// only those tagged MainCamera are kept.
		Camera[] cams = Resources.FindObjectsOfTypeAll (typeof(Camera)) as Camera[];
		_cams = Array.FindAll (cams, search => search.tag.Equals ("MainCamera"));
		if (Application.loadedLevelName == "Town") {
			speed = 8.5f;
		} else {
			speed = 12.0f;
		}
	}

	void Update () {
		if (Time.timeScale > 0.0f) {
			// Distance is horizontal only, because the pigeon's y is swapped for the target's.
			// Within 1 unit, the frame is skipped.
			var dist = Vector3.Distance (new Vector3 (pigeon.transform.position.x, target.position.y, pigeon.transform.position.z), target.position);

			if (dist < 1.0f)
								return;
			this.height = this.transform.localPosition.y;
			if (this.height <= 15.0f) {
				if (this._cams.Length > 1) {
					this._cams [0].gameObject.GetComponent<Animator> ().SetBool ("FlyHigh", false);
					this._cams [1].gameObject.GetComponent<Animator> ().SetBool ("FlyHigh", false);
				} else {
					this._cams [0].gameObject.GetComponent<Animator> ().SetBool ("FlyHigh", false);
				}
			} else {
				if (this._cams.Length > 1) {
					this._cams [0].gameObject.GetComponent<Animator> ().SetBool ("FlyHigh", true);
					this._cams [1].gameObject.GetComponent<Animator> ().SetBool ("FlyHigh", true);
				} else {
					this._cams [0].gameObject.GetComponent<Animator> ().SetBool ("FlyHigh", true);
				}
			}
			if (dist > 25.0f) {
				// SmoothStep clamps its factor, and Time.time passes 1 after the first second, so
				// from then on step snaps to 0.4 beyond 25 units and to 1.2 closer in.
				step =  Mathf.SmoothStep (step, 0.4f,Time.time);

			} else {
				step =  Mathf.SmoothStep (step, 1.2f,Time.time);
			}

			Vector3 tgt = target.position;
			// The aim height is the current height times step. At y 10, step 0.4 aims at 4 and
			// step 1.2 aims at 12, capped at 23.
			tgt.y = this.transform.position.y * step;
			if (tgt.y > 23.0f) {
				tgt.y = 23.0f;
			}
			this.transform.position = Vector3.MoveTowards(this.transform.position, tgt, speed * Time.deltaTime * _sensitivity);

			var localTarget =  this.transform.InverseTransformPoint(target.position);
			var lookPoint = target.position;
			lookPoint.y = this.transform.position.y;
			pigeon.transform.LookAt(lookPoint);
			// Yaw turns by a third of the bearing times rotationSpeed, and the bearing clamped to
			// ±90 sets the roll. At a bearing of 60° with rotationSpeed 0.5, it turns 10° and
			// rolls -30°.
			var angle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
			this.transform.Rotate(new Vector3(0, (angle / 3) * rotationSpeed, 0));

			var rollAngle = Mathf.Clamp(angle, -90.0f, 90.0f);
			this.transform.localEulerAngles = new Vector3(0, this.transform.localEulerAngles.y , -rollAngle * rotationSpeed);
		}
	}

	// on collision
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag != "Poo") {
			StartCoroutine(Die(other.contacts[0].point, other.gameObject));
		}
	}


	IEnumerator Die(Vector3 hitPos, GameObject hitObject) {
		died = true;
		int highestScoreModeEnabled = PlayerPrefs.GetInt ("HighScoreMoreEnabled");
		if (highestScoreModeEnabled == 1) {
			this._objectivesManager.SendMessage ("EndHighestScoreGame");
			
			if (SteamManager.Initialized) {
				SteamStats.instance.UploadScore (PlayerPrefs.GetString ("TimeOfDay"),PlayerPrefs.GetInt ("CurrentScore"));
			}
		}



		if (hitObject.tag == "Powerpole") {
			Instantiate (this.zapEffect, hitPos, Quaternion.identity);
		} else {
			Instantiate (this.crashEffect, this.pigeon.transform.position, Quaternion.identity);
			var audioSource = this.gameObject.AddComponent<AudioSource> ();
			// The int Range excludes its upper bound, so every clip can be picked, but the array
			// must not be empty.
			var randomIndex = UnityEngine.Random.Range (0, this.crashAudioClips.Length);
			AudioClip audioClip = this.crashAudioClips [randomIndex];
			audioSource.clip = audioClip;
			audioSource.Play ();
		}

		this.pigeon.SetActive (false);
		this.speed = 0;
		this.rotationSpeed = 0;
		GetComponent<Rigidbody> ().isKinematic = true;
		Invoke ("Reset", 3);		
		yield return new WaitForSeconds(0.1f);
	}
	
	void Reset () {
		PlayerPrefs.SetInt("CurrentScore", 0);
		this.pigeonRocket.SetActive(false);
		this.pigeon.SetActive (true);
		// Build index 3 gets speed 16, and every other scene gets 8.5.
		if (Application.loadedLevel != 3) {
			this.speed = 8.5f;
		} else {
			this.speed = 16.0f;
		}
		this.rotationSpeed = 0.5f;
		GetComponent<Rigidbody>().isKinematic = false;
		GameObject spawnPoint = null;
		// Only objects named Player 1 or Player 2 have a spawn point.
		if (this.gameObject.name == "Player 1") {
			spawnPoint = GameObject.Find("SpawnPoint1");
		} else if (this.gameObject.name == "Player 2") {
			spawnPoint = GameObject.Find("SpawnPoint2");
		}
		this.transform.position = spawnPoint.transform.position;
		died = false;
	}
}
