/*
 * Breakable pickup that grants a power-up when a ball hits it, or when the character runs into it
 * while holding SPEED; any other character contact counts as an obstacle hit with a crash effect.
 * Any trigger other than the magnet field shakes the camera and returns the chest to the item
 * controller. Granting either extends a running SPEED or MAGNET power-up or spawns a pooled
 * power-up object on the character mesh. It then bumps the matching player counter and adds a
 * rune.
 */
using System;
using UnityEngine;

public class Chest : GameElement {

	public PowerUp.Type type;
	/// <summary>
	/// Set by a qualifying collision and read in OnDie; reset clears it when the chest is reused
	/// from the pool.
	/// </summary>
	public bool isHitByBall;

	private void OnDie() 
	{
		GameController.Instance.cameraController.shake();
		if(isHitByBall) 
		{
			initializePowerUp();
		}
		GameController.Instance.itemController.destroyItem(this);
	}

	void OnTriggerEnter(Collider collider)
	{
		if(collider.tag == "Ball") 
		{
			isHitByBall = true;

			// The integer overload of Random.Range excludes its upper bound, so this picks
			// PowerUpHit1 or PowerUpHit2.
			int number = UnityEngine.Random.Range(1,3);
			GameController.Instance.audioFXController.play("PowerUpHit" + number);


			GameObject powerUpExplosionEmitter = PoolController.Instance.getInstanceByName("FX", "PowerUpExplosion", PoolController.Instance.transform, Vector3.zero);
			powerUpExplosionEmitter.GetComponent<FXPowerUpExplosion>().setPowerUpType(type);
		}else if(collider.tag == "Char") 
		{
			if(GameController.Instance.charController.hasPowerUp(PowerUp.Type.SPEED))
			{
				isHitByBall = true;
			}else 
			{
				PoolController.Instance.getInstanceByName("FX", "PowerUpCrash", PoolController.Instance.transform, Vector3.zero);
				GameController.Instance.charController.onHitObstacle();
			}

		}


		// The magnet trigger is skipped so that coming within magnet range does not break the
		// chest.
		if(collider.tag != "Magnet") 
		{
			OnDie();
		}
	}

	public override void reset() 
	{
		isHitByBall = false;
	}

	private void initializePowerUp()
	{
		PowerUp powerUp = GameController.Instance.charController.hasPowerUp(type);
		if(powerUp!=null) 
		{
			// Only SPEED and MAGNET stack by lengthening their duration; an existing FILLER gets a
			// second instance instead.
			if(powerUp.type == PowerUp.Type.SPEED || powerUp.type == PowerUp.Type.MAGNET) 
			{
				powerUp.incrementDuration();
			}else 
			{
				initializePowerUp(type);
			}
		}else 
		{
			initializePowerUp(type);
		}
		switch(type) 
		{
		case PowerUp.Type.FILLER :
			GameController.Instance.playerController.filler++;
			break;
		case PowerUp.Type.MAGNET :
			GameController.Instance.playerController.magnet++;
			break;
		case PowerUp.Type.SPEED : 
			GameController.Instance.playerController.speed++;
			break;
		}
		
		GameController.Instance.playerController.addRune();
	}

	/// <summary>
	/// The parameter shadows the type field. Each of the three types maps to a pooled object
	/// parented to the current character mesh, and its PowerUp component joins the character's
	/// active list.
	/// </summary>
	private void initializePowerUp(PowerUp.Type type) 
	{
		GameObject powerUpObject = null;
		switch(type) 
		{
			case PowerUp.Type.SPEED:
				powerUpObject = PoolController.Instance.getInstanceByName("PowerUps", "Speed", GameController.Instance.charController.currentMesh.transform, Vector3.zero);
				break;
			case PowerUp.Type.FILLER:
				powerUpObject = PoolController.Instance.getInstanceByName("PowerUps", "Filler", GameController.Instance.charController.currentMesh.transform, Vector3.zero);
				break;
			case PowerUp.Type.MAGNET:
				powerUpObject = PoolController.Instance.getInstanceByName("PowerUps", "Magnet", GameController.Instance.charController.currentMesh.transform, Vector3.zero);
				break;	
		}
		
		PowerUp powerUp = powerUpObject.GetComponent<PowerUp>();
		GameController.Instance.charController.powerUps.Add(powerUp);
	}
}
