/*
 * The game scene, built in code as Unity's scene and prefabs would hold it: every object the
 * scripts expect with its fields wired, the prefabs registered under Prefabs/<pool>/<name>, and one
 * Prefabs/Timelines/<name> for each timeline the scripts play. Art is a blank placeholder. The
 * course is flat (floors, coins, chests and holes, no ramps) and Random is seeded, so a run repeats.
 */
using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>
/// Builds the running game in a fixed order between Host.reset and Host.load, with Host.loading set
/// and Random seeded before anything else is made. prefabs and timelines fill the Resources
/// registry under Prefabs/ first; scene then creates the live objects and wires each controller
/// into GameController. The helpers character, sounds, gui and paths each build one subtree and
/// return the component that scene assigns. Path layouts chain path, coins and item over one
/// PathData, and timelines chain Build's timeline, fade and at, which address panels by the names
/// that screen derives.
/// </summary>
public static class GameScene
{
	public static void build()
	{
		Host.reset();
		Host.loading = true;
		// Set before the prefabs, timelines and scene are made, so any draw taken while they are
		// built also comes from the seeded sequence.
		Random.seed = 1;
		// Every prefab and timeline path is registered before the first scene object is created in
		// scene().
		prefabs();
		timelines();
		scene();
		Host.load();
	}

