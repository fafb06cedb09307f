/*
 * Pause screen. It shows the current session's coins and meters, keeps the sound icon in step with
 * the mute setting, and routes resume, restart and return to main menu to the application
 * controller. Toggling sound updates the audio controller, the saved setting and GameController's
 * loaded data, in that order.
 */
using UnityEngine;

public class PauseGUIController : GUIController 
{
	public GameObject coinsGUI;
	public GameObject metersGUI;
	
	private UILabel coinsLabel;
	private UILabel metersLabel;

	public ActionToggleAudioTexture audioToggle;

	void Start() 
	{
		coinsLabel = coinsGUI.GetComponent<UILabel>();
		metersLabel = metersGUI.GetComponent<UILabel>();
	}
	
	void Update() 
	{
		
	}

	public override void activate() 
	{
		Debug.Log("activate pause");
		base.activate();
		// The icon is forced to tex1 first, so the single perform done for a muted game always
		// starts from a known texture.
		audioToggle.target.mainTexture = audioToggle.tex1;
		
		if(GameDataController.Instance.Mute) 
		{
			audioToggle.perform();
		}	
	}
	
	public void setIngameValues() 
	{
		// Concatenating with string.Empty turns the integer counters into label text.
		coinsLabel.text = string.Empty+GameController.Instance.playerController.coins;
		metersLabel.text = string.Empty+GameController.Instance.playerController.meters;	
	}

	public void onResume() 
	{
		ApplicationController.Instance.onExitPause();
	}

	public void onRestart() 
	{
		ApplicationController.Instance.onRestart();
	}

	public void onGoToMainMenu() 
	{
		ApplicationController.Instance.onEnterMainMenu();
		// Both menu handlers do the same thing: enter the main menu, then run its upward ray
		// transition.
		GameController.Instance.guiControllers.mainMenuGUIController.rayTransitionUp();
	}

	public void onMainMenu() 
	{
		
		ApplicationController.Instance.onEnterMainMenu();	
		GameController.Instance.guiControllers.mainMenuGUIController.rayTransitionUp();
	}

	public void onToggleSound() 
	{
		GameController.Instance.audioFXController.onToggleSound();
		GameDataController.Instance.toggleSound();
		GameController.Instance.loadData();
	}


	public void onEnterPause() 
	{
		Debug.Log ("On Enter Puase ");
		audioToggle.perform();
	}

}
