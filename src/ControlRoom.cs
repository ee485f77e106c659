/*
 * Slides the object along x between the levels board and the shields board on arrow-key presses,
 * and swaps which navigation button is clickable. Each press records a start time and a direction,
 * and every later frame eases toward that board's x while keeping y and z.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlRoom : MonoBehaviour {

	public Transform levelsBoard;
	public Transform shieldsBoard;
	public Button nextBtn;
	public Button previousBtn;
	public float speed = 1.0F;
	private float startTime;
	private float journeyLength;

    private bool movingRight;
    private bool movingLeft;
    // Use this for initialization
    private void Start()
    {

        // At the start only the next button is clickable.
        previousBtn.interactable = false;
        nextBtn.interactable = true;

    }

	// Update is called once per frame
	void Update () {
		// Resetting startTime makes the easing restart from a zero fraction.
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			startTime = Time.time;
            movingRight = true;
            movingLeft = false;
			previousBtn.interactable = true;
			nextBtn.interactable = false;
		}

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        { 
            startTime = Time.time;
            movingRight = false;
            movingLeft = true;
            previousBtn.interactable = false;
            nextBtn.interactable = true;
        }


        // Before any key press, nothing moves.
        if (!movingLeft && ! movingRight)
            return;

        Vector3 endPos = transform.position;

        if (movingRight)
        {
            endPos = transform.position;
            endPos.x = shieldsBoard.position.x;
        }

        if (movingLeft)
        {
            endPos = transform.position;
            endPos.x = levelsBoard.position.x;
        }
        


        // The gap is measured from the current position each frame, so the fraction grows as the
        // gap shrinks. For example, speed 1, 0.5 s elapsed and 2 units left gives 0.25, a 0.5-unit
        // step; Lerp clamps once the fraction reaches 1.
        journeyLength = Vector3.Distance(transform.position, endPos);

        float distCovered = (Time.time - startTime) * speed;

        // Already at the board the fraction is 1, not 0 / 0.
        float fracJourney = journeyLength > 0 ? distCovered / journeyLength : 1f;
        if (!float.IsNaN(transform.position.x) && !float.IsNaN(transform.position.y) && !float.IsNaN(transform.position.z))
            transform.position = Vector3.Lerp(transform.position, endPos, fracJourney);

	}
}