	static void scene()
	{
		GameObject data = obj("GameDataController");
		// DataController and GameDataController share one object, and the second is handed the
		// first directly rather than finding it.
		DataController dataController = add<DataController>(data);
		add<GameDataController>(data).dataController = dataController;

		add<PoolController>(obj("PoolController"));
		// Read once here and passed into gui, where only the session end screen receives it.
		Localization localization = Localization.instance;

		GameObject cameraParent = obj("MainCameraParent");
		GameObject cameraObject = obj("Main Camera", cameraParent.transform, new Vector3(0, 8.5f, -9));
		cameraObject.tag = "MainCamera";
		// A positive x angle pitches the camera down by 15 degrees from its raised position at y
		// 8.5, z -9.
		cameraObject.transform.localEulerAngles = new Vector3(15, 0, 0);
		Camera cam = add<Camera>(cameraObject, c => c.fov = 80);
		// Non-looping, since Build.clip uses WrapMode.Once unless loop is true.
		clip(cameraObject, "Intro", 1.5f);
		// A child of the camera, so it keeps the same place on screen as the camera moves; it is
		// given to GameController below.
		GameObject coinCounterDummy = obj("CoinCounterDummy", cameraObject.transform, new Vector3(-6, 4, 8));

		BackgroundTransitionController background = add<BackgroundTransitionController>(obj("Background"));

		GameObject game = obj("GameController");
		GameController gameController = add<GameController>(game);
		gameController.coinCounterDummy = coinCounterDummy;
		gameController.tileMaterial = material("Tiles");

		// The runner has to exist before the CameraController, whose setup stores it in
		// charController.
		CharController runner = character();
		CameraController cameraController = add<CameraController>(cameraObject, c =>
		{
			c.charController = runner;
			c.cam = cam;
			c.xBlendFactor = 5;
			c.yBlendFactor = 5;
		});

		// Parked far from the course at y and z -1000; its box is solid, not a trigger, and tagged
		// Ball.
		GameObject ball = obj("Ball", null, new Vector3(0, -1000, -1000));
		add<Ball>(ball);
		add<Rigidbody>(ball);
		box(ball, Vector3.zero, Vector3.one, false, "Ball");

		GameObject door = obj("Door", null, new Vector3(-4, 0, 100));
		// Centre y 2 with height 4 makes the trigger span y 0 to 4, standing on the ground.
		box(door, new Vector3(0, 2, 0), new Vector3(4, 4, 1), true, "Item");
		add<Door>(door).mr = mesh("Mesh", door.transform).GetComponent<MeshRenderer>();

		GameObject levelObject = obj("Level");
		Level level = add<Level>(levelObject, l =>
		{
			l.heightIncrement = 0;
			l.tileHoleMat = material("TileHole");
		});
		obj("Sensors", levelObject.transform);
		// A separate child from Sensors; both are made before any tile exists.
		level.ActionSensorTriggerList = obj("ActionSensorTriggers", levelObject.transform);

		GameObject lava = obj("Lava", null, new Vector3(0, -30, 0));
		// Spans 40 by 4 by 20 around y -30; the same lava object is handed to LavaController
		// below.
		box(lava, Vector3.zero, new Vector3(40, 4, 20), true, "Lava");
		add<DeathTrigger>(lava);

		// Every controller below is parented under the GameController object.
		Transform t = game.transform;
		gameController.charController = runner;
		gameController.cameraController = cameraController;
		gameController.level = level;
		gameController.inputController = add<InputController>(obj("InputController", t));
		gameController.ballController = add<BallController>(obj("BallController", t), b => { b.ball = ball; b.speed = 80; });
		gameController.itemController = add<ItemController>(obj("ItemController", t), i => i.floorProbs = new List<float> { 0.6f, 0.3f, 0.3f });
		gameController.playerController = add<PlayerController>(obj("PlayerController", t));
		gameController.customPathController = paths(t);
		// Relies on tileProbabilityList already existing when the component is added, because add
		// runs this setup straight after AddComponent.
		gameController.tileProbabilityController = add<TileProbabilityController>(obj("TileProbabilityController", t), p =>
		{
			float[] floors = { 0.95f, 0.9f, 0.85f, 0.8f };
			for (int i = 0; i < 4; i++)
			{
				TileProbabilityData d = ScriptableObject.CreateInstance<TileProbabilityData>();
				// i runs 0 to 3, so this uses the enum's values 0 to 3 in order.
				d.difficulty = (Tile.Difficulty)i;
				d.floorProb = floors[i];
				d.rampProb = 0;
				// Each entry sums to one with rampProb 0; for i = 2 the floor chance is 0.85 and
				// the hole chance 0.15, give or take float rounding.
				d.holeProb = 1 - floors[i];
				p.tileProbabilityList.Add(d);
			}
		});
		gameController.comboController = add<ComboController>(obj("ComboController", t));
		gameController.lavaController = add<LavaController>(obj("LavaController", t), l => l.lava = lava);
		gameController.environmentController = add<EnvironmentController>(obj("EnvironmentController", t));
		gameController.totemController = add<TotemController>(obj("TotemController", t));
		gameController.stageController = add<StageController>(obj("StageController", t), s =>
		{
			s.bkgTransition = background;
			// Four colours and four wall materials, matching the four TileProbabilityData entries
			// made above.
			s.stageBackgroundColors = new[] { new Color(0.1f, 0.1f, 0.3f), new Color(0.3f, 0.1f, 0.1f), new Color(0.1f, 0.3f, 0.1f), new Color(0.3f, 0.3f, 0.1f) };
			s.stageWallMaterials = new[] { material("Wall1"), material("Wall2"), material("Wall3"), material("Wall4") };
		});
		gameController.feedbackController = add<FeedbackController>(obj("FeedbackController", t), f =>
		{
			// CoinsExplosion sits at the scene root, not under FeedbackController; its single coin
			// mesh carries a 0.5 s clip.
			f.coinsExplosion = add<CoinsExplosion>(obj("CoinsExplosion"));
			GameObject coin = mesh("ExplosionCoin", f.coinsExplosion.transform);
			clip(coin, "CoinExplosion", 0.5f);
			f.coinsExplosion.coin = new[] { coin };
		});
		gameController.guiControllers = gui(t, localization);

		GameObject tuto = obj("TutoController", t);
		gameController.tutoController = add<TutoController>(tuto);
		// The phases are added in the order SLIDE, TILT, TOUCH, and tutoPhases must exist once the
		// component is added.
		foreach (TutorialGUIController.Type type in new[] { TutorialGUIController.Type.SLIDE, TutorialGUIController.Type.TILT, TutorialGUIController.Type.TOUCH })
			gameController.tutoController.tutoPhases.Add(add<TutoPhase>(obj("TutoPhase" + type, tuto.transform), p => p.type = type));

		gameController.audioFXController = sounds(t);

		GameObject application = obj("ApplicationController");
		// The TimelineController is a child of the ApplicationController object.
		add<ApplicationController>(application).timelineController = add<TimelineController>(obj("TimelineController", application.transform));
	}

