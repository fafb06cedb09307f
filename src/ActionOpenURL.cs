/*
 * An Action that opens its URL string through Application.OpenURL when performed.
 */
using UnityEngine;

public class ActionOpenURL : Action
{
	public string URL = "<URL>";

	public ActionOpenURL ()
	{
	}
	
	public override void perform ()
	{
		Application.OpenURL(URL);
	}
}
