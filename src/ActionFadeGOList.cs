/*
 * Timeline action that fades a list of named objects in or out, starting the fade on every nearest
 * FadeObject below each one.
 */
using UnityEngine;

public class ActionFadeGOList : Action {
	
	public string[] objectList;
	public bool isFadeIn;
	public float fadeTime;
	public float maxFade;
	GameObject go;
	FadeObject fo;


	public override void perform () {
		foreach( string GOName in objectList )
		{
			go = GameObject.Find(GOName);

			if(go == null)
				continue;

			// The whole hierarchy is switched on before the fade is started.
			go.SetActiveRecursively(true);

			if(go != null)
			{
				fadeObject(go);
			}

			// On fade-out every descendant is switched off again while the root itself stays
			// active.
			if(!isFadeIn)
			{
				go.SetActiveRecursively(false);
				go.active = true;
			}
		}
	}

	/// <summary>
	/// Stops descending at a FadeObject; without one it recurses into every child.
	/// </summary>
	public void fadeObject( GameObject go)
	{
		fo = go.GetComponent<FadeObject>();
		
		if(fo == null)
		{
			foreach(Transform child in go.transform)
			{
				fadeObject(child.gameObject);
			}
		}
		else
		{
			fo.start(isFadeIn, fadeTime, maxFade);
		}
	}
}