	static CharController character()
	{
		GameObject runnerObject = obj("Char");
		// The layer is set on the root object only, not on its child meshes.
		runnerObject.layer = 2;
		// Centre y 2 with height 4 spans y 0 to 4; the box is solid and tagged Char, and the
		// Rigidbody below does not use gravity.
		box(runnerObject, new Vector3(0, 2, 0), new Vector3(1.5f, 4, 1.5f), false, "Char");
		add<Rigidbody>(runnerObject, r => r.useGravity = false);
		GameObject[] meshes = new GameObject[4];
		string[] names = { "mark", "cloe", "kiet", "fenzy" };
		for (int i = 0; i < 4; i++)
		{
			meshes[i] = mesh(names[i], runnerObject.transform);
			// Build.clip reuses an existing Animation component, so all seven clips land on one
			// Animation per mesh.
			clip(meshes[i], "run", 0.8f, true);
			clip(meshes[i], "jump_rise", 0.3f);
			clip(meshes[i], "jump_air", 0.5f, true);
			clip(meshes[i], "jump_fall", 0.26f);
			clip(meshes[i], "kick", 0.5f);
			clip(meshes[i], "crash", 0.5f);
			clip(meshes[i], "intro", 1.5f);
			// Only mark, index 0, starts active, matching currentMesh below.
			meshes[i].active = i == 0;
		}
		// Sits 25 units behind the runner as a 12 by 10 by 1 trigger, left with its default tag
		// since box gets no tag.
		GameObject blockSensor = obj("BlockSensor", runnerObject.transform, new Vector3(0, 0, -25));
		box(blockSensor, Vector3.zero, new Vector3(12, 10, 1), true);
		add<BlockSensor>(blockSensor);
		return add<CharController>(runnerObject, c =>
		{
			c.markMesh = meshes[0];
			c.cloeMesh = meshes[1];
			c.kietMesh = meshes[2];
			c.fenzyMesh = meshes[3];
			c.currentMesh = meshes[0];
			c.markMaterial = meshes[0].renderer.material;
			c.cloeMaterial = meshes[1].renderer.material;
			c.kietMaterial = meshes[2].renderer.material;
			c.fenzyMaterial = meshes[3].renderer.material;
			c.initSpeed = 2;
			c.kickDelay = 0.5f;
		});
	}

	static AudioFXController sounds(Transform parent)
	{
		GameObject audio = obj("AudioFXController", parent);
		// Fifteen named children, each with its own AudioSource and AudioFX; the timelines play
		// "Crash1" and "NewRecord" by these names.
		string[] names = { "Coin", "Jump", "jump", "Fall1", "Fall2", "Fall3", "BallKick1", "BallKick2", "BallKick3", "Crash1", "Crash2", "Crash3", "PowerUpHit1", "PowerUpHit2", "NewRecord" };
		foreach (string name in names)
		{
			GameObject sound = obj(name, audio.transform);
			add<AudioSource>(sound);
			add<AudioFX>(sound);
		}
		// The controller is added last, after all of its sound children exist.
		return add<AudioFXController>(audio);
	}

	static GameObject panel(string name, Transform parent, out UIPanel panel)
	{
		GameObject go = obj(name, parent);
		panel = add<UIPanel>(go);
		return go;
	}

	static T screen<T>(string name, Transform parent, out Transform panelTransform) where T : GUIController
	{
		GameObject go = obj(name, parent);
		T controller = add<T>(go);
		UIPanel p;
		// The panel name swaps GUI for Panel, so "IngameGUI" gets a child "IngamePanel", the name
		// the fade timelines use.
		panelTransform = panel(name.Replace("GUI", "Panel"), go.transform, out p).transform;
		controller.panel = p;
		return controller;
	}

	/// <summary>
	/// A tutorial hint: shown and hidden by TutorialGUIController, never faded, so that a fade-out
	/// left running at a session end cannot hide it when the next tutorial shows it.
	/// </summary>
	static GameObject hint(string name, Transform parent, string text)
	{
		// Unlike Build.label, no FadeObject is added here.
		UILabel l = add<UILabel>(obj(name, parent));
		l.text = text;
		return l.gameObject;
	}

