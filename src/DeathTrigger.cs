/*
 * When an object tagged Char enters this trigger, marks the character as dying and plays
 * PreDeathTimeline, passing null as the second argument.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour {
	private StageController stageController;
	
	private void Start() {
		stageController = GameController.Instance.stageController;
	}
	
	private void OnTriggerEnter(Collider collider) {
		if(collider.tag == "Char") {
			GameController.Instance.charController.isDying = true;
		ApplicationController.Instance.timelineController.play("PreDeathTimeline", null);
		}
	}
}
