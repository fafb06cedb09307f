using UnityEngine;

public class LevelTrigger : MonoBehaviour {
	
	public enum triggerType {
		TUTORIAL,
		UNASSIGNED,
		PERFORM_FALL
	};
	
	// Update is called once per frame
	void Update () {
	}
}