	static GUIControllers gui(Transform parent, Localization localization)
	{
		GameObject guiObject = obj("GUIControllers", parent);
		GUIControllers gui = add<GUIControllers>(guiObject);
		Transform root = guiObject.transform;
		Transform p;
		// Bare named textures that the toggle actions swap between.
		Texture soundOn = new Texture { name = "SoundOn" }, soundOff = new Texture { name = "SoundOff" };
		Texture tutoOn = new Texture { name = "TutoOn" }, tutoOff = new Texture { name = "TutoOff" };

		gui.introGUIController = screen<IntroGUIController>("IntroGUI", root, out p);
		label("Title", p, "RUNNER");

		gui.mainMenuGUIController = screen<MainMenuGUIController>("MainMenuGUI", root, out p);
		label("PlayButton", p, "PLAY");
		label("OptionsButton", p, "OPTIONS");
		label("CharactersButton", p, "CHARACTERS");
		// The ray sits under the GUIControllers root rather than inside a panel, with separate
		// RayUp and RayDown clips.
		gui.mainMenuGUIController.ray = mesh("Ray", root);
		clip(gui.mainMenuGUIController.ray, "RayUp", 0.5f);
		clip(gui.mainMenuGUIController.ray, "RayDown", 0.5f);

		IngameGUIController ingame = gui.ingameGUIController = screen<IngameGUIController>("IngameGUI", root, out p);
		ingame.coinsGUI = label("IngameCoins", p, "0").gameObject;
		ingame.metersGUI = label("IngameMeters", p, "0").gameObject;
		ingame.coin = obj("IngameCoinIcon", p);
		ingame.coinCounter = obj("IngameCoinCounter", p);
		label("PauseButton", p, "II");

		PauseGUIController pause = gui.pauseGUIController = screen<PauseGUIController>("PauseGUI", root, out p);
		pause.coinsGUI = label("PauseCoins", p).gameObject;
		pause.metersGUI = label("PauseMeters", p).gameObject;
		// The toggle lives on the pause controller's own object, and its target starts on soundOn,
		// the first of its two textures.
		pause.audioToggle = add<ActionToggleAudioTexture>(pause.gameObject, a =>
		{
			a.target = texture("PauseSound", p, soundOn);
			a.tex1 = soundOn;
			a.tex2 = soundOff;
		});

		OptionsGUIController options = gui.optionsGUIController = screen<OptionsGUIController>("OptionsGUI", root, out p);
		options.sound = texture("OptionsSound", p, soundOn);
		options.tuto = texture("OptionsTuto", p, tutoOn);
		options.soundOff = soundOff;
		options.tutoOFF = tutoOff;
		options.resetDataLabel = label("ResetData", p, "RESET DATA");
		options.actionToggleAudioTexture = add<ActionToggleAudioTexture>(options.gameObject, a => { a.target = options.sound; a.tex1 = soundOn; a.tex2 = soundOff; });
		// The pairs are ordered differently: audio lists the on texture first, while tuto lists
		// tutoOff first even though its target starts on tutoOn.
		options.actionToggleTutoTexture = add<ActionToggleTutoTexture>(options.gameObject, a => { a.target = options.tuto; a.tex1 = tutoOff; a.tex2 = tutoOn; });

		TutorialGUIController tutorial = gui.tutorialGUIController = screen<TutorialGUIController>("TutorialGUI", root, out p);
		tutorial.slide = hint("SlideHint", p, "SWIPE UP TO JUMP");
		tutorial.tilt = hint("TiltHint", p, "TILT TO STEER");
		tutorial.touch = hint("TouchHint", p, "TAP TO KICK");
		// All three hints start inactive, so none shows until the tutorial turns one on.
		tutorial.slide.active = tutorial.tilt.active = tutorial.touch.active = false;

		SessionEndGUIController end = gui.sessionEndGUIController = screen<SessionEndGUIController>("SessionEndGUI", root, out p);
		end.localization = localization;
		// When RANKING_URL is unset, ?? keeps whatever url the component already holds.
		end.url = System.Environment.GetEnvironmentVariable("RANKING_URL") ?? end.url;
		end.scoreLabel = label("Score", p);
		// Each spinner sits on the same object as the label it drives.
		end.scoreLabelSpinner = add<NumberSpinner>(end.scoreLabel.gameObject, s => s.useNumberPuntuation = true);
		end.highestScoreLabel = label("BestScore", p);
		end.coinsLabel = label("Coins", p);
		end.metersLabel = label("Meters", p);
		end.runesLabel = label("Runes", p);
		end.totalCoinsLabel = label("TotalCoins", p);
		end.totalCoinsSpinner = add<NumberSpinner>(end.totalCoinsLabel.gameObject, s => s.useNumberPuntuation = true);
		end.nameInputField = add<UIInput>(obj("NameInput", p));
		end.webNameInputField = add<UIInput>(obj("WebNameInput", p));
		end.webParentPhoneInputField = add<UIInput>(obj("WebPhoneInput", p));
		end.webParentMailInputField = add<UIInput>(obj("WebMailInput", p));
		// These extras are children of the controller object, not of SessionEndPanel.
		Transform e = end.transform;
		end.highScoreRay = mesh("HighScoreRay", e);
		clip(end.highScoreRay, "HighScoreRay", 1);
		end.highScoreCongrats = label("HighScoreCongrats", e, "NEW RECORD!").gameObject;
		clip(end.highScoreCongrats, "HighScoreCongrats", 1);
		UILabel buy = label("BuyCharacterButton", e, "BUY CHARACTER");
		end.buyCharacterButton = buy.gameObject;
		end.buyCharacterLabelBlinker = add<LabelBlinker>(buy.gameObject);
		end.buyCharacterAnchor = add<UIAnchor>(buy.gameObject);
		end.sendScoreParentMobiles = obj("SendScoreParentMobiles", e);
		clip(end.sendScoreParentMobiles, "SendScoreAnimation", 1);
		end.sendScoreMobiles = label("SendScoreMobiles", end.sendScoreParentMobiles.transform, "SEND YOUR SCORE").gameObject;
		end.sendScoreParentWebPlayer = obj("SendScoreParentWebPlayer", e);
		end.sendScoreWebPlayer = label("SendScoreWebPlayer", end.sendScoreParentWebPlayer.transform, "SEND YOUR SCORE").gameObject;
		end.sendScoreErrorInputWeb_Panel = obj("SendScoreErrorPanel", e);
		end.sendEmailErrorInputWeb = label("EmailError", end.sendScoreErrorInputWeb_Panel.transform, "INVALID E-MAIL").gameObject;
		end.sendInfoErrorInputWeb = label("InfoError", end.sendScoreErrorInputWeb_Panel.transform, "FILL IN NAME AND PHONE").gameObject;
		// Hides each listed object with all its children, so the session end screen opens with
		// none of them showing.
		foreach (GameObject hidden in new[] { end.highScoreRay, end.highScoreCongrats, end.buyCharacterButton, end.sendScoreMobiles, end.sendScoreWebPlayer, end.sendScoreErrorInputWeb_Panel })
			hidden.SetActiveRecursively(false);

		gui.stageGUIController = screen<StageGUIController>("StageGUI", root, out p);
		gui.stageGUIController.stageLabel = label("StageLabel", p);

		CharSelectorGUIController selector = gui.charSelectorGUIController = screen<CharSelectorGUIController>("CharSelectorGUI", root, out p);
		selector.earnedCoinsNumber = label("EarnedCoins", p);
		selector.earnedCoinsNumberSpinner = add<NumberSpinner>(selector.earnedCoinsNumber.gameObject, s => s.useNumberPuntuation = true);
		selector.notEnoughMoney = label("NotEnoughMoney", p, "NOT ENOUGH MONEY").gameObject;
		selector.senExplosion = obj("SenExplosion", p);
		add<ParticleSystem>(selector.senExplosion);
		// Writes into chars and charAnimations by index 0 to 3, so both arrays must already hold
		// four slots when the component is added.
		selector.characterSelector = add<CharacterSelector>(obj("CharacterSelector", p), c =>
		{
			string[] names = { "Mark", "Cloe", "Kiet", "Fenzy" };
			for (int i = 0; i < 4; i++)
			{
				// Slots are 400 units apart on x: 0, 400, 800 and 1200.
				c.chars[i] = obj(names[i] + "Slot", c.transform, new Vector3(i * 400, 0, 0));
				c.charAnimations[i] = mesh(names[i] + "Pose", c.chars[i].transform);
				clip(c.charAnimations[i], "select_idle_stand", 2, true);
				clip(c.charAnimations[i], "select_idle_transition", 1);
				clip(c.charAnimations[i], "select_idle_actionpose", 2, true);
				add<CharSlectorAnimation>(c.charAnimations[i]);
			}
			// Only slots 1 to 3 get unlock panels; Mark in slot 0 has none, and unlockLabels
			// follows the order Cloe, Kiet, Fenzy.
			c.cloeUnlockPanel = obj("CloeUnlock", c.chars[1].transform);
			c.kietUnlockPanel = obj("KietUnlock", c.chars[2].transform);
			c.fenzyUnlockPanel = obj("FenzyUnlock", c.chars[3].transform);
			c.unlockLabels = new[] { label("CloePrice", c.cloeUnlockPanel.transform), label("KietPrice", c.kietUnlockPanel.transform), label("FenzyPrice", c.fenzyUnlockPanel.transform) };
		});
		// p still holds CharSelectorPanel here, the last screen's panel, so every object made in
		// it starts hidden.
		foreach (Transform child in p) child.gameObject.SetActiveRecursively(false);

		gui.planetsBackground = mesh("PlanetsBackground", root);
		return gui;
	}

