/*
 * Debug helper that maps four keys set in the inspector to the application controller's pause,
 * resume, play-again and restart calls, polling them every frame.
 */
using UnityEngine;

public class ApplicationControllerTester : MonoBehaviour
{
	public KeyCode onEnterPauseKey;
	public KeyCode onExitPauseKey;
	public KeyCode onPlayAgainKey;
	public KeyCode onRestartKey;

	// Update is called once per frame
	private void Update ()
	{
		// GetKeyDown is true only on the frame the key goes down, so holding a key fires once. The
		// four checks are independent, so several can fire in the same frame.
		if (Input.GetKeyDown (onEnterPauseKey))
		{
			ApplicationController.Instance.onEnterPause ();
		}

		if (Input.GetKeyDown (onExitPauseKey))
		{
			ApplicationController.Instance.onExitPause ();
		}

		if (Input.GetKeyDown (onPlayAgainKey))
		{
			ApplicationController.Instance.onPlayAgain ();
		}

		if (Input.GetKeyDown (onRestartKey))
		{
			ApplicationController.Instance.onRestart ();
		}


	}
}
