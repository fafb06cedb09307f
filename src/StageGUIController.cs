/*
 * Shows the localized STAGE word followed by a stage number on a label; passing -1 or no argument
 * uses the stage controller's current stage.
 */
using UnityEngine;

public class StageGUIController : GUIController {
	public UILabel stageLabel;

	public StageGUIController() {
	}

	public override void init() {
	}

	public void setStageLabel (int stageNumber = -1) {
		if(stageNumber == -1) {
			stageNumber = GameController.Instance.stageController.currentStage;
		}
		stageLabel.text = Localization.instance.Get("STAGE") + " " + stageNumber.ToString();
	}

}