	static PathData path(string name, int rows, System.Func<int, int, Tile.Type> floor)
	{
		PathData d = ScriptableObject.CreateInstance<PathData>();
		d.name = name;
		d.tiles = new List<CustomPathTile>();
		d.items = new List<CustomPathItem>();
		d.triggers = new List<CustomPathTriggers>();
		// Integer division, so any rows beyond a whole number of blocks are dropped from the
		// count.
		d.blocksNum = rows / Level.BLOCK_SIZE;
		for (int z = 0; z < rows; z++)
			for (int y = 0; y < Level.BLOCK_SIZE; y++)
				for (int x = 0; x < Level.BLOCK_SIZE; x++)
					d.tiles.Add(new CustomPathTile(x, y, z, y == 0 ? floor(x, z) : Tile.Type.HOLE));
		Resources.register("Data/Assets/PathData/" + name, d);
		return d;
	}

	static PathData coins(PathData d, params int[] xz)
	{
		// xz is read as x, z pairs and needs an even count, since an odd one reads past the end
		// and throws; coins(d, 1, 1, 1, 2) adds small coins at (1, 0, 1) and (1, 0, 2).
		for (int i = 0; i < xz.Length; i += 2) d.items.Add(new CustomPathItem(xz[i], 0, xz[i + 1], ItemController.Type.COIN, Coin.CoinSize.SMALL));
		return d;
	}

