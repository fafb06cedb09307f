/*
 * Xunit tests that build timeline prefabs from action components, play them, and check the effect
 * of each action on scene objects, the camera, audio, labels and game state. timeline makes an
 * object with a Timeline component, lets each event callback attach its action, and saves the
 * result as a prefab under Timelines/. on wraps Build.at, so an action of type T is placed at a
 * given time and set up by its callback. The tests then step Host.frames and read Game.log, object
 * state and labels.
 */
using UnityEngine;
using Xunit;
using static Build;

public class TimelineTests
{
	static void timeline(string name, params System.Action<GameObject>[] events)
	{
		GameObject t = obj(name);
		t.AddComponent<Timeline>();
		foreach (var e in events) e(t);
		prefab("Timelines/" + name, t);
	}

	/// <summary>
	/// The returned callback waits for the timeline object, so events can be listed before that
	/// object exists.
	/// </summary>
	static System.Action<GameObject> on<T>(float time, System.Action<T> setup = null) where T : Action
	{
		return t => at(t, time, setup);
	}

	static void play(string name)
	{
		ApplicationController.Instance.timelineController.play(name);
	}

	/// <summary>
	/// These messages show up in Game.log, which the ordering checks read.
	/// </summary>
	static System.Action<GameObject> log(float time, string msg)
	{
		return on<ActionDebugLog>(time, a => a.msg = msg);
	}

