/*
 * Editor gizmo that draws the lava object's position and a line to where it would be after step
 * seconds; ySpeed 2, character speed 10 and step 0.5 give an offset of (0, 1, 5).
 */
using UnityEngine;

public class LavaGizmo : MonoBehaviour {
	public CharController charController;
	public LavaController lavaController;
	public GameObject lavaObject;
	public float step;

	void OnDrawGizmos() {
		Vector3 pos = lavaObject.transform.position;//Calcular siguiente pos lava
		Vector3 nextPos = lavaObject.transform.position+new Vector3(0,lavaController.ySpeed*step, charController.speed*step);
		Gizmos.DrawSphere(pos, 2f);
		Gizmos.DrawLine(pos, nextPos);
		Gizmos.DrawSphere(nextPos, 2f);
	}
}