	static PathData item(PathData d, ItemController.Type type, int x, int z)
	{
		// Always at ground level and with SMALL size, whatever type is placed.
		d.items.Add(new CustomPathItem(x, 0, z, type, Coin.CoinSize.SMALL));
		return d;
	}

	static CustomPathController paths(Transform parent)
	{
		Tile.Type F = Tile.Type.FLOOR, H = Tile.Type.HOLE;
		CustomPathController c = add<CustomPathController>(obj("CustomPathController", parent));
		// Start is three flat rows with coins in the centre lane at z 1 and 2.
		c.startData = coins(path("Start", 3, (x, z) => F), 1, 1, 1, 2);
		c.pathDatas = new List<PathData>
		{
			coins(path("Gap", 3, (x, z) => z == 1 ? H : F), 1, 1),
			item(coins(path("MagnetChest", 3, (x, z) => F), 0, 0, 2, 2), ItemController.Type.POWER_UP_MAGNET, 1, 1),
			item(coins(path("SpeedChest", 3, (x, z) => x == 2 && z == 1 ? H : F), 1, 0), ItemController.Type.POWER_UP_SPEED, 1, 2),
			item(coins(path("FillerChest", 3, (x, z) => F), 1, 0), ItemController.Type.POWER_UP_FILLER, 1, 2),
			coins(path("SideHoles", 3, (x, z) => x != 1 && z == 1 ? H : F), 1, 0, 1, 1, 1, 2),
		};
		c.endSectionDatas = new List<PathData> { path("EndSection", 3, (x, z) => F) };
		c.tutorialPathData = coins(path("Tutorial", 9, (x, z) => F), 1, 2, 1, 5);
		// Three TUTORIAL triggers in the centre lane at z 1, 4 and 7, the same count as the
		// TutoPhases added in scene.
		foreach (int z in new[] { 1, 4, 7 }) c.tutorialPathData.triggers.Add(new CustomPathTriggers(1, 0, z, LevelTrigger.triggerType.TUTORIAL));
		c.stageTransitionPathData = path("StageTransition", 9, (x, z) => F);
		return c;
	}

	static GameObject piece(string pool, string name, Vector3 boxCenter, Vector3 boxSize)
	{
		GameObject go = obj(name);
		TileMesh tileMesh = add<TileMesh>(go);
		tileMesh.mesh = mesh("Mesh", go.transform);
		// The solid collider sits on a Floor child, apart from the TileMesh's Mesh child.
		box(obj("Floor", go.transform), boxCenter, boxSize, false);
		return prefab(pool + "/" + name, go);
	}

