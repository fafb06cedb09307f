/*
 * Session end state. On entry it finalises the score, then either shows a record message or
 * schedules that message's reset. It then plays an end timeline, saves the session stats and
 * freezes the character and ball. Exit hides the buy-character button, which enter also hides.
 */
using UnityEngine;

public class FSMStateSessionEnd : FSMState
{
	public FSMStateSessionEnd (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}
	
	public override void execute(){}
	
	public override void enter()
	{
		GameController.Instance.guiControllers.sessionEndGUIController.hideBuyCharacterButton();

		PlayerController playerController = GameController.Instance.playerController;

		// The score is updated first, so the record check and the saved stats both use the final
		// value.
		playerController.updateScore();

		Debug.Log ("Session End ----------------- ");
		Debug.Log ("session score :" + playerController.score + " | Max Score: " + GameDataController.Instance.MaxScore);
		Debug.Log (playerController.score > GameDataController.Instance.MaxScore);

		// A record needs a strictly greater score and a completed tutorial. For example, a score
		// of 120 against a max of 120 is not a record. This comparison runs before
		// saveSessionStats.
		if (playerController.score > GameDataController.Instance.MaxScore && GameController.Instance.tutoController.isTutoCompleted)
		{
			GameController.Instance.guiControllers.sessionEndGUIController.showHighScoreCongrats();
			GameController.Instance.audioFXController.play("NewRecord");
		}
		else
		{
			GameController.Instance.guiControllers.sessionEndGUIController.delayResetHighScoreCongrats();
		}
		// Lite builds play their own end timeline.
		if(ApplicationController.Instance.isLite)
		{
			ApplicationController.Instance.timelineController.play ("LiteEndTimeline");
		}
		else
		{
			ApplicationController.Instance.timelineController.play ("DeathTimeline");
		}
	

		GameController.Instance.guiControllers.mainMenuGUIController.rayTransitionUp ();

		GameDataController.Instance.saveSessionStats(playerController.score, playerController.coins, playerController.meters, playerController.runes, playerController.speed, playerController.filler, playerController.superCoin, playerController.magnet);
		GameDataController.Instance.save();
		// Stops the character and ball. The playing state's enter calls onResume to restart them.
		GameController.Instance.onPause ();
		GameController.Instance.guiControllers.sessionEndGUIController.setIngameValues ();
	}

	public override void exit(FSMTransition transition)
	{
		GameController.Instance.guiControllers.sessionEndGUIController.hideBuyCharacterButton();
	}
}
