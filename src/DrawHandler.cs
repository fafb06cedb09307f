/*
 * Marks the object's position in the scene view with a half-transparent sphere of radius 0.5.
 */
using UnityEngine;

public class DrawHandler : MonoBehaviour {
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(255, 255, 255, 0.5f);
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
}