	static void prefabs()
	{
		// A centre at y -0.5 with height 1 puts the box's top face at y 0.
		Vector3 floorCenter = new Vector3(0, -0.5f, 0), floorSize = new Vector3(Level.tileWidth, 1, Level.tileLenght);
		// The "00" format pads the index to two digits, naming Tile00 through Tile15.
		for (int i = 0; i < 16; i++) piece("Tiles", "Tile" + i.ToString("00"), floorCenter, floorSize);
		// Four suffixes with two ramp kinds each give eight ramp prefabs.
		foreach (string n in new[] { "00", "02", "08", "10" })
		{
			piece("Tiles", "Ramp1Tile" + n, floorCenter, floorSize);
			piece("Tiles", "Ramp2Tile" + n, floorCenter, floorSize);
		}
		piece("Tiles", "TileHole", floorCenter, floorSize);
		foreach (string n in new[] { "BorderFloor", "BorderRamp1", "BorderRamp2" })
			piece("Tiles", n, new Vector3(-Level.tileWidth / 2, 0.5f, 0), new Vector3(0.4f, 1, Level.tileLenght));

		// prefab returns the registered object itself, so the Tile added afterwards is still on
		// the registered prefab.
		prefab("PrimeTiles/Tile", obj("Tile")).AddComponent<Tile>();
		GameObject sensor = obj("Sensor");
		add<Sensor>(sensor);
		box(sensor, Vector3.zero, new Vector3(12, 30, 1), true, "Sensor");
		prefab("PrimeTiles/Sensor", sensor);

		coin();
		foreach (PowerUp.Type type in new[] { PowerUp.Type.FILLER, PowerUp.Type.MAGNET, PowerUp.Type.SPEED })
		{
			// Maps each power-up type to the name used for the object and its GamePlay/ path.
			string name = type == PowerUp.Type.FILLER ? "Filler" : type == PowerUp.Type.MAGNET ? "Magnet" : "Speed";
			GameObject chest = obj(name);
			box(chest, new Vector3(0, 1.5f, 0), new Vector3(3, 3, 2), true, "Item");
			mesh("Mesh", chest.transform);
			add<Chest>(chest).type = type;
			prefab("GamePlay/" + name, chest);
		}
		GameObject trigger = obj("TutoLevelTrigger");
		box(trigger, new Vector3(0, 2, 0), new Vector3(12, 10, 1), true, "ActionTrigger");
		add<ActionSensorTrigger>(trigger);
		prefab("GamePlay/TutoLevelTrigger", trigger);

		GameObject speed = obj("Speed");
		add<Speed>(speed);
		prefab("PowerUps/Speed", speed);
		GameObject speedParticles = obj("SpeedParticles");
		add<ParticleSystem>(speedParticles);
		add<FollowAxis>(speedParticles).axis = FollowAxis.Axis.Z;
		prefab("PowerUps/SpeedParticles", speedParticles);
		prefab("PowerUps/SpeedTrail", mesh("SpeedTrail", null));
		GameObject filler = obj("Filler");
		add<Filler>(filler).interval = 0.015f;
		prefab("PowerUps/Filler", filler);
		GameObject coinParticles = obj("CoinParticles");
		add<ParticleSystem>(coinParticles);
		prefab("PowerUps/CoinParticles", coinParticles);
		GameObject magnet = obj("Magnet");
		// A centre z of 5 with depth 30 spans z -10 to 20, reaching farther ahead than behind.
		box(magnet, new Vector3(0, 2, 5), new Vector3(14, 10, 30), true, "Magnet");
		GameObject magnetParticles = obj("Particles", magnet.transform);
		// The particle system sits on a child object, created before the Magnet's setup stores it.
		add<Magnet>(magnet, m => { m.particleSystem = add<ParticleSystem>(magnetParticles); m.duration = 5; });
		prefab("PowerUps/Magnet", magnet);

		foreach (string name in new[] { "FallFX", "PowerUpCrash" })
		{
			GameObject fx = obj(name);
			add<ParticleSystem>(fx);
			add<FXKiller>(fx);
			prefab("FX/" + name, fx);
		}
		GameObject explosion = obj("PowerUpExplosion");
		GameObject glow = obj("Glow", explosion.transform);
		// The glow particles sit on a child, while FXKiller goes on the root beside
		// FXPowerUpExplosion.
		add<FXPowerUpExplosion>(explosion).glow = add<ParticleSystem>(glow);
		add<FXKiller>(explosion);
		prefab("FX/PowerUpExplosion", explosion);

		GameObject totem = obj("Totem");
		// Centre y 5 with height 20 spans y -5 to 15.
		box(totem, new Vector3(0, 5, 0), new Vector3(12, 20, 2), true, "Totem");
		mesh("Mesh", totem.transform);
		add<TotemTrigger>(totem);
		prefab("Common/Totem", totem);

		foreach (string name in new[] { "EnvironmentWalls/EnvWall_Rocks", "EnvironmentWalls/EnvWall_Columns", "EnvironemntWallsUp/EnvWall_Generic_UP" })
		{
			// The object takes the text after the first slash, so "EnvironmentWalls/EnvWall_Rocks"
			// is named EnvWall_Rocks and registered under its full path.
			GameObject wall = obj(name.Substring(name.IndexOf('/') + 1));
			add<EnvWall>(wall).mesh = mesh("Mesh", wall.transform);
			prefab(name, wall);
		}
	}

