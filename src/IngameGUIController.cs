/*
 * In-game HUD. Awake caches the coin and meter labels, which updateCoins and updateMeters
 * overwrite with plain integers. The pause button routes to the pause screen and then to the
 * application controller.
 */
using UnityEngine;

public class IngameGUIController : GUIController 
{
	public GameObject coinsGUI;
	public GameObject metersGUI;
	public GameObject coin;
	public GameObject coinCounter;
	
	private UILabel coinsLabel;
	private UILabel metersLabel;

	private Vector3 coinPosition;
	private Vector3 meterPosition;

	void Awake() 
	{
		coinsLabel = coinsGUI.GetComponent<UILabel>();
		metersLabel = metersGUI.GetComponent<UILabel>();

		coinPosition = coin.transform.localPosition;
	}

	
	
	public void updateCoins(int number) 
	{
		coinsLabel.text = number.ToString();
	}
	
	public void updateMeters(int number) 
	{
		metersLabel.text = number.ToString();
	}

	public void onPressPause() 
	{
		GameController.Instance.guiControllers.pauseGUIController.onEnterPause();
		// The pause screen is prepared before the application switches into pause.
		ApplicationController.Instance.onEnterPause();
	}

}
