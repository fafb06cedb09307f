/*
 * Places the ball beside the current character mesh, either kicked forward along +Z at speed or at
 * rest, and freezes and restores its motion across pause and resume.
 */
using UnityEngine;

public class BallController : Controller {	
	
	public GameObject ball;
	
	public float speed = 10;
	
	public Vector3 lastVelocity;

	public void kick() {
		ball.transform.position = GameController.Instance.charController.currentMesh.transform.position + new Vector3(1, 1, 1);
		ball.rigidbody.velocity = new Vector3(0, 0, 1) * speed;
	}
	
	public void returnToFeet() {
		ball.transform.position = GameController.Instance.charController.currentMesh.transform.position + new Vector3(1, 1, 1);
		ball.rigidbody.velocity = new Vector3(0, 0, 0);
	}
	
	/// <summary>
	/// Must run before onResume, because the velocity stored here is what resume restores; gravity
	/// stays off in between.
	/// </summary>
	public override void onPause(){
		lastVelocity = ball.rigidbody.velocity;
		ball.rigidbody.velocity = Vector3.zero;
		ball.rigidbody.useGravity = false;
	}
	
	public override void onResume(){
		ball.rigidbody.velocity = lastVelocity;
		ball.rigidbody.useGravity = true;
	}
}
