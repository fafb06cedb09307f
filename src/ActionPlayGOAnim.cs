/*
 * Timeline action that finds a named object each time and plays a named clip on its animation
 * component.
 */
using UnityEngine;

public class ActionPlayGOAnim : Action {

	public string goName;
	GameObject go;
	public string animationName;

	public override void perform()
	{
		go = GameObject.Find(goName);

		go.animation.Play(animationName);
	}
}
