/*
 * Main menu screen: onEnter activates it, onPlay asks ApplicationController to start playing, and
 * two methods play the ray object's up and down animations.
 */
using UnityEngine;

public class MainMenuGUIController : GUIController 
{
	public GameObject ray;
	
	public void onEnter() 
	{
		activate();
	}
	
	public void onPlay() 
	{
		// Not onExitMainMenu: that transition never finishes.
		ApplicationController.Instance.onStartPlaying();
	}
	
	public void rayTransitionUp() 
	{
		ray.animation.Play("RayUp");
	}
	
	public void rayTransitionDown() 
	{
		ray.animation.Play("RayDown");
	}
}
