using UnityEngine;

/// <summary>
/// A dropped projectile. It falls toward the marker that was shot at, then gives the shooting
/// player its camera back.
/// </summary>
public class Poo : MonoBehaviour {

	// Set by TargetMover.Shoot and shared by every projectile.
	public static GameObject target;
	public static Vector3 shootPosition;

	public int playerIndex;
	public float speed = 20.0f;

	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, target.transform.position, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, target.transform.position) > 0) {
			return;
		}

		// The shooter's TargetMover sits on the camera under "Player N".
		foreach (TargetMover mover in FindObjectsOfType<TargetMover>()) {
			if (mover.transform.parent.gameObject.name == "Player " + playerIndex) {
				mover.GetComponent<Camera> ().enabled = true;
				mover.PooCamEnabled = false;
			}
		}
		Destroy (gameObject);
	}
}
