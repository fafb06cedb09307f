/*
 * Drives the character selection screen. It forwards navigation, entry and exit to a
 * CharacterSelector and shows the saved coin total. On selection it either starts play with an
 * unlocked character or attempts a purchase. A purchase plays an explosion effect, counts the coin
 * label down through a NumberSpinner and starts a timeline. When coins fall short it moves the
 * not-enough-money message into place instead, and every navigation call moves that message back
 * out.
 */
using UnityEngine;

public class CharSelectorGUIController : GUIController 
{
	public CharacterSelector characterSelector;
	public UILabel earnedCoinsNumber;
	public GameObject notEnoughMoney;
	public NumberSpinner earnedCoinsNumberSpinner;
	
	public GameObject senExplosion;
	void Start() 
	{
		setEarnedCoins();
	}

	void Update() 
	{

	}
	
	public void setEarnedCoins() 
	{		
		// Coins are read from the persisted data and formatted through api.getNumberSeparation.
		earnedCoinsNumber.text = api.getNumberSeparation(GameDataController.Instance.Coins);		
	}

	private void selectNextCharacter() 
	{
		characterSelector.moveToNextChar();
		hideNotEnoughtMoney();
	}

	private void selectPrevCharacter() 
	{
		characterSelector.moveToPrevChar();
		hideNotEnoughtMoney();
	}

	/// <summary>
	/// Defaults to MARK when no type is given, and hides any not-enough-money message left from an
	/// earlier visit.
	/// </summary>
	public void enter(CharController.CharacterType charType = CharController.CharacterType.MARK) 
	{
		characterSelector.enter(charType);
		hideNotEnoughtMoney();
	}

	public void exit() 
	{
		characterSelector.exit();
	}
	
	public void onSelect() 
	{		
		// An unlocked character is applied and play starts through the main menu, while a locked
		// one goes through the purchase check.
		bool isUnlocked = GameController.Instance.guiControllers.charSelectorGUIController.characterSelector.isCurrentCharUnlocked;
		if(isUnlocked) 
		{
			GameController.Instance.charController.onChangeCharacter(characterSelector.currentCharType);
			GameController.Instance.guiControllers.mainMenuGUIController.onPlay();
			
		}else 
		{
			onTryToBuyChar();
		}
		GameController.Instance.charController.onChangeCharacter(characterSelector.currentCharType);
	}

	private void onTryToBuyChar() 
	{		
		bool canBuyChar = GameController.Instance.guiControllers.charSelectorGUIController.characterSelector.checkIfEnoughCoins();		
		if(canBuyChar) 
		{
			onBuyChar();
		}else 
		{
			showNotEnoughMoney();
		}
		
	}

	private void onBuyChar() 
	{
		//Spin Coins!
		senExplosion.transform.particleSystem.Play();
		
		onSpinCoins();
		ApplicationController.Instance.timelineController.play("OnBuyCharacterTimeline", null);
	}

	public void showNotEnoughMoney() 
	{
		// The message is shown and hidden purely by local position, at y -300 when shown and y 800
		// when hidden, without changing its active state.
		notEnoughMoney.transform.localPosition = new Vector3(0, -300, 0);
	}

	public void hideNotEnoughtMoney() 
	{
		notEnoughMoney.transform.localPosition = new Vector3(0, 800, 0);
	}

	public void onSpinCoins() 
	{
		// The spin starts at Coins plus the unlock price and applies minus the price, so it ends
		// on the current Coins value; for example, Coins 400 and a price of 100 spin from 500 down
		// to 400.
		earnedCoinsNumberSpinner.onPlayNumberSpinner(GameDataController.Instance.Coins + CharacterSelector.CHARACTER_UNLOCK_PRICE, - CharacterSelector.CHARACTER_UNLOCK_PRICE);
		Debug.Log("Spin Conis");
	}


}
