/*
 * Drives the end-of-run results screen. When it is shown, it fills the score, coin, distance and
 * rune labels from the player and saved game data, starts the count-up spinners, and decides
 * whether to offer the buy-character button. A new best score brings up a congratulations group
 * with a send-score option. On mobile, the score goes out as a prefilled mail link; on the web, a
 * validated form is posted and the result is awaited in a coroutine. Resetting and hiding the
 * congratulations group is shared by the send, replay and menu paths, so the group always starts
 * from a rewound, hidden state.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Security.Cryptography;

public class SessionEndGUIController : GUIController {

	public enum State {
		IDLE,
		EXECUTING
	};
	
	//labels to update
	public UILabel scoreLabel;
	public UILabel highestScoreLabel;
	public UILabel coinsLabel;
	public UILabel metersLabel;
	public UILabel runesLabel;
	public UILabel totalCoinsLabel;
	
	public UIInput nameInputField;

	public UIInput webNameInputField;
	public UIInput webParentPhoneInputField;
	public UIInput webParentMailInputField;

	//Number spinners
	public NumberSpinner totalCoinsSpinner;
	public NumberSpinner scoreLabelSpinner;

	public GameObject highScoreRay;
	public GameObject highScoreCongrats;

	public GameObject buyCharacterButton;
	public UIAnchor buyCharacterAnchor;
	public GameObject sendScoreParentMobiles;
	public GameObject sendScoreMobiles;
	public GameObject sendScoreErrorInputWeb_Panel;
	public GameObject sendEmailErrorInputWeb;
	public GameObject sendInfoErrorInputWeb;
	public GameObject sendScoreParentWebPlayer;
	public GameObject sendScoreWebPlayer;

	public LabelBlinker buyCharacterLabelBlinker;

	public string emailRankingES = "ranking.es@contest.example";
	public string emailSubjectES = "Concurso Desafio Champions Sendokai Runner ";
	public string emailBody1 = "Hola ";
	public string emailBody2 = " Este correo esta enviando tu puntuación y tu nick al ranking. Solo podras enviarlo cada vez que superes tu mejor puntuacion. No modifiques ningun texto de este mail o sera invalidado y no aparecera en el ranking. Y recuerda Sendokai";
	public string emailRankingEN = "ranking.en@contest.example";
	public string url = "https://ranking.example/games/runner/ranking_mail_sender/mail_competition.php";

	public State state = State.IDLE;

	public Localization localization;
	
	#region Mono funcion
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The state starts as IDLE and dispatches to one of two per-frame handlers; both handlers
		// currently have empty bodies.
		switch(state) {
		case State.IDLE:
			idleBehaviour();
			break;
		case State.EXECUTING:
			executingBehaviour();
			break;
		}
	}
	#endregion
	
	private void idleBehaviour() {
		
	}
	
	private void executingBehaviour() {
		
	}

	public void setIngameValues() {
		PlayerController cPlayer = GameController.Instance.playerController;
        Debug.Log("Hihgest Score = " + GameDataController.Instance.MaxScore);

      // Every label is formatted through the same number-separation helper, so score and coin
      // displays share one digit-grouping style.
      scoreLabel.text = api.getNumberSeparation(cPlayer.score);
		highestScoreLabel.text = api.getNumberSeparation(GameDataController.Instance.MaxScore);
		coinsLabel.text = api.getNumberSeparation(cPlayer.coins);
		metersLabel.text = api.getNumberSeparation(cPlayer.meters);
		runesLabel.text = api.getNumberSeparation(cPlayer.runes);
		totalCoinsLabel.text = api.getNumberSeparation(GameDataController.Instance.Coins);
		
		scoreLabelSpinner.onPlayNumberSpinner(0, cPlayer.score);
		// The first argument is the starting value: 0 for the score, and for the total the coins
		// held before this run. For example, with 500 total and 120 earned this run, the spinner
		// starts at 380 with 120 to add.
		totalCoinsSpinner.onPlayNumberSpinner(GameDataController.Instance.Coins - cPlayer.coins, cPlayer.coins);
		
		// This must run after the totals are read, because the button depends on the updated coin
		// count.
		checkCanBuyCharacter();
	}

	
	public void showHighScoreCongrats() {
		highScoreRay.active = true;
		highScoreCongrats.active = true;
		
		// The groups are activated before their animations play, because the clips need active
		// objects.
		highScoreRay.animation.Play ("HighScoreRay");
		highScoreCongrats.animation.Play("HighScoreCongrats");

		// Only the mobile send option is enabled here; the web send panel is switched off.
		sendScoreWebPlayer.active = false;
		sendScoreMobiles.active = true;
		sendScoreParentMobiles.animation.Play ("SendScoreAnimation");


	}
	
	public void delayResetHighScoreCongrats() {
		// Each call attaches a new Timer component, which calls back after 0.75 seconds.
		Timer cTimer = this.gameObject.AddComponent<Timer>();
		cTimer.setup(.75f, resetHighScoreCongrats);
	}
	
	public void resetHighScoreCongrats() {
		// Each clip is rewound to time 0 so the next show plays it from the start rather than from
		// where it stopped.
		highScoreRay.animation["HighScoreRay"].time = 0.0f;
		highScoreCongrats.animation["HighScoreCongrats"].time = 0.0f;
		sendScoreParentMobiles.animation["SendScoreAnimation"].time = 0.0f;
		hideHighScoreCongrats();
	}
	
	private void hideHighScoreCongrats() {
		// Recursive deactivation also turns off the children, which a plain active flag on the
		// parent would leave set.
		highScoreRay.SetActiveRecursively(false);
		highScoreCongrats.SetActiveRecursively(false);
		sendScoreMobiles.SetActiveRecursively(false);
	
	}
	
	#region callbacks
	public void onPlay() {
		hideHighScoreCongrats();
		ApplicationController.Instance.onPlayAgain();
		GameController.Instance.guiControllers.mainMenuGUIController.rayTransitionDown();
	}
	
	public void onSendScore() {
		PlayerController cPlayer = GameController.Instance.playerController;
		if (localization.currentLanguage == "Spanish")
		{
			// The body carries an MD5 of exactly the subject text: escaped subject, score, escaped
			// space and escaped name. The same pieces must stay in the same order in both strings
			// for the two to match.
			string md5 = HashUtil.Md5Sum( WWW.EscapeURL(emailSubjectES, Encoding.ASCII) + cPlayer.score + WWW.EscapeURL(" ", Encoding.ASCII) + WWW.EscapeURL(nameInputField.text, Encoding.ASCII) );
			string cDataString = "mailto:" + emailRankingES + "?subject=" + WWW.EscapeURL(emailSubjectES, Encoding.ASCII) + cPlayer.score + WWW.EscapeURL(" ", Encoding.ASCII) + WWW.EscapeURL(nameInputField.text, Encoding.ASCII) + "&body=" + WWW.EscapeURL(md5, Encoding.ASCII);
			Application.OpenURL(cDataString);
		}
		else
		{
			// Only the recipient differs from the branch above; the subject and hash are built the
			// same way.
			string md5 = HashUtil.Md5Sum( WWW.EscapeURL(emailSubjectES, Encoding.ASCII) + cPlayer.score + WWW.EscapeURL(" ", Encoding.ASCII) + WWW.EscapeURL(nameInputField.text, Encoding.ASCII) );
			string cDataString = "mailto:" + emailRankingEN + "?subject=" + WWW.EscapeURL(emailSubjectES, Encoding.ASCII) + cPlayer.score + WWW.EscapeURL(" ", Encoding.ASCII) + WWW.EscapeURL(nameInputField.text, Encoding.ASCII) + "&body=" + WWW.EscapeURL(md5, Encoding.ASCII);
			Application.OpenURL(cDataString);		
		}
		// The congratulations group is reset right after the mail link opens, without waiting on
		// any result.
		resetHighScoreCongrats();
	}

	private static bool VerifyEmailAddress(string address)
	{
		string[] host = address.Split('@');
		if (host.Length == 2)
		{
			string[] chunk = host[1].Split('.');
			if (chunk.Length >= 2)
			{
				if(chunk[chunk.Length-1].Length==0)
				{
				return false;
				}
						return true;
			}
			return false;
		}
		else return false;        
	}

	public void OnSendScoreWeb()
	{
			// The email is checked first, so a bad address shows the email error even when the
			// name or phone is also empty.
			if(!VerifyEmailAddress(webParentMailInputField.text))
				{
					sendScoreErrorInputWeb_Panel.active = true;
					sendEmailErrorInputWeb.active = true;
				}
				else if(webParentPhoneInputField.text.Length <= 0 || webNameInputField.text.Length <= 0 )
				{
					sendScoreErrorInputWeb_Panel.active = true;
					sendInfoErrorInputWeb.active = true;
					sendEmailErrorInputWeb.active = false;
				}
				else
				{
					sendScoreErrorInputWeb_Panel.active = false;
					sendEmailErrorInputWeb.active = false;
					sendInfoErrorInputWeb.active = false;

					PlayerController cPlayer = GameController.Instance.playerController;
					WWWForm form = new WWWForm();
					form.AddField("childName", webNameInputField.text);
					form.AddField("childPoints", cPlayer.score);
					form.AddField("parentsPhone", webParentPhoneInputField.text);
					form.AddField("parentsEmail", webParentMailInputField.text);
		 
					// Creating the WWW starts the POST at once; the coroutine only waits for it to
					// finish.
					WWW www = new WWW(url,form);
					StartCoroutine(WaitForRequest(www));
				}
	}

	IEnumerator WaitForRequest(WWW www)
	{
	    // Yielding a WWW suspends the coroutine until the request completes.
	    yield return www;
	 
	    // check for errors
	    if (www.error == null)
	    {
	        Debug.Log("WWW Ok!: " + www.data);
	        resetHighScoreCongrats();
	    } else {
	        // On failure the error is only logged, and the congratulations group stays open so the
	        // user can try again.
	        Debug.Log("WWW Error: "+ www.error);
	    }   
	}

	public void onGoToMainMenu() {
		hideHighScoreCongrats();
		ApplicationController.Instance.onEnterMainMenu();
	}
	
	public void onEnterSessionEnd() {
		// The button starts hidden; setIngameValues may show it again once the values are known.
		hideBuyCharacterButton();
	}
	
	public void onShowSessionEnd() {
		// The old congratulations are hidden and the values filled before the timeline plays, so
		// the screen never animates in with stale content.
		hideHighScoreCongrats();
		setIngameValues();
		ApplicationController.Instance.timelineController.play("LiteToSessionEnd");
	}
	#endregion
	
	
	private void checkCanBuyCharacter() {
		bool canBuyCharacter = GameController.Instance.guiControllers.charSelectorGUIController.characterSelector.atLeastOneCharacterLocked;
		
		// The button appears only when both conditions hold: enough coins for
		// CHARACTER_UNLOCK_PRICE and at least one character still locked.
		if(GameDataController.Instance.Coins >= CharacterSelector.CHARACTER_UNLOCK_PRICE && canBuyCharacter) {
			showBuyCharacterButton();
		}else{
			hideBuyCharacterButton();
		}
	}
	
	#region session end buy character callbacks
	public void onPressBuyCharacter() {
		ApplicationController.Instance.timelineController.play("SessionEndToCharSelector");
		CharController.CharacterType firstLockedCharacterType = GameController.Instance.guiControllers.charSelectorGUIController.characterSelector.getFirstLockedCharacter();
		// The selector opens directly at the first locked character, the one the button offers to
		// buy.
		GameController.Instance.guiControllers.charSelectorGUIController.enter(firstLockedCharacterType);
		hideBuyCharacterButton();
		// The error panel is deactivated recursively and then its flags are also cleared one by
		// one, so none of it shows on return.
		sendScoreErrorInputWeb_Panel.SetActiveRecursively(false);
		sendScoreErrorInputWeb_Panel.active = false;
		sendEmailErrorInputWeb.active = false;
		sendInfoErrorInputWeb.active = false;

	}
	#endregion
	#region BuyCharacterButton
	public void showBuyCharacterButton() {
		buyCharacterButton.active = true;
		buyCharacterLabelBlinker.onPlay();
		// Showing and hiding also move the anchor. -0.045 places the button on screen, and 1.0
		// shifts it a full relative unit away.
		buyCharacterAnchor.relativeOffset.y = -0.045f;
	}
	
	public void hideBuyCharacterButton() {
		buyCharacterButton.active = false;
		buyCharacterLabelBlinker.onStop();
		buyCharacterAnchor.relativeOffset.y = 1.0f;
	}
	#endregion

}
