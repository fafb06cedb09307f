/*
 * Maps each planet-game effect kind to a child VisualFXElement by game object name and plays it
 * through the base controller's name lookup. Each play wrapper forwards one enum value. When no
 * child has the name, the base play returns null and the result is dropped here, so nothing plays.
 */
using UnityEngine; 

public class VisualFXControllerPlanets : VisualFXController
{
	public enum FXType
	{
	    Jump = 0,
		DoubleJump,
		Die,
		Fall,
		CatchFruit,
		FruitsToShip,
	}
	
	/// <summary>
	/// This overload takes the enum and resolves it to the string-keyed play in VisualFXController.
	/// </summary>
	public void play(VisualFXControllerPlanets.FXType type, Vector3 pos, Quaternion rot)
	{
		switch(type)
		{
		case VisualFXControllerPlanets.FXType.Jump:
			// These names must match child game object names exactly, because link keys the
			// dictionary by gameObject.name.
			play("VisualFXElement_Jump", pos, rot);
			break;
		case VisualFXControllerPlanets.FXType.DoubleJump:
			play("VisualFXElement_DoubleJump", pos, rot);
			break;
		case VisualFXControllerPlanets.FXType.Die:
			play("VisualFXElement_Die", pos, rot);
			break;
		case VisualFXControllerPlanets.FXType.Fall:
			play("VisualFXElement_Fall", pos, rot);
			break;
		case VisualFXControllerPlanets.FXType.CatchFruit:
			play("VisualFXElement_CatchFruit", pos, rot);
			break;
		case VisualFXControllerPlanets.FXType.FruitsToShip:
			play("VisualFXElement_FruitsToShip", pos, rot);
			break;
		}
	}
	
	public void playJump(Vector3 pos, Quaternion rot)
	{
		play(VisualFXControllerPlanets.FXType.Jump, pos, rot);
	}
	
	public void playDoubleJump(Vector3 pos, Quaternion rot)
	{
		play(VisualFXControllerPlanets.FXType.DoubleJump, pos, rot);
	}

	public void playDie(Vector3 pos, Quaternion rot)
	{
		play(VisualFXControllerPlanets.FXType.Die, pos, rot);
	}
	
	public void playFall(Vector3 pos, Quaternion rot)
	{
		play(VisualFXControllerPlanets.FXType.Fall, pos, rot);
	}
	
	public void playCatchFruit(Vector3 pos, Quaternion rot)
	{
		play(VisualFXControllerPlanets.FXType.CatchFruit, pos, rot);
	}
	
	public void playFruitsToShip(Vector3 pos, Quaternion rot)
	{
		play(VisualFXControllerPlanets.FXType.FruitsToShip, pos, rot);
	}
}