	static GameObject sendMessage(GameObject t, float time, string target, string method)
	{
		// goName names the target object; OptionsTimeline aims it at "OptionsGUI", the screen
		// object rather than its panel.
		at<ActionSendMessage>(t, time, a => { a.goName = target; a.methodName = method; });
		return t;
	}

	static void timelines()
	{
		// Each timeline is registered as Prefabs/Timelines/<name>, and every fade lasts 0.3 s as
		// set in Build.fade.
		GameObject t = timeline("IntroTimeline");
		fade(t, 0, true, "IntroPanel");
		// The intro panel fades out at 1.5 s, the same length as the camera's Intro clip, with
		// ActiononEnterMainMenu at that same time.
		fade(t, 1.5f, false, "IntroPanel");
		at<ActiononEnterMainMenu>(t, 1.5f);

		fade(timeline("MainMenuTimeline"), 0, true, "MainMenuPanel");

		t = timeline("GameplayStartTimeline");
		// Fades out both MainMenuPanel and CharSelectorPanel, so a start from either screen hides
		// whichever is showing.
		fade(t, 0, false, "MainMenuPanel", "CharSelectorPanel");
		fade(t, 0, true, "IngamePanel");
		at<ActionPerformIintro>(t, 0);

		t = timeline("PlayAgainTimeline");
		fade(t, 0, false, "SessionEndPanel");
		fade(t, 0, true, "IngamePanel");
		at<ActionPerformIintro>(t, 0);

		t = timeline("RestartTimeline");
		fade(t, 0, false, "PausePanel");
		fade(t, 0, true, "IngamePanel");
		at<ActionPerformIintro>(t, 0);

		t = timeline("PauseTimeline");
		fade(t, 0, false, "IngamePanel");
		fade(t, 0, true, "PausePanel");

		t = timeline("ResumeTimeline");
		fade(t, 0, false, "PausePanel");
		fade(t, 0, true, "IngamePanel");

		t = timeline("PauseToMainMenuTimeline");
		fade(t, 0, false, "PausePanel", "IngamePanel");
		fade(t, 0, true, "MainMenuPanel");

		t = timeline("OptionsTimeline");
		fade(t, 0, false, "MainMenuPanel");
		fade(t, 0, true, "OptionsPanel");
		sendMessage(t, 0, "OptionsGUI", "onEnterOptions");

		t = timeline("OptionsToMainMenuTimeline");
		fade(t, 0, false, "OptionsPanel");
		fade(t, 0, true, "MainMenuPanel");

		// No fades here, only ActionSessionEnd after one second.
		at<ActionSessionEnd>(timeline("PreDeathTimeline"), 1);

		// DeathTimeline and LiteEndTimeline get identical events, also fading out the
		// TutorialPanel.
		foreach (string name in new[] { "DeathTimeline", "LiteEndTimeline" })
		{
			t = timeline(name);
			fade(t, 0, false, "IngamePanel", "TutorialPanel");
			fade(t, 0, true, "SessionEndPanel");
		}

		// Only fades SessionEndPanel in, with nothing faded out.
		fade(timeline("LiteToSessionEnd"), 0, true, "SessionEndPanel");

		t = timeline("SessionEndToMainMenuTimeline");
		fade(t, 0, false, "SessionEndPanel");
		fade(t, 0, true, "MainMenuPanel");

		t = timeline("SessionEndToCharSelector");
		fade(t, 0, false, "SessionEndPanel");
		fade(t, 0, true, "CharSelectorPanel");

		t = timeline("StageTransitionTimeline");
		// The stage number is set at 0 together with the panel fade-in; the panel fades out again
		// at 2 s.
		at<ActionSetStageNumber>(t, 0);
		fade(t, 0, true, "StagePanel");
		fade(t, 2, false, "StagePanel");

		// Both audio names match children created in sounds, "Crash1" and "NewRecord".
		at<ActionPlayAudio>(timeline("TimelineOnDieDoor"), 0, a => a.audioName = "Crash1");
		at<ActionPlayAudio>(timeline("OnBuyCharacterTimeline"), 0, a => a.audioName = "NewRecord");
	}
}
