using UnityEngine;

public class MoveCamera : MonoBehaviour {

	// Update is called once per frame
	void Update () {

	}
}
