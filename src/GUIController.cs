/*
 * Base for screen controllers. It shows or hides a panel by recursively activating or deactivating
 * its GameObject, and toggles according to the panel's current active flag.
 */
using UnityEngine;

public class GUIController : Controller 
{
	public UIPanel panel;

	private const float fadeTime = 1f;

	public virtual void activate() 
	{
		panel.gameObject.SetActiveRecursively(true);
		
	}

	public void disable() 
	{
		panel.gameObject.SetActiveRecursively(false);
	}

	public void toggle() 
	{	
		if(panel.gameObject.active) 
		{
			disable();
		}else 
		{	
			activate();		
		}

	}

	/// <summary>
	/// Sets each widget to the opposite of its target alpha, then asks its FadeObject to fade over
	/// fadeTime, so every widget needs that component.
	/// </summary>
	private void fadeObjects(bool fadeIn) 
	{
		for(int i=0; i<panel.widgets.size; i++) 
		{
			UIWidget widget = panel.widgets[i];
			if(fadeIn) 
			{
				widget.alpha = 0f;
			}else 
			{
				widget.alpha = 1f;
			}
			FadeObject fadeObj = widget.GetComponent<FadeObject>();
			fadeObj.start(fadeIn, fadeTime, fadeTime);
			
		}
	}
}
