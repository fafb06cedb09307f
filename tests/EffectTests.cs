/*
 * Builds small scenes of visual-effect components on a fresh engine and steps them frame by frame,
 * checking triggered effects, sprite-sheet cells, fades, followers and tweens by their positions,
 * colours, texts and states. Two further tests call the accelerometer filters and the easing
 * equations directly, with no scene. Each scene test starts with Game.fresh, so the log and
 * Host.errors belong to that test alone, and it ends by requiring that no error was reported while
 * the frames ran.
 */
using UnityEngine;
using Xunit;
using static Build;

public class EffectTests
{
	/// <summary>
	/// Creates a new object of the given name, adds a component of type T, applies setup to it, and
	/// returns the component.
	/// </summary>
	static T make<T>(string name, System.Action<T> setup = null) where T : Component
	{
		return add(obj(name), setup);
	}

	static Vector3 v(float x, float y, float z)
	{
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// Tolerance of 0.001 for values reached by per-frame interpolation, where exact equality would
	/// fail on rounding.
	/// </summary>
	static bool near(float a, float b)
	{
		return Mathf.Abs(a - b) < 1e-3f;
	}

	/// <summary>
	/// Reads the main texture offset, which tells which cell of a sprite sheet a renderer shows; on
	/// a 2 by 2 sheet an offset of (0.5, 0.5) is one cell along each axis from the origin.
	/// </summary>
	static Vector2 cell(Component c)
	{
		return c.renderer.material.GetTextureOffset("_MainTex");
	}

	[Fact]
	public void triggersStartEffectsAndSprites()
	{
		Game.fresh();
		make<Camera>("Cam").tag = "MainCamera";
		var fx = make<VisualFXControllerPlanets>("FX");
		// The jump element has to be a child of the controller, because its name is what the
		// gate's action asks the controller to play. The ball starts five units above the gate so
		// that it falls into it.
		GameObject jump = obj("VisualFXElement_Jump", fx.transform), gate = obj("Gate", null, v(3, 0, 0)), button = obj("Button", null, v(0, 0, 10)), ball = obj("Ball", null, v(3, 5, 0));
		add<VisualFXElement>(jump).fx_prefab = prefab("FX/Spark", obj("Spark"));
		var sprite = add<AnimatedSprite>(mesh("Sprite", null));
		var once = add<AnimatedSpriteOffset>(mesh("Once", null), a => a.colCount = a.rowCount = 2);
		var loop = add<LoopAnim>(mesh("Loop", null));
		add<ActionTesterPlayVisualFX>(obj("Play", gate.transform), a => { a.visualFXController = fx; a.visualFXName = jump.name; });
		add<ActionStartAnimatedSprite>(obj("Start", button.transform)).animatedSprite = sprite;
		GameObject lamp = mesh("Lamp", null);
		add<ActionToggleMaterial>(obj("Toggle", button.transform), a => { a.target = lamp; a.mat1 = material("M1"); });
		// Every object gets a unit box, and the last argument is true only for the gate, which the
		// ColliderTrigger listens on.
		foreach (var o in new[] { gate, button, ball }) box(o, Vector3.zero, Vector3.one, o == gate);
		add<ColliderTrigger>(gate);
		add<TouchableSimple>(button);
		add<Rigidbody>(ball);
		var smoke = make<ParticleSystem>("Smoke");
		add<FXKiller>(smoke.gameObject);
		smoke.Play();
		make<HideElement>("Hint").hideInterval = 1;
		make<TempSceneController>("Temp");
		Host.frames(58);
		// After 58 frames the ball has reached the gate and the spark sits at the gate's (3, 0, 0)
		// under the jump element. Hint, with hideInterval 1, still exists, and nothing has logged
		// Eureka yet.
		Assert.True(jump.transform.GetChild(0).position == v(3, 0, 0) && GameObject.Find("Hint") && !Game.log.Contains("Eureka"));
		fx.playJump(Vector3.one, Quaternion.identity);
		once.OnFXStart();
		// A touch at (900, 700) misses the button, so the sprite must stay waiting. The touch at
		// (512, 384) is the one expected to hit the button ten units in front of the camera.
		Input.touch(TouchPhase.Began, 900, 700);
		Host.frames(5);
		Assert.Equal(AnimatedSprite.FXElementState.WAITING_FX_START, sprite.state);
		Input.touch(TouchPhase.Began, 512, 384);
		Host.frames(16);
		// After 16 frames each sprite shows a different cell. The once-only 2 by 2 sprite has
		// moved one column and one row, and the looping one has moved a quarter across.
		Assert.True(cell(sprite) == new Vector2(0.5f, 0.75f) && cell(once) == new Vector2(0.5f, 0.5f) && cell(loop) == new Vector2(0.25f, 0));
		Assert.Equal("M1", lamp.renderer.material.name);
		Host.frames(10);
		// There are two sparks now because playJump added a second one beside the gate's.
		Assert.True(sprite.state == AnimatedSprite.FXElementState.DONE && !once.gameObject.activeSelf && jump.transform.childCount == 2 && GameObject.Find("Smoke"));
		smoke.Stop();
		// Once the particles stop, FXKiller removes the smoke object, both sparks are gone, the
		// hint has hidden itself, and Eureka has been logged exactly once.
		Host.frames(120);
		Assert.True(jump.transform.childCount == 0 && !GameObject.Find("Smoke") && !GameObject.Find("Hint") && Game.log.FindAll(l => l == "Eureka").Count == 1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void fadesBlinkerAndSpinnerRunOverFrames()
	{
		Game.fresh();
		var glow = add<FadeObject>(mesh("Glow", null));
		glow.renderer.material.shader = Shader.Find("Particles/Additive");
		var flash = add<FadeFlash>(mesh("Flash", null), f => f.colorFactor = 0.5f);
		int showed = 0;
		flash.onFadeShowed += () => showed++;
		var gui = add<FadeFlash>(obj("GuiFlash"), f => f.gameObject.AddComponent<GUITexture>());
		var music = make<FadeAudio>("Music");
		var source = add<AudioSource>(music.gameObject);
		var slide = make<FadeController>("Slide", f => { f.easeFactor = 1; f.restPosition = obj("Rest"); f.showPosition = obj("Show", null, v(10, 0, 0)); f.exitPosition = obj("Exit", null, v(10, 10, 0)); });
		var blinker = add<LabelBlinker>(label("Blink", null).gameObject);
		var spinner = add<NumberSpinner>(label("Count", null).gameObject);
		// One frame runs before any effect starts, so the frame counts below are counted from the
		// start calls.
		Host.frames(1);
		glow.start(false, 0.5f, 0.8f);
		flash.onStartFade();
		gui.onStartFade();
		music.start(true, 0.5f, 1);
		slide.onStart();
		blinker.onPlay();
		// The spinner counts from 100 by 50, so it should read 125 halfway through and 150 at the
		// end.
		spinner.onPlayNumberSpinner(100, 50);
		Host.frames(9);
		// After 9 frames the flash is halfway to its colorFactor of 0.5 (alpha 0.25). The slide,
		// with easeFactor 1, is halfway from Rest at the origin to Show at x 10.
		Assert.True(near(flash.renderer.material.color.a, 0.25f) && near(blinker.label.alpha, 0.4f) && slide.transform.position == v(5, 0, 0));
		Host.frames(6);
		// The additive particle shader keeps its alpha in _TintColor rather than in the main
		// colour, which is why the glow is read there.
		Assert.True(near(glow.renderer.material.GetColor("_TintColor").a, 0.4f) && near(source.volume, 0.5f) && spinner.label.text == "125");
		Host.frames(4);
		// At frame 19 the flash has reached its full 0.5 and fired onFadeShowed once, and the
		// blinker has turned to fading up.
		Assert.True(flash.renderer.material.color.a == 0.5f && gui.guiTexture.color.a == 1 && showed == 1 && blinker.state == LabelBlinker.State.FADING_UP && near(blinker.label.alpha, 0.6f));
		Host.frames(36);
		// By frame 55 both flashes have faded out and the flash renderer is switched off. The
		// slide is back at Rest and the spinner has stopped on 150.
		Assert.True(!flash.renderer.enabled && flash.renderer.material.color.a == 0 && gui.guiTexture.color.a == 0 && slide.transform.position == Vector3.zero && spinner.label.text == "150");
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void followersTweensAndSpinnersMove()
	{
		Game.fresh();
		var cam = add<Camera>(obj("Cam", null, v(1, 2, 3)));
		cam.tag = "MainCamera";
		cam.transform.localEulerAngles = v(10, 30, 0);
		var board = make<CameraFacingBillboard>("Board");
		var follower = add<FollowAxis>(obj("Follower", null, v(0, 7, 0)), f => { f.target = obj("Target", null, v(5, 5, 5)); f.axis = FollowAxis.Axis.XZ; f.xOffset = 1; });
		var view = make<UIViewport>("View", u => { u.fullSize = 2; u.topLeft = obj("TL", cam.transform, v(-2, 1, 10)).transform; u.bottomRight = obj("BR", cam.transform, v(2, -1, 10)).transform; });
		var viewCam = add<Camera>(view.gameObject);
		var uber = make<UberController>("Uber", u => { u.cube1 = obj("C1"); u.cube2 = obj("C2", null, v(0, 0, 4)); u.cylinder = obj("Cyl"); });
		var coin = make<CoinFollow>("CoinFollow");
		var fall = make<RandomFall>("Fall");
		var shake = make<Shake>("Shake");
		var spin = make<CoinSpinner>("Spin", c => c.totalTime = 0.145f);
		var selector = make<SelectorTest>("Selector", s => s.objectsList = new[] { obj("A"), obj("B"), obj("C", null, v(8, 4, 9)) });
		var tween = make<TweenTest>("Tween");
		GameObject pose = obj("Pose");
		foreach (string name in new[] { "stand", "transition", "actionpose" }) clip(pose, "select_idle_" + name, name == "transition" ? 1 : 2, name != "transition");
		var poser = add<CharSlectorAnimation>(pose);
		// The frame rate is cleared first, so the later check of 60 can only be met by FPSSetter
		// setting it.
		Application.targetFrameRate = -1;
		make<FPSSetter>("FPS");
		Input.pressKey(KeyCode.Alpha2);
		Host.frames(1);
		shake.shake(0f);
		Input.pressKey(KeyCode.L);
		Host.frames(3);
		// Position sampled in the middle of the shake; it must differ from the origin here and be
		// back at the origin seven frames later.
		Vector3 shaken = shake.transform.position;
		Host.frames(6);
		Assert.True(spin.extraSpin && Application.targetFrameRate == 60);
		Host.frames(1);
		Assert.True(shaken != Vector3.zero && shake.transform.position == Vector3.zero && !spin.extraSpin);
		// The billboard looks along the camera's back direction. The follower copies the target's
		// x plus xOffset 1 and the target's z, and keeps its own y of 7, giving (6, 7, 5).
		Assert.True(board.transform.forward == -cam.transform.forward && follower.transform.position == v(6, 7, 5) && coin.transform.position == v(0, 11, 0));
		// The viewport rect is centred horizontally, and its orthographic size is fullSize 2 times
		// the rect height.
		Assert.True(near(viewCam.rect.x + viewCam.rect.width / 2, 0.5f) && viewCam.orthographicSize == 2 * viewCam.rect.height && near(fall.transform.position.y, -3.3f));
		// The cylinder sits midway between the cubes at z 0 and z 4 and is stretched to a y scale
		// of 2.
		Assert.True(uber.cylinder.transform.position == v(0, 0, 2) && uber.cylinder.transform.localScale == v(1, 2, 1));
		Host.frames(49);
		Assert.True((selector.transform.position - v(4, 2, 0)).magnitude < 1e-3f && near(tween.transform.position.x, 25));
		Host.frames(66);
		// After 126 frames the character animation is in its transition clip, and after 186 it is
		// posing with the actionpose clip playing.
		Assert.Equal(CharSlectorAnimation.State.TRANSITIONING, poser.state);
		Host.frames(60);
		Assert.True(poser.state == CharSlectorAnimation.State.POSING && pose.animation.IsPlaying("select_idle_actionpose"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void accelerometerFiltersSmoothOrKeepChange()
	{
		// Both filters get the same arguments except the last flag, and both are fed the same
		// constant x of 0.2 sixty times. Their first outputs must match. After sixty samples the
		// filter built with true holds about 0.2, while the one built with false has fallen to
		// about 0.
		AccelerometerFilter smooth = new AccelerometerHighpassFilter(60, 25, true), change = new AccelerometerLowpassFilter(60, 25, false);
		for (int i = 0; i < 60; i++)
		{
			smooth.addAcceleration(v(0.2f, 0, 0));
			change.addAcceleration(v(0.2f, 0, 0));
			if (i == 0) Assert.True(smooth.acceleration.x == change.acceleration.x);
		}
		Assert.True(near(smooth.acceleration.x, 0.2f) && near(change.acceleration.x, 0));
	}

	[Fact]
	public void easesEndOnTheirValuesAndPassTheirMiddles()
	{
		// Expected fraction of the change at half the duration for the first mode of each curve,
		// indexed by curve.
		float[] inMiddles = { 0.25f, 0.125f, 0.0625f, 0.03125f, 0.29289f, 0.03125f, 0.13397f, -0.015625f, -0.0877f, 0.234375f };
		foreach (Ease e in System.Enum.GetValues(typeof(Ease)))
		{
			// Enum values from 1 up are read as groups of four: curve is the group and mode is the
			// place within it. Mode 0 uses the table, mode 1 its mirror 1 minus the value, and
			// modes 2, 3 and Linear use 0.5. Example: value 6 gives curve 1 and mode 1, so middle
			// is 1 - 0.125 = 0.875 and the expected value is 2 + 8.75 = 10.75.
			int curve = ((int)e - 1) / 4, mode = ((int)e - 1) % 4;
			float middle = e == Ease.Linear || mode > 1 ? 0.5f : mode == 0 ? inMiddles[curve] : 1 - inMiddles[curve];
			// The arguments are read as time, start, change and duration. At time 1 of 2 the value
			// is 2 plus 10 times the middle, checked to 3 decimals. Time 0 gives the start, time 2
			// gives the end, and a zero duration gives the end at once.
			Assert.Equal(2 + 10 * middle, Equations.ChangeFloat(1, 2, 10, 2, e), 3);
			Assert.Equal(2, Equations.ChangeFloat(0, 2, 10, 2, e), 4);
			Assert.Equal(12, Equations.ChangeFloat(2, 2, 10, 2, e), 4);
			Assert.Equal(12, Equations.ChangeFloat(1, 2, 10, 0, e));
		}
	}
}
