using UnityEngine;

public class NearObjectAlarm : MonoBehaviour
{
	public bool dangerComing;
	public Color fadeColor;

	private bool _fadeRunning;
	private int _fadePhase = 0;
	
	/// <summary>
	/// Phase 0 falls straight into phase 1 in the same call. One trigger starts the fade-out and the
	/// fade-in, delayed until the fade-out ends, and clears the flags, so dangerComing must be set
	/// again for another flash.
	/// </summary>
	void Update()
	{
		if (dangerComing && !_fadeRunning)
		{
			_fadeRunning = true;
			if (_fadePhase == 0) {
				CameraFade.StartAlphaFade( fadeColor, false, 1.2f, 0f);
				_fadePhase = 1;
			}
			if (_fadePhase == 1) {
				CameraFade.StartAlphaFade( fadeColor, true, 1.2f, 1.2f);
				_fadeRunning = false;
				dangerComing = false;
				_fadePhase = 0;
			}
		}
	}
}
