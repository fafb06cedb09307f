/*
 * Holds references to every screen controller plus a planets background object, and other
 * controllers reach their siblings through it. init hides eight panels by zeroing the alpha of all
 * their widgets rather than deactivating them. The background is switched on and off as a whole.
 */
using UnityEngine;

public class GUIControllers : Controller 
{
	
	public IntroGUIController introGUIController;
	public IngameGUIController ingameGUIController;
	public PauseGUIController pauseGUIController;
	public MainMenuGUIController mainMenuGUIController;
	public OptionsGUIController optionsGUIController;
	public TutorialGUIController tutorialGUIController;
	public SessionEndGUIController sessionEndGUIController;
	public StageGUIController stageGUIController;
	public CharSelectorGUIController charSelectorGUIController;
	public GameObject planetsBackground;
	

	public override void init() 
	{
		hidePanel(introGUIController.panel);
		hidePanel(ingameGUIController.panel);
		hidePanel(pauseGUIController.panel);
		hidePanel(mainMenuGUIController.panel);
		hidePanel(tutorialGUIController.panel);
		hidePanel(sessionEndGUIController.panel);
		hidePanel(optionsGUIController.panel);
		hidePanel(stageGUIController.panel);
	}

	/// <summary>
	/// Only alpha changes; the panel's GameObjects keep their active state.
	/// </summary>
	private void hidePanel(UIPanel panel) 
	{
		for(int i=0; i<panel.widgets.size; i++) 
		{
			panel.widgets[i].alpha = 0f;
		}
	}

	public void showPlanetsBackground() 
	{
		planetsBackground.SetActiveRecursively(true);
	}

	public void hidePlanetsBackground() 
	{
		planetsBackground.SetActiveRecursively(false);
	}

}
