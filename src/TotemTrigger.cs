/*
 * Tells the stage controller the character has reached a totem when an object tagged Char enters
 * this trigger.
 */
using UnityEngine;

public class TotemTrigger : MonoBehaviour {
	private StageController stageController;

	private void Start() {
		stageController = GameController.Instance.stageController;
	}
	
	private void OnTriggerEnter(Collider collider) {
		if(collider.tag == "Char") {
			stageController.onEnterTotem();
		}
	}
}
