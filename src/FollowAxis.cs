/*
 * Each frame copies the chosen axes of the target's position, plus per-axis offsets, onto this
 * object and leaves the other axes unchanged.
 */
using UnityEngine;

public class FollowAxis : MonoBehaviour {

	public enum Axis{X, Y, Z, XY, XZ, YZ};
	
	public Axis axis;
	public float xOffset, yOffset, zOffset;
	public GameObject target;
	

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 newPosition = transform.position;
		// With XZ, a target at (5,2,10), xOffset 0 and zOffset -8, x becomes 5, z becomes 2, and y
		// keeps its current value.
		switch(axis){
		case Axis.X:
			newPosition.x = target.transform.position.x + xOffset;
			break;
		case Axis.Y:
			newPosition.y = target.transform.position.y + yOffset;
			break;
		case Axis.Z:
			newPosition.z = target.transform.position.z + zOffset;
			break;
		case Axis.XY:
			newPosition.x = target.transform.position.x + xOffset;
			newPosition.y = target.transform.position.y + yOffset;
			break;
		case Axis.XZ:
			newPosition.x = target.transform.position.x + xOffset;
			newPosition.z = target.transform.position.z + zOffset;
			break;
		case Axis.YZ:
			newPosition.y = target.transform.position.y + yOffset;
			newPosition.z = target.transform.position.z + zOffset;
			break;
		}
		
		transform.position = newPosition;
	}
}
