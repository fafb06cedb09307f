using UnityEngine;

/// <summary>
/// Turns the coin a fixed step per frame; a burst of faster spin can be triggered, and pressing L
/// does so.
/// </summary>
public class CoinSpinner : MonoBehaviour {
	public Vector3 rotation;
	public Vector3 normalRotation;
	public Vector3 fasterRotation;
	public float speed = -0.5f;

	public float speedFaster = -30.0f;

	public float fasterSpinInterval;
	public float fasterSpinTime;

	public bool extraSpin;

	public float currentTime;
	public float totalTime;
	public Ease ease;



	void Start()
	{
		normalRotation = new Vector3(0,speed, 0);
		fasterRotation = new Vector3(0,speedFaster, 0);
		rotation = normalRotation;
	}
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.L))
		{
			extraSpin = true;

		}


		if(extraSpin)
		{
			spinFaster();
		}else
		{
			transform.localEulerAngles += normalRotation;
		}

	}

	public void spinFaster()
	{
		// Each call advances currentTime by the frame time and eases fasterRotation.y via
		// Equations.ChangeFloat toward speedFaster over totalTime. Once past totalTime, it resets
		// and ends the burst, still applying the last step once.
		if(extraSpin && currentTime <= totalTime)
		{
			currentTime += Time.deltaTime;
			fasterRotation.y = Equations.ChangeFloat(currentTime, 0, speedFaster, totalTime, ease);
		}
		else
		{
			currentTime=0;
			extraSpin = false;
		}

		transform.localEulerAngles += fasterRotation;
	}
}
