/*
 * Each frame, places the object with Equations.ChangeVector and EaseInOutExpo, from its start
 * position toward a point 50 units further along x, over 2 seconds. currentTime keeps growing
 * after the 2 seconds pass.
 */
using UnityEngine;

public class TweenTest : MonoBehaviour {
	
	public float totalTime = 2.0f;
	
	public float currentTime;
	
	public Vector3 currentPosition;
	public Vector3 nextPosition;
	
	float transitionDuration = 2.0f;
	
	float t;

	// Use this for initialization
	void Start () {
		currentPosition = transform.position;
		nextPosition = currentPosition;
		
		// The target is the start point moved 50 units along x.
		nextPosition.x += 50;
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		
		transform.localPosition = Equations.ChangeVector( currentTime, currentPosition, nextPosition, transitionDuration, Ease.EaseInOutExpo);
	}
}
