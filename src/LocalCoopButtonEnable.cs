/*
 * Each frame, shows the waiting object and hides the normal one until at least two joysticks are
 * reported. Start shows the cursor and unpauses time.
 */
using UnityEngine;

public class LocalCoopButtonEnable : MonoBehaviour {

	public GameObject waiting;
	public GameObject normal;
	
	void Start () {
		Cursor.visible = true;
		Time.timeScale = 1;
	}
	
	void Update () {
		string[] joysticks = Input.GetJoystickNames();
		if (joysticks.Length < 2)
		{
			if (waiting) {
				waiting.SetActive(true);
			}
			if (normal) {
				normal.SetActive(false);
			}
		} else {
			if (normal) {
				normal.SetActive(true);
			}
			if (waiting) {
				waiting.SetActive(false);
			}
		}
	}
}
