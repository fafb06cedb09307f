/*
 * Each frame, moves the object to the target's position, but sets its height to its starting y
 * plus the player's current y.
 */
using UnityEngine;

public class TargetConstrain : MonoBehaviour {

	public GameObject target;
	public Vector3 initialOffset;

	public Vector3 newPosition;
	// Use this for initialization
	void Start () {
		// Only the y of this starting position is used later.
		initialOffset = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		newPosition = target.transform.position;
		newPosition.y = initialOffset.y + GameController.Instance.charController.transform.position.y;
		transform.position = newPosition;
	}
}
