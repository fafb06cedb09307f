/*
 * Central game controller: a scene singleton that owns the sub-controllers and passes each
 * lifecycle call on to them in a fixed order. The state machine drives it: playing-type states
 * call update and fixedUpdate, and states or transitions call reset, onPause and onResume.
 * Initialisation runs once from Start and loads saved settings into the tutorial, audio and player
 * controllers. Every update also pushes the character's height into the tile material.
 */
using UnityEngine;

public class GameController : Controller
{
	private static GameController singleton;
	public CharController charController;
	public BallController ballController;
	public InputController inputController;
	public AudioFXController audioFXController;
	public ItemController itemController;
	public CameraController cameraController;
	public PlayerController playerController;
	public GUIControllers guiControllers;
	public FeedbackController feedbackController;
	public CustomPathController customPathController;
	public TileProbabilityController tileProbabilityController;
	public ComboController comboController;
	public TutoController tutoController;
	public LavaController lavaController;
	public StageController stageController;
	public EnvironmentController environmentController;
	public TotemController totemController;
	public GameObject coinCounterDummy;
	public bool isPlaying;

	public Level level;

	public Material tileMaterial;

	public bool isIntro = true;

	/// <summary>
	/// Set in Awake, so the instance is available to other objects' Start. The public setter lets
	/// any code replace it.
	/// </summary>
	public static GameController Instance
	{
		get
		{
			return singleton;
		}
		set
		{
			singleton = value;
		}
	}

	void Awake()
	{
		singleton = this;
	}

	// Use this for initialization
	void Start ()
	{
		init();
	}

	public override void init()
	{
		// Because loadData runs here, the tutorial, mute and vibration flags are in place before
		// the first update reads them.
		inputController.init ();
		level.init ();
		stageController.init ();
		environmentController.init ();
		audioFXController.init();
		loadData();

		// Seeds CharHeight with the starting y, so the material is correct before the first
		// update.
		tileMaterial.SetFloat("CharHeight", charController.transform.position.y);
	}

	public override void reset()
	{
		// When the saved tutorial is not complete, isTutoSession is left as it is.
		if (GameDataController.Instance.IsTutoCompleted)
		{
			tutoController.isTutoSession = false;
		}
		inputController.reset();
		ballController.reset();
		inputController.reset ();
		audioFXController.reset();
		itemController.reset();
		playerController.reset();
		cameraController.reset();
		comboController.reset();
		tutoController.reset();
		stageController.reset ();
		environmentController.reset ();
		totemController.reset ();

		level.reset ();
		lavaController.reset();
		charController.reset();
	}
	
	// Update is called once per frame
	public override void update ()
	{
		inputController.update();
		charController.update();
		ballController.update();
		inputController.update();
		audioFXController.update();
		itemController.update();
		playerController.update();
		level.update ();
		lavaController.update();
		cameraController.update();
		comboController.update();
		stageController.update ();
		environmentController.update();

		// The tutorial controller is stepped only while the tutorial is incomplete. Its flag comes
		// from loadData.
		if (!Instance.tutoController.isTutoCompleted)
		{
			tutoController.update();
		}
		// Set after all the controllers have updated, so the material sees this frame's final
		// character height.
		tileMaterial.SetFloat("CharHeight", charController.transform.position.y);
	}

	public override void fixedUpdate()
	{
		charController.fixedUpdate();
		ballController.fixedUpdate();
		inputController.fixedUpdate();
		audioFXController.fixedUpdate();
		itemController.fixedUpdate();
		playerController.fixedUpdate();
		lavaController.fixedUpdate ();
		cameraController.fixedUpdate();
		stageController.fixedUpdate ();
		environmentController.fixedUpdate ();
	}

	/// <summary>
	/// Only the character and ball react to pause and resume. The other controllers keep their
	/// state.
	/// </summary>
	public override void onPause()
	{
		charController.onPause();
		ballController.onPause();
	}

	public override void onResume()
	{
		charController.onResume();
		ballController.onResume();
	}

	public void vibrate()
	{

	}
	
	/// <summary>
	/// Loads the saved data before copying it, so the copied flags reflect the stored values.
	/// </summary>
	public void loadData()
	{
		GameDataController.Instance.load();
		tutoController.isTutoCompleted = GameDataController.Instance.IsTutoCompleted;
		audioFXController.mute = GameDataController.Instance.Mute;
		playerController.vibration = GameDataController.Instance.Vibration;
	}
}
