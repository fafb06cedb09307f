/*
 * Keys 0 to 3 send the object toward the matching entry of objectsList with an eased move over
 * transitionDuration seconds. moveToPosition records the start point and a difference and enters
 * MOVING. Each Update in MOVING then advances currentTime and takes the position from
 * Equations.ChangeVector until the time passes the duration.
 */
using UnityEngine;

public class SelectorTest : MonoBehaviour {

	public enum State
	{
		IDLE = 0,
		MOVING
	}
	
	public State state = State.IDLE;
	
	public GameObject[] objectsList;
	
	private float currentTime;
	
	public Vector3 currentPosition;
	public Vector3 nextPosition;
	
	public Ease easeType;
	
	
	public float transitionDuration = 2.0f;

	// Use this for initialization
	void Start () {
		currentPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown (KeyCode.Alpha0)) 
		{
			moveToObject(0);
		}
		
		if (Input.GetKeyDown (KeyCode.Alpha1)) 
		{
			moveToObject(1);
		}
		
		if (Input.GetKeyDown (KeyCode.Alpha2)) 
		{
			moveToObject(2);
		}
		
		if (Input.GetKeyDown (KeyCode.Alpha3)) 
		{
			moveToObject(3);
		}
		
		switch (state) 
		{
			case State.IDLE:
				idleBehaviour();
			break;
			case State.MOVING:
				movingBehaviour();
			break;
		}
		
	}
	
	void idleBehaviour()
	{
	}
	
	void movingBehaviour()
	{
		currentTime += Time.deltaTime;
		
		// Finishing does not snap to the target, so the object stays where the last ChangeVector
		// call put it.
		if(currentTime > transitionDuration)
		{
			finishTransition();	
		}
		else
		{
			doTransition();
		}
	}
	
	void doTransition()
	{
		transform.position = Equations.ChangeVector( currentTime, currentPosition, nextPosition, transitionDuration, easeType);
	}
	
	void finishTransition()
	{
		state = State.IDLE;
	}

	public void moveToObject(int objectIndex)
	{
		// The index must exist in objectsList, otherwise this throws IndexOutOfRangeException.
		moveToPosition (objectsList[objectIndex].transform.position);
	}
	
	public void moveToPosition(Vector3 position) 
	{
		currentTime = 0.0f;
		currentPosition = transform.position;
		
		// Holds only the x and y difference from the start point, so z offset stays zero.
		nextPosition = Vector3.zero; 
		nextPosition.x = position.x - currentPosition.x;
		nextPosition.y = position.y - currentPosition.y;
		
		state = State.MOVING;
	}
}
