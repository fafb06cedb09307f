/*
 * Timeline action that resolves an object by name at Start and turns it and its children on.
 */
using UnityEngine;

public class ActionActivateGO : Action {

	public string goName;
	public GameObject go;

	void Start () {
		// If no object has this name, perform does nothing.
		go = GameObject.Find(goName);
	}
	
	public override void perform()
	{
		if(go != null)
		{
			go.SetActiveRecursively(true);
		}
	}
}
