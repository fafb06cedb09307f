/*
 * Timeline action that asks the stage GUI controller to set its stage label.
 */
using UnityEngine;

public class ActionSetStageNumber : Action {
	
	public override void perform()
	{
		GameController.Instance.guiControllers.stageGUIController.setStageLabel();
	}
}
