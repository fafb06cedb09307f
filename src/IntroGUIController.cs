/*
 * Intro screen controller that adds nothing to the shared panel behaviour.
 */
using UnityEngine;

public class IntroGUIController : GUIController 
{
	
}