	[Fact]
	public void timelineRunsEventsInTimeOrderThenReturnsToPool()
	{
		Game.fresh();
		obj("Pool").AddComponent<PoolController>();
		var controller = obj("TimelineController").AddComponent<TimelineController>();
		add<TimelineTester>(obj("Tester"), t => { t.timlineTesting = "Steps"; t.target = obj("Parent").transform; t.testObject = obj("Test"); });
		// Events are listed as 0.51, 0.01, 0.26, so the order a, b, c in the log shows they fire
		// by time and not by list position.
		timeline("Steps", log(0.51f, "c"), log(0.01f, "a"), log(0.26f, "b"));
		Host.frames(15);
		var steps = GameObject.Find("Parent").GetComponentInChildren<Timeline>();
		// After 15 frames only the 0.01 event has fired, and the tester's testObject is already
		// gone; the 0.26 event fires on the next frame.
		Assert.True(Game.log.Count == 1 && !GameObject.Find("Test"));
		Host.frames(1);
		Assert.Equal(new[] { "a", "b" }, Game.log);
		Host.frames(15);
		Assert.Equal(new[] { "a", "b", "c" }, Game.log);
		// After its last event the instance is deactivated and reparented under Pool rather than
		// destroyed.
		Assert.True(!steps.gameObject.activeSelf && steps.transform.parent.name == "Pool");
		// The tester's key restarts the same pooled instance, which the isRunning check confirms.
		Input.pressKey(KeyCode.Alpha7);
		Host.frames(2);
		Assert.True(steps.isRunning && steps.gameObject.activeSelf);
		controller.reset();
		Host.frames(40);
		// The log reaches 4, so one event ran between the restart and reset before the instance
		// went back to the pool.
		Assert.True(Game.log.Count == 4 && !steps.gameObject.activeSelf);
		// An unknown timeline name gives null, and Host.errors stays empty.
		Assert.Null(controller.play("Missing", obj("Holder").transform));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void timelinesRunTheActionsOnObjects()
	{
		Game.start();
		Game.run("frames 300");
		GameObject off = obj("Off"), gone = obj("Gone"), x3 = obj("X3"), x4 = obj("X4"), group = obj("Group"), lamp = mesh("Lamp", null);
		GameObject inner = obj("Inner", obj("On").transform);
		// Off, Inner and Group/Child start inactive so the activate actions have something to
		// switch on.
		inner.active = off.active = obj("Child", group.transform).active = false;
		clip(lamp, "Glow", 1);
		var sparks = add<ParticleSystem>(obj("Sparks"));
		var icon = texture("Icon", null, null);
		var m1 = material("M1");
		var faded = label("Faded", null);
		var blinker = add<LabelBlinker>(label("Blink", null).gameObject);
		// The camera is zeroed so that the later check at (0, 8.5, -9) shows the camera actions
		// moved it.
		Camera.main.transform.localPosition = Vector3.zero;
		// Group activation is at 0.1 and both nested timelines at 0.2, so they are checked only
		// after the extra 20 frames.
		timeline("Objects",
			on<ActionActivate>(0, a => { a.target = off; a.objectList = new[] { "Inner", "On" }; }),
			on<ActionActivateGO>(0.1f, a => a.goName = "Group"),
			on<ActionChangeColor>(0, a => { a.target = lamp; a.color = Color.red; }),
			on<ActionDeactivate>(0, a => a.target = x3),
			on<ActionDisable>(0, a => a.target = x4),
			on<ActionDeleteObject>(0, a => a.target = gone),
			log(0, "logged"),
			on<ActionOpenURL>(0, a => a.URL = "url"),
			on<ActionPlayAnim>(0, a => { a.target = lamp; a.animationName = "Glow"; }),
			on<ActionPlayGOAnim>(0, a => { a.goName = "Ray"; a.animationName = "RayDown"; }),
			on<ActionPlayPartSys>(0, a => a.target = sparks),
			on<ActionSendMessage>(0, a => { a.goName = "Blink"; a.methodName = "onPlay"; }),
			on<ActionToggleMaterial>(0, a => { a.target = lamp; a.mat1 = m1; }),
			on<ActionToggleTexture>(0, a => { a.target = icon; a.tex1 = new Texture(); }),
			on<ActionMoveCamera3D>(0),
			on<ActionMoveCameraToOrigin>(0),
			on<ActionStartFade>(0, a => { a.fadeObject = faded.GetComponent<FadeObject>(); a.fadeTime = a.maxFade = 1; }),
			on<ActionTimelime>(0.2f, a => a.timeline = "Second"),
			on<ActionTimelime>(0.2f, a => a.timeline = "StageTransitionTimeline"));
		timeline("Second", log(0, "second"));
		play("Objects");
		Host.frames(1);
		Assert.True(off.activeSelf && inner.activeSelf && !x3.activeSelf && !x4.activeSelf && !gone);
		Assert.True(m1.color == Color.red && lamp.renderer.material == m1 && icon.mainTexture != null && blinker.state == LabelBlinker.State.FADING_DOWN);
		Assert.True(lamp.animation.IsPlaying("Glow") && GameObject.Find("Ray").animation.IsPlaying("RayDown") && sparks.isPlaying);
		Assert.True(Camera.main.transform.localPosition == new Vector3(0, 8.5f, -9) && Game.log.Contains("logged") && Game.log.Contains("OpenURL: url"));
		Host.frames(20);
		Assert.True(GameObject.Find("Group/Child") && Game.log.Contains("second") && Game.label("StageLabel").text == "");
		Assert.Equal(0.65f, faded.alpha, 2);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void timelinesAndTesterKeysReachTheGame()
	{
		Game.start("isTutoCompleted=1");
		Game.run("frames 300");
		var boom = GameController.Instance.feedbackController.coinsExplosion;
		GameController.Instance.feedbackController.reset();
		// After reset the explosion sits at z -10; onExplode then moves it onto the runner and
		// starts the coin animation.
		Assert.Equal(-10, boom.transform.position.z);
		boom.onExplode();
		Assert.True(boom.coin[0].animation.isPlaying && boom.transform.position == Game.runner.transform.position);
		// The constrained object starts at up and the goal at one; the later check expects the
		// goal's x and z, and the goal's y plus the runner's y.
		var constrain = add<TargetConstrain>(obj("Constrained", null, Vector3.up), c => c.target = obj("Goal", null, Vector3.one));
		// These keys are what the later key P, R, S and A commands press: pause, exit pause,
		// restart and play again.
		add<ApplicationControllerTester>(obj("Tester"), t => { t.onEnterPauseKey = KeyCode.P; t.onExitPauseKey = KeyCode.R; t.onPlayAgainKey = KeyCode.A; t.onRestartKey = KeyCode.S; });
		Game.run("click MainMenuGUI onPlay", "frames 200");
		var jump = GameObject.Find("Jump").audio;
		// Events at 0, 0.2 and 0.3 are checked after 1, 15 and 21 frames.
		timeline("Game",
			on<ActionChangeYBlendFactor>(0, a => a.yBlendFactor = 2),
			on<ActionPlayAudio>(0, a => a.audioName = "Jump"),
			on<ActionSensorTrigger>(0),
			on<ActionTimelime>(0, a => a.timeline = "StageTransitionTimeline"),
			on<ActionStopAudio>(0.2f, a => a.audioName = "Jump"),
			on<ActionExitChestTransition>(0.2f),
			on<ActionResetApplication>(0.3f),
			on<ActionPerformIintro>(0.3f));
		play("Game");
		Host.frames(1);
		Assert.True(GameController.Instance.cameraController.yBlendFactor == 2 && jump.isPlaying && GameObject.Find("SlideHint"));
		Assert.True(Game.label("StageLabel").text == "STAGE 1" && Game.player.meters > 0);
		Host.frames(14);
		Assert.True(!jump.isPlaying && Game.log.Contains("FSMStatePlaying"));
		Host.frames(6);
		// Reset and intro at 0.3 bring the distance back to zero and the runner back to INTRO.
		Assert.True(Game.player.meters == 0 && Game.runner.state == CharController.State.INTRO);
		Game.run("frames 150", "key P", "frames 30");
		Assert.True(Game.visible("PauseCoins") && Game.player.meters > 0 && constrain.transform.position == new Vector3(1, 1 + Game.runner.transform.position.y, 1));
		Game.run("key R", "frames 30", "key S", "frames 2");
		Assert.True(!Game.visible("PauseCoins") && Game.runner.state == CharController.State.INTRO && Game.player.meters == 0);
		// Ending the run through PreDeathTimeline shows the score after 90 frames; the play-again
		// key then hides it and returns the runner to INTRO.
		play("PreDeathTimeline");
		Game.run("frames 90");
		Assert.True(Game.visible("Score"));
		Game.run("key A", "frames 30");
		Assert.True(!Game.visible("Score") && Game.runner.state == CharController.State.INTRO);
		Assert.Empty(Host.errors);
	}
}
