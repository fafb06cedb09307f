/*
 * Runs the app's frame loop and routes screen and game events into an FSMApplicationController.
 * Unity's Start, Update and FixedUpdate forward to init, update and fixedUpdate. init builds the
 * state machine and enters the intro state. Every event method passes straight to that state
 * machine, and the pause and resume methods notify GameController first. Any event or frame call
 * that arrives before init runs finds stateMachine still null.
 */
using UnityEngine;

public class ApplicationController : Controller
{
    #region sigleton

    /// <summary>
    /// One static slot shared by all instances, so whichever instance runs Awake last is the one
    /// Instance returns.
    /// </summary>
    private static ApplicationController singleton;

    public static ApplicationController Instance
    {
        set
        {
            singleton = value;
        }

        get
        {
            return singleton;
        }
    }

    public void Awake()
    {
        // Assigned in Awake so other objects can reach Instance from their own Start.
        singleton = this;
    }

    #endregion sigleton

    FSMApplicationController stateMachine;
    public TimelineController timelineController;

    public bool isLite = false;
    public bool isOnCharacterSelector = false;

    public void Start()
    {
        init();

        // This runs after init, so the intro state is entered before the language comes from the
        // system.
        Localization.instance.currentLanguage = UnityEngine.Application.systemLanguage.ToString();
    }

    public void Update()
    {
        update();
    }

    public void FixedUpdate()
    {
        fixedUpdate();
    }

    public override void init()
    {
        stateMachine = new FSMApplicationController(this);
        GameController.Instance.guiControllers.init();
        onEnterIntro();
    }

    public override void update()
    {
        stateMachine.execute();
        // The timeline advances after the state machine on every frame.
        timelineController.update();
    }

    public override void fixedUpdate()
    {
        stateMachine.fixedExecute();
    }

    #region external events

    public void onEnterIntro()
    {
        stateMachine.onEnterIntro();
    }

    public void onEnterPause()
    {
        // GameController pauses before the state machine changes state; exiting pause resumes it
        // in the same order.
        GameController.Instance.onPause();
        stateMachine.onEnterPause();
    }

    public void onExitPause()
    {
        GameController.Instance.onResume();
        stateMachine.onExitPause();
    }

    public void onEnterMainMenu()
    {
        stateMachine.onEnterMainMenu();
    }

    public void onExitMainMenu()
    {
        stateMachine.onExitMainMenu();
    }

    public void onEnterOptions()
    {
        stateMachine.onEnterOptions();
    }

    public void onExitOptions()
    {
        stateMachine.onExitOptions();
    }

    public void onStartWin()
    {
        stateMachine.onStartWin();
    }

    public void onEndWin()
    {
        stateMachine.onEndWin();
    }

    public void onStartDead()
    {
        stateMachine.onStartDead();
    }

    public void onEndDead()
    {
        stateMachine.onEndDead();
    }

    public void onPlayAgain()
    {
        stateMachine.onPlayAgain();
    }

    public void onStartPlaying()
    {
        stateMachine.onStartPlaying();
    }

    public void onSessionEnd()
    {
        stateMachine.onSessionEnd();
    }

    public void onRestart()
    {
        stateMachine.onRestart();
    }

    public void onEnterTutoPause()
    {
        stateMachine.onEnterTutoPause();
    }

    public void onExitTutoPause()
    {
        stateMachine.onExitTutoPause();
    }

    public void onEnterChest()
    {
        stateMachine.onEnterChest();
    }

    public void onExitChest()
    {
        stateMachine.onExitChest();
    }
    #endregion external events
}
