/*
 * Chest state that grants one random power-up to the character and then asks at once to return to
 * play. enter picks a type over the PowerUp.Type values below COUNT and spawns the matching pooled
 * prefab under the character's current mesh. It then adds that prefab's PowerUp component to the
 * character's list and requests the exit-chest transition. While this state is current, execute
 * and fixedExecute keep driving the game controller, so the game keeps simulating.
 */
using UnityEngine;
using System.Collections.Generic;

public class FSMStateChest : FSMState
{
	PowerUp.Type type;
	private bool[] powerUpsFree = new bool[5];

	public FSMStateChest (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine)
	{

	}

	public override void execute ()
	{
		GameController.Instance.update ();
	}

	public override void fixedExecute()
	{
		GameController.Instance.fixedUpdate ();
	}

	public override void enter ()
	{
		// Random.Range with int bounds excludes the maximum, so the value lies between 0 and
		// COUNT-1. If COUNT were 5, the draw would be 0, 1, 2, 3 or 4.
		type = (PowerUp.Type)UnityEngine.Random.Range (0, (int) PowerUp.Type.COUNT);
		initializePowerUp (); 
		// Called last, so the power-up is already attached when the machine heads back to
		// playingState.
		ApplicationController.Instance.onExitChest ();
	}

	private void initializePowerUp()
	{
		// Only SPEED, FILLER and MAGNET have a case. Any other drawn type, such as COIN or
		// SUPERCOIN, adds nothing on this visit.
		switch (type)
		{
		case PowerUp.Type.SPEED :
			initializeSpeedPowerUp ();
			break;
		case PowerUp.Type.FILLER :
			initializeFillerPowerUp ();
			break;
		case PowerUp.Type.MAGNET :
			initializeMagnetPowerUp ();
			break;
		}
	}

	private void resetPowerUpArray()
	{
		powerUpsFree [(int) PowerUp.Type.MAGNET] = true;
		powerUpsFree [(int) PowerUp.Type.SPEED] = true;
		powerUpsFree [(int) PowerUp.Type.FILLER] = true;
		powerUpsFree [(int) PowerUp.Type.COIN] = true;
		powerUpsFree [(int) PowerUp.Type.SUPERCOIN] = true;
	}

	private PowerUp.Type getRandomPowerUpType ()
	{
		resetPowerUpArray ();
		List <PowerUp> powerUps = GameController.Instance.charController.powerUps;
		for (int i = 0; i < powerUps.Count; i++)
		{
			powerUpsFree [(int)powerUps[i].type] = false;
		}

		int id = UnityEngine.Random.Range (0, 5);
		while (!powerUpsFree[id])
		{
			id ++;
			id %= 5;
		}
		Debug.Log (id);
		return (PowerUp.Type)id;
	}

	private void initializeSpeedPowerUp()
	{
		// The object is parented under the character's current mesh at zero offset, so it follows
		// whichever mesh is active. Adding it to powerUps registers it with the character
		// controller.
		GameObject newGameObject = PoolController.Instance.getInstanceByName ("PowerUps", "Speed", GameController.Instance.charController.currentMesh.transform, Vector3.zero);
			PowerUp powerUp = newGameObject.GetComponent <PowerUp> ();
			GameController.Instance.charController.powerUps.Add (powerUp);
	}

	private void initializeFillerPowerUp()
	{
		GameObject newGameObject = PoolController.Instance.getInstanceByName ("PowerUps", "Filler", GameController.Instance.charController.currentMesh.transform, Vector3.zero);
		PowerUp powerUp = newGameObject.GetComponent <PowerUp> ();
		GameController.Instance.charController.powerUps.Add (powerUp);
	}

	private void initializeMagnetPowerUp()
	{
		GameObject newGameObject = PoolController.Instance.getInstanceByName ("PowerUps", "Magnet", GameController.Instance.charController.currentMesh.transform, Vector3.zero);
		// The local position is reset explicitly after spawning, which pins the magnet to the mesh
		// origin whatever position the pool gave it.
		newGameObject.transform.localPosition = Vector3.zero;

		PowerUp powerUp = newGameObject.GetComponent <PowerUp> ();
		GameController.Instance.charController.powerUps.Add (powerUp);
	}

	private void initializeSuperCoinPowerUp()
	{
		GameObject newGameObject = PoolController.Instance.getInstanceByName ("PowerUps", "SuperCoin", GameController.Instance.charController.currentMesh.transform, Vector3.zero);
		PowerUp powerUp = newGameObject.GetComponent <PowerUp> ();
		GameController.Instance.charController.powerUps.Add (powerUp);
	}

	private GameObject getPowerUp (PowerUp.Type type)
	{
		switch (type)
		{
		case PowerUp.Type.MAGNET:
			return PoolController.Instance.getInstanceByName ("PowerUps", "Magnet", null, Vector3.zero);
		case PowerUp.Type.SPEED:
			return PoolController.Instance.getInstanceByName ("PowerUps", "Speed", null, Vector3.zero);
		case PowerUp.Type.FILLER:
			return PoolController.Instance.getInstanceByName ("PowerUps", "Filler", null, Vector3.zero);
		}
		return null;
	}

	public override void exit (FSMTransition transition)
	{

	}
}
