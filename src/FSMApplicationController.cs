/// <summary>
/// Builds the application's state machine out of eleven states and nineteen transitions, and binds
/// each transition to the single state it leads to. The public on... methods are the event entry
/// points: each hands its pre-built transition to the inherited doTransition, so callers name an
/// event rather than a target state. Several transitions share a destination. For example,
/// exitPause, exitMainMenu, endWin, playAgain, restart, exitTutoPause and chestExit all lead to
/// playingState, and the playing state's enter then decides what to do from the state it came from.
/// The tutorial-pause pair is built, but its event methods only log a warning.
/// </summary>
public class FSMApplicationController : FiniteStateMachine
{
	public FSMState introState;
	public FSMState playingState;
	public FSMState winningState;
	public FSMState deadingState;
	public FSMState gameoverState;
	public FSMState pauseState;
	public FSMState tutoPauseState;
	public FSMState mainMenuState;
	public FSMState optionsState;
	public FSMState sessionEndState;
	public FSMState chestState;

	public FSMTransition enterIntroTransition;
	public FSMTransition startPlayingTransition;
	public FSMTransition enterPauseTransition;
	public FSMTransition exitPauseTransition;
	public FSMTransition enterMainMenuTransition;
	public FSMTransition exitMainMenuTransition;
	public FSMTransition enterOptionsTransition;
	public FSMTransition exitOptionsTransition;
	public FSMTransition startWinTransition;
	public FSMTransition endWinTransition;
	public FSMTransition startDeadTransition;
	public FSMTransition endDeadTransition;
	public FSMTransition playAgainTransition;
	public FSMTransition restartTransition;
	public FSMTransition sessionEndTransition;
	public FSMTransition enterTutoPauseTransition;
	public FSMTransition exitTutoPauseTransition;
	public FSMTransition chestEnterTransition;
	public FSMTransition chestExitTransition;

	/// <summary>
	/// Each state receives this machine so it can reach back to it. The states are created first
	/// because every transition constructor takes its destination state, which must already exist.
	/// </summary>
	public FSMApplicationController(GameElement gameElement) : base(gameElement)
	{
		introState = new FSMStateIntro(this);
		playingState = new FSMStatePlaying(this);
		winningState = new FSMStateWinning(this);
		deadingState = new FSMStateDeading(this);
		gameoverState = new FSMStateGameover(this);
		pauseState = new FSMStatePause(this);
		tutoPauseState = new FSMStateTutoPause(this);
		mainMenuState = new FSMStateMainMenu(this);
		optionsState = new FSMStateOptions(this);
		sessionEndState = new FSMStateSessionEnd(this);
		chestState = new FSMStateChest(this);

		// A transition stores only its destination, not a source, so which states it can be
		// requested from is not enforced here. enterTutoPause is the only transition that targets
		// tutoPauseState.
		enterIntroTransition = new FSMTransitionEnterIntro(introState);
		startPlayingTransition = new FSMTransitionStartPlaying(playingState);
		enterPauseTransition = new FSMTransitionEnterPause(pauseState);
		exitPauseTransition = new FSMTransitionExitPause(playingState);
		enterMainMenuTransition = new FSMTransitionEnterMainMenu(mainMenuState);
		exitMainMenuTransition = new FSMTransitionExitMainMenu(playingState);
		enterOptionsTransition = new FSMTransitionEnterOptions(optionsState);
		// Leaving options returns to the main menu, not to play.
		exitOptionsTransition = new FSMTransitionExitOptions(mainMenuState);
		startWinTransition = new FSMTransitionStartWin(winningState);
		endWinTransition = new FSMTransitionEndWin(playingState);
		// Death takes two steps: startDead enters deadingState, and endDead then moves on to
		// gameoverState.
		startDeadTransition = new FSMTransitionStartDead(deadingState);
		endDeadTransition = new FSMTransitionEndDead(gameoverState);
		playAgainTransition = new FSMTransitionPlayAgain(playingState);
		restartTransition = new FSMTransitionRestart(playingState);
		sessionEndTransition = new FSMTransitionSessionEnd(sessionEndState);
		enterTutoPauseTransition = new FSMTransitionEnterTutoPause(tutoPauseState);
		exitTutoPauseTransition = new FSMTransitionExitTutoPause(playingState);
		chestEnterTransition =  new FSMTransitionEnterChest(chestState);
		chestExitTransition = new FSMTransitionExitChest (playingState);
	}

	/// <summary>
	/// Each on... method is a thin trigger. The work itself comes from the hooks of the transition
	/// and of its destination state.
	/// </summary>
	public void onEnterIntro()
	{
		doTransition (enterIntroTransition);
	}

	public void onStartPlaying()
	{
		doTransition (startPlayingTransition);
	}

	public void onEnterPause()
	{
		doTransition (enterPauseTransition);
	}

	public void onExitPause()
	{
		doTransition (exitPauseTransition);
	}

	public void onEnterMainMenu()
	{
		doTransition (enterMainMenuTransition);
	}

	public void onExitMainMenu()
	{
		doTransition (exitMainMenuTransition);
	}

	public void onEnterOptions()
	{
		doTransition (enterOptionsTransition);
	}

	public void onExitOptions()
	{
		doTransition (exitOptionsTransition);
	}

	public void onStartWin()
	{
		doTransition (startWinTransition);
	}

	public void onEndWin()
	{
		doTransition (endWinTransition);
	}

	public void onStartDead()
	{
		doTransition (startDeadTransition);
	}

	public void onEndDead()
	{
		doTransition (endDeadTransition);
	}

	public void onPlayAgain()
	{
		doTransition (playAgainTransition);
	}

	public void onSessionEnd()
	{
		doTransition (sessionEndTransition);
	}

	public void onRestart()
	{
		doTransition (restartTransition);
	}

	/// <summary>
	/// Only logs a warning. No transition runs, so tutoPauseState is not reached through this
	/// method.
	/// </summary>
	public void onEnterTutoPause()
	{
		UnityEngine.Debug.LogWarning ("You shouln't call this !!!!!!!!!!!!!!!!!!!!!!");
	}

	public void onExitTutoPause()
	{
		UnityEngine.Debug.LogWarning ("You shouln't call this !!!!!!!!!!!!!!!!!!!!!!");
	}

	/// <summary>
	/// The chest state's enter calls onExitChest itself, so a chest visit enters the state and
	/// heads back toward playingState in one pass.
	/// </summary>
	public void onEnterChest()
	{
		doTransition (chestEnterTransition);
	}
	
	public void onExitChest()
	{
		doTransition (chestExitTransition);
	}
}
