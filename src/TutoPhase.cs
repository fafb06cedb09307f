/*
 * One step of the tutorial: init shows the hint of its type, and update finishes the step once
 * the runner has done that move (SLIDE: jump, TILT: steer off the middle, TOUCH: kick).
 */
using UnityEngine;

public class TutoPhase : MonoBehaviour
{
	public TutorialGUIController.Type type;
	public bool isFinished;
	
	public void init()
	{
		isFinished = false;
		GameController.Instance.guiControllers.tutorialGUIController.activate(type);
	}
	
	public void update()
	{
		if(isMoveDone())
		{
			finish();
		}
	}
	
	public void reset()
	{
		isFinished = false;
	}
	
	private bool isMoveDone()
	{
		CharController charController = GameController.Instance.charController;
		switch(type)
		{
			case TutorialGUIController.Type.SLIDE:
				return charController.isJumpPressed || charController.state == CharController.State.TAKE_OFF || charController.state == CharController.State.JUMPING;
			case TutorialGUIController.Type.TILT:
				return Mathf.Abs(charController.transform.position.x) > 1;
			case TutorialGUIController.Type.TOUCH:
				return charController.state == CharController.State.KICK;
		}
		return false;
	}
	
	private void finish()
	{
		GameController.Instance.guiControllers.tutorialGUIController.disable(type);
		isFinished = true;
		GameController.Instance.tutoController.onTutoPhaseFinishes();
	}
}
