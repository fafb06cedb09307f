/*
 * Runs this object's Actions each time another collider enters its trigger volume.
 */
using UnityEngine;

public class ColliderTrigger : ActionTrigger
{
	public ColliderTrigger ()
	{
	}
	
	private void OnTriggerEnter(Collider other)
	{
		performActions();
	}
}
