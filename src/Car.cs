using UnityEngine;

public class Car : MonoBehaviour {

	public float speed = 5.0f;		

	void Update () {
		// Moves speed units a second, whatever the frame rate.
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
  	}

}
