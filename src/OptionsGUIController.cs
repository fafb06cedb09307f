/*
 * Options screen. init matches the sound and tutorial icons to the saved settings and remembers
 * the reset label's text, which onEnterOptions restores. The handlers toggle the tutorial flag,
 * wipe saved data or open external web pages. After the tutorial flag changes,
 * GameController.loadData is called so the running game picks up the new value.
 */
using UnityEngine;

public class OptionsGUIController : GUIController 
{	
	public UITexture sound;
	public UITexture tuto;

	public Texture soundOff;
	public Texture tutoOFF;

	public ActionToggleAudioTexture actionToggleAudioTexture;
	public ActionToggleTutoTexture actionToggleTutoTexture;

	public UILabel resetDataLabel;

	public string originalResetDataLabelText;


	public override void init() 
	{
		if(GameDataController.Instance.Mute) 
		{			
			sound.mainTexture = soundOff;
		}

		if(GameDataController.Instance.IsTutoCompleted) 
		{
			tuto.mainTexture = tutoOFF;
		}

		// Captured once so onEnterOptions can undo the "OK" shown after a reset.
		originalResetDataLabelText = resetDataLabel.text;
	}

	public void onGoToMainMenu() 
	{
		ApplicationController.Instance.onEnterMainMenu();	
	}

	public void toggleTuto() 
	{
		GameDataController.Instance.toggleTuto();
		GameController.Instance.loadData();
	}
	
	public void onResetData() 
	{
		GameDataController.Instance.reset();
		resetDataLabel.text = "OK";
		// The saved data is reset, but the tutorial controller's in-memory flags are set directly
		// so that the next session runs the tutorial.
		GameController.Instance.tutoController.isTutoCompleted = false;
		GameController.Instance.tutoController. isTutoSession = true;
		actionToggleTutoTexture.perform();
	}

	public void onEnterOptions() 
	{
		Debug.Log("On Enter | " + actionToggleAudioTexture);
		resetDataLabel.text = originalResetDataLabelText;
		actionToggleAudioTexture.perform();
	}

	public void openGarreniaUrl() 
	{
		Application.OpenURL("http://www.studio.example");
	}

	public void openRTVEURL() 
	{
		Application.OpenURL("http://www.broadcaster.example");
	}
}
