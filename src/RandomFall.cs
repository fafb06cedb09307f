/*
 * After a short random delay, moves the object down 0.3 units and turns it by a random rotation
 * every frame. Because the steps are per frame, the fall speed depends on the frame rate.
 */
using UnityEngine;

public class RandomFall : MonoBehaviour {

	public float gravityFactor = -1.0f;
	public Vector3 randomRotation;

	public Vector3 gravity;

	public float offset = 0;

	float startTime; 
	// Use this for initialization
	void Start () {
		// Each axis gets a fixed spin between -1 and 1 degrees per frame.
		randomRotation = new Vector3(getRandomRotationFloat(), getRandomRotationFloat(), getRandomRotationFloat());
		// Adds a value between -0.2 and 0, so the start delay can only shrink from the inspector's
		// offset.
		offset += getRandomGravityFloat(); 
		startTime = Time.time;
		gravity = new Vector3(0, -0.3f, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time >= startTime + offset)
		{
			transform.position += gravity;
			transform.Rotate(randomRotation);
		}
	}

	float getRandomRotationFloat()
	{
		return Random.Range(-1.0f, 1.0f);
	}

	float getRandomGravityFloat()
	{
		return Random.Range(-0.0f, -0.2f);
	}
}
