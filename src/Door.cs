/*
 * Breakable obstacle. A ball hit awards 5 coins and plays a death timeline at the door's position,
 * and a character hit counts as an obstacle hit. Any trigger except the magnet field shakes the
 * camera and destroys the door.
 */
using System;
using UnityEngine;

public class Door : GameElement 
{
	public bool isHitByBall;
	public MeshRenderer mr;

	private void OnDie() 
	{
		GameController.Instance.cameraController.shake();
		if(isHitByBall) 
		{
			GameController.Instance.playerController.addCoins(5);
			
			Timeline dieTimeline = ApplicationController.Instance.timelineController.play("TimelineOnDieDoor", null);
			dieTimeline.transform.position = this.transform.position;
		}
		GameController.Instance.itemController.destroyItem(this);
	}

	void OnTriggerEnter(Collider collider) 
	{
		if(collider.tag == "Ball") 
		{
			isHitByBall = true;
		}else if(collider.tag == "Char") 
		{
			GameController.Instance.charController.onHitObstacle();
		}


		// Magnet range is ignored, so only real contact breaks the door.
		if(collider.tag != "Magnet") 
		{
			OnDie();
		}
	}
	
	public override void reset() 
	{
		isHitByBall = false;
		
	}



}
