/*
 * Plays the example's game from the main menu's play and drives the runner with scripted tilts,
 * swipes and taps. It checks lane position, jump states and height, kicks and their cooldown, coin
 * values and combos, power-ups from chests, and crashes into doors and chests. Helpers step frames
 * until a condition holds, place items on the course's grid of 10-unit rows and 4-unit lanes, and
 * measure the coins gained in a single frame. Each test starts with Game.play, so the scene, saved
 * data and log are fresh, and ends by requiring that no engine error was reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Steering, jump, kick, coins, power-ups and obstacles, played from the main menu's play.</summary>
public class GameplayTests
{
	/// <summary>
	/// Steps at most the given number of frames, stopping early once done is true, and returns
	/// done's final value. A test asserts on the result where reaching the condition matters and
	/// ignores it where it only waits.
	/// </summary>
	static bool until(Func<bool> done, int frames = 600)
	{
		for (int i = 0; i < frames && !done(); i++) Host.frame();
		return done();
	}

	/// <summary>
	/// The runner's distance along the course.
	/// </summary>
	static float z { get { return Game.runner.transform.position.z; } }

	/// <summary>
	/// True if any of the named sound objects under the audio FX controller is playing, so a check
	/// passes whichever variant plays.
	/// </summary>
	static bool played(params string[] sounds)
	{
		return sounds.Any(s => GameController.Instance.audioFXController.transform.Find(s).audio.isPlaying);
	}

	/// <summary>
	/// A tap in place, which the runner reads as a kick.
	/// </summary>
	static void kick()
	{
		Game.run("touch began 500 300", "touch ended 500 300");
	}

	/// <summary>
	/// A 150-pixel upward drag, which the runner reads as a jump.
	/// </summary>
	static void swipeUp()
	{
		Game.run("touch began 500 300", "touch moved 500 450", "touch ended 500 450");
	}

	/// <summary>An item of the course, placed as a path's item is on a lane some rows ahead.</summary>
	static T place<T>(ItemController.Type type, int rowsAhead, int lane = 1) where T : GameElement
	{
		// The target row is the current row plus rowsAhead. It is bumped forward while any item
		// lies within 8 units of that row's z and 2 units of the lane's x, where lane n sits at x
		// = 4n - 4. Example: at z 123 with rowsAhead 3, row 15 is tried at z 150 on lane 1 at x 0.
		// The created item is the last one in the list and is cast to T.
		ItemController items = GameController.Instance.itemController;
		int row = (int)(z / 10) + rowsAhead;
		while (items.items.Any(i => Mathf.Abs(i.transform.position.z - row * 10) < 8 && Mathf.Abs(i.transform.position.x - lane * 4 + 4) < 2)) row++;
		items.createItem(type, GameController.Instance.level.getTile(lane, 0, row), Coin.CoinSize.SMALL);
		return (T)items.items.Last();
	}

	static void breakWithTheBall(params ItemController.Type[] chests)
	{
		// Chests are placed two rows apart starting 4 rows ahead. The kick waits until kickDelay
		// has passed since the last kick, and every chest must be gone within 90 frames.
		List<Chest> placed = chests.Select((c, i) => place<Chest>(c, 4 + 2 * i)).ToList();
		until(() => Time.time > Game.runner.kickTimeStamp + Game.runner.kickDelay);
		kick();
		Assert.True(until(() => placed.All(c => !c.gameObject.active), 90));
	}

	/// <summary>Coins the player has gained in the frame where done came true.</summary>
	static int gainedWhen(Func<bool> done)
	{
		// before is refreshed on each frame where done is still false, so the difference counts
		// only what the frame that made done true added. done must come true within 300 frames.
		int before = Game.player.coins;
		Assert.True(until(() => { if (done()) return true; before = Game.player.coins; return false; }, 300));
		return Game.player.coins - before;
	}

	[Fact]
	public void tiltSteersTheRunnerToTheSideLaneAndBack()
	{
		// A tilt of 0.3 is expected to carry the runner to the side lane at x 4, a tilt of -0.05
		// to about x -1, and a tilt of 0 back to the centre, each within 40 frames.
		Game.play();
		Game.run("tilt 0.3", "frames 40");
		Assert.Equal(4, Game.runner.transform.position.x, 1);
		Game.run("tilt -0.05", "frames 40");
		Assert.Equal(-1, Game.runner.transform.position.x, 1);
		Game.run("tilt 0", "frames 40");
		Assert.Equal(0, Game.runner.transform.position.x, 1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aSwipeUpJumpsAboutFiveUnitsOverAHoleAndTheRunGoesOn()
	{
		Game.play();
		Tile hole = null;
		// Looks for a single-tile hole in the centre lane, with ground on both sides of it, more
		// than 30 units ahead so the runner still has to reach the take-off point.
		until(() => (hole = GameController.Instance.level.tiles.FirstOrDefault(t => t.location.x == 1 && t.location.y == 0 && t.type == Tile.Type.HOLE && !t.previousIsHole && t.nextTile.type != Tile.Type.HOLE && t.location.z * 10 > z + 30)) != null, 2000);
		float holeZ = hole.transform.position.z;
		// The swipe comes 15 units before the hole.
		until(() => z >= holeZ - 15, 2000);
		swipeUp();
		List<CharController.State> states = new List<CharController.State>();
		float top = 0;
		until(() =>
		{
			// A state is recorded only when it changes, which gives the exact sequence from
			// take-off to running again; top keeps the highest y seen.
			if (states.Count == 0 || states.Last() != Game.runner.state) states.Add(Game.runner.state);
			top = Mathf.Max(top, Game.runner.transform.position.y);
			return z > holeZ + 30;
		});
		Assert.Equal(new[] { CharController.State.TAKE_OFF, CharController.State.JUMPING, CharController.State.FALLING, CharController.State.LANDING, CharController.State.RUNNING }, states);
		// The peak must be 5.5 give or take 0.5, and the runner ends on the ground past the hole.
		Assert.Equal(5.5f, top, 0.5f);
		Assert.InRange(Game.runner.transform.position.y, 0, 1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aSecondSwipeInTheAirDoesNotJumpAgainUntilTheRunnerLands()
	{
		Game.play();
		swipeUp();
		Assert.True(until(() => Game.runner.state == CharController.State.JUMPING, 30));
		// A second swipe in the air must not raise the peak above a single jump. Only after the
		// runner lands and runs again does a swipe start a new jump.
		swipeUp();
		float top = 0;
		until(() => { top = Mathf.Max(top, Game.runner.transform.position.y); return Game.runner.state == CharController.State.LANDING; }, 120);
		Assert.Equal(5.5f, top, 0.5f);
		Assert.True(until(() => Game.runner.state == CharController.State.RUNNING, 30));
		swipeUp();
		Assert.True(until(() => Game.runner.state == CharController.State.JUMPING, 30));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aTapKicksTheBallWhichBreaksADoorForFiveCoins()
	{
		Game.play();
		GameObject door = GameObject.Find("Door");
		// Steers with a tilt of -0.3 and taps 40 units before the door.
		Game.run("tilt -0.3");
		until(() => z > door.transform.position.z - 40);
		kick();
		Assert.Equal(CharController.State.KICK, Game.runner.state);
		Rigidbody ball = GameController.Instance.ballController.ball.rigidbody;
		// The ball must reach a forward speed of 80 within two frames and start one unit along x
		// from the runner.
		Assert.True(until(() => ball.velocity.z == 80, 2));
		Assert.Equal(Game.runner.transform.position.x + 1, ball.transform.position.x, 1);
		Assert.True(played("BallKick1", "BallKick2", "BallKick3"));
		Assert.False(played("Crash1"));
		// The crash sound starts only when the door breaks, in the same frame that adds 5 coins.
		Assert.Equal(5, gainedWhen(() => !door.active));
		Assert.True(played("Crash1"));
		Assert.True(until(() => Game.runner.state == CharController.State.RUNNING, 60));
		Assert.InRange(Game.runner.transform.position.y, 0, 1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aTapWithinTheCooldownDoesNotKickAgain()
	{
		Game.play();
		kick();
		Rigidbody ball = GameController.Instance.ballController.ball.rigidbody;
		Assert.True(until(() => ball.velocity.z == 80, 2));
		// A tap 12 frames after a kick falls inside the cooldown and leaves kickTimeStamp
		// unchanged. After kickCooldown a tap kicks again, and the ball starts within 3 units
		// ahead of the runner.
		float kicked = Game.runner.kickTimeStamp;
		Game.run("frames 12");
		kick();
		Game.run("frames 30");
		Assert.Equal(kicked, Game.runner.kickTimeStamp);
		until(() => Time.time > kicked + Game.runner.kickCooldown);
		kick();
		Assert.Equal(CharController.State.KICK, Game.runner.state);
		Assert.True(until(() => Game.runner.kickTimeStamp > kicked, 2));
		Assert.InRange(ball.transform.position.z - z, 0, 3);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aCoinPassedFliesToTheCounterAndCountsInTheRunTheLabelAndTheCombo()
	{
		Game.play();
		// One coin goes in the runner's lane and one in the lane at x 4 on the same row; only the
		// first is collected.
		Coin coin = place<Coin>(ItemController.Type.COIN, 3);
		Coin aside = place<Coin>(ItemController.Type.COIN, 3, 2);
		Assert.True(until(() => coin.state == Coin.State.COLLECTED, 120));
		Transform counter = GameController.Instance.coinCounterDummy.transform;
		// The collected coin flies toward the counter dummy, covering more than half the way in 12
		// frames. When it disappears it counts as one coin, updates the IngameCoins label and
		// raises the combo.
		float far = Vector3.Distance(coin.transform.position, counter.position);
		Game.run("frames 12");
		Assert.True(Vector3.Distance(coin.transform.position, counter.position) < far / 2);
		int combo = GameController.Instance.comboController.comboCounter;
		Assert.Equal(1, gainedWhen(() => !coin.gameObject.active));
		Assert.Equal(Game.player.coins.ToString(), Game.label("IngameCoins").text);
		Assert.Equal(combo + 1, GameController.Instance.comboController.comboCounter);
		// The passed coin disappears still idle and leaves the item list.
		Assert.True(until(() => !aside.gameObject.active, 120));
		Assert.Equal(Coin.State.IDLE, aside.state);
		Assert.DoesNotContain(aside, GameController.Instance.itemController.items);
		float last = Time.time;
		int seen = Game.player.coins;
		// last tracks the time of the latest coin gain. The combo must reset to 0 endComboTime
		// after it, compared to one decimal place.
		Assert.True(until(() => { if (Game.player.coins != seen) { seen = Game.player.coins; last = Time.time; } return GameController.Instance.comboController.comboCounter == 0; }, 900));
		Assert.Equal(GameController.Instance.comboController.endComboTime, Time.time - last, 1);
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Stage 1 is worth 1, stage 3 worth 3, stage 6 worth 5, and double coins doubles that to 10.
	/// </summary>
	[Theory]
	[InlineData(1, false, 1)]
	[InlineData(3, false, 3)]
	[InlineData(6, false, 5)]
	[InlineData(6, true, 10)]
	public void aCoinIsWorthOneThreeOrFiveByStageAndTwiceWithDoubleCoins(int stage, bool doubleCoins, int worth)
	{
		Game.play();
		GameController.Instance.stageController.currentStage = stage;
		Game.player.isDoubleCoins = doubleCoins;
		Coin coin = place<Coin>(ItemController.Type.COIN, 3);
		Assert.Equal(worth, gainedWhen(() => !coin.gameObject.active));
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(ItemController.Type.POWER_UP_FILLER, PowerUp.Type.FILLER)]
	[InlineData(ItemController.Type.POWER_UP_MAGNET, PowerUp.Type.MAGNET)]
	[InlineData(ItemController.Type.POWER_UP_SPEED, PowerUp.Type.SPEED)]
	public void theBallBreakingAChestGivesItsPowerUpCountedWithARune(ItemController.Type chest, PowerUp.Type type)
	{
		Game.play();
		breakWithTheBall(chest);
		Assert.NotNull(Game.runner.hasPowerUp(type));
		// The player's counter for the matching power-up goes to 1, and one rune is counted.
		Assert.Equal(1, type == PowerUp.Type.FILLER ? Game.player.filler : type == PowerUp.Type.MAGNET ? Game.player.magnet : Game.player.speed);
		Assert.Equal(1, Game.player.runes);
		Assert.True(played("PowerUpHit1", "PowerUpHit2"));
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(ItemController.Type.POWER_UP_MAGNET, PowerUp.Type.MAGNET, 1)]
	[InlineData(ItemController.Type.POWER_UP_SPEED, PowerUp.Type.SPEED, 1)]
	[InlineData(ItemController.Type.POWER_UP_FILLER, PowerUp.Type.FILLER, 2)]
	public void aSecondMagnetOrSpeedLengthensTheFirst(ItemController.Type chest, PowerUp.Type type, int instances)
	{
		Game.play();
		breakWithTheBall(chest);
		// End time of the first power-up. After the second chest, magnet and speed keep one
		// instance whose end moves one duration later, while the filler holds two instances; each
		// chest counts a rune.
		float ends = Game.runner.hasPowerUp(type).initTime + Game.runner.hasPowerUp(type).duration;
		breakWithTheBall(chest);
		Assert.Equal(instances, Game.runner.powerUps.Count(p => p.type == type));
		if (instances == 1) Assert.Equal(ends + Game.runner.hasPowerUp(type).duration, Game.runner.hasPowerUp(type).initTime + Game.runner.hasPowerUp(type).duration, 2);
		Assert.Equal(2, Game.player.runes);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aMagnetDrawsTheCoinsInsideItsTriggerUntilItEnds()
	{
		Game.play();
		breakWithTheBall(ItemController.Type.POWER_UP_MAGNET);
		// Lane 0 is at x -4, out of the runner's path at x 0, so only the magnet can reach the
		// coin; the runner stays in the centre.
		Coin coin = place<Coin>(ItemController.Type.COIN, 3, 0);
		Assert.True(until(() => coin.state == Coin.State.MAGNETIZED, 60));
		Assert.Equal(1, gainedWhen(() => !coin.gameObject.active));
		Assert.Equal(0, Game.runner.transform.position.x, 1);
		Assert.True(until(() => Game.runner.hasPowerUp(PowerUp.Type.MAGNET) == null, 300));
		// Once the magnet is gone, a coin in the same side lane stays idle.
		Coin later = place<Coin>(ItemController.Type.COIN, 3, 0);
		Game.run("frames 60");
		Assert.Equal(Coin.State.IDLE, later.state);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aFillerLaysRowsOfCoinsAheadForItsSlices()
	{
		Game.play();
		breakWithTheBall(ItemController.Type.POWER_UP_FILLER);
		// The first row expected to be filled, and the filler's slice count.
		int row = (int)(z / 10) + 3, slices = ((Filler)Game.runner.hasPowerUp(PowerUp.Type.FILLER)).numSlices;
		HashSet<Vector2> laid = new HashSet<Vector2>();
		Assert.True(until(() =>
		{
			// Coins at height 6 or less are recorded by x and row. Each of the filler's rows from
			// the first one must have coins in all three lanes, at x -4, 0 and 4.
			foreach (Coin c in GameController.Instance.itemController.items.OfType<Coin>())
				if (c.transform.position.y <= 6) laid.Add(new Vector2(c.transform.position.x, Mathf.Round(c.transform.position.z / 10)));
			return Game.runner.hasPowerUp(PowerUp.Type.FILLER) == null;
		}, 150));
		for (int r = row; r < row + slices; r++)
			Assert.True(laid.Contains(new Vector2(-4, r)) && laid.Contains(new Vector2(0, r)) && laid.Contains(new Vector2(4, r)), "row " + r);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void speedRaisesTheCapShowsHoleBridgesAndWidensTheViewUntilItEnds()
	{
		Game.play();
		Camera cam = GameController.Instance.cameraController.cam;
		Level level = GameController.Instance.level;
		breakWithTheBall(ItemController.Type.POWER_UP_SPEED);
		Game.run("frames 60");
		// The cap rises from minSpeed to maxSpeed as meters approach veryHardInterval times 10,
		// plus powerUpSpeed. The field of view widens to 100, and every hole tile shows its bridge
		// mesh.
		Assert.Equal(Mathf.Lerp(Game.runner.minSpeed, Game.runner.maxSpeed, Game.player.meters / (level.veryHardInterval * 10f)) + Game.runner.powerUpSpeed, Game.runner.currentMaxSpeed, 0);
		Assert.True(Game.runner.speed > 30);
		Assert.Equal(100, cam.fov, 0);
		Assert.True(level.holeTiles.All(t => t.mesh.gameObject.active));
		Assert.True(until(() => Game.runner.hasPowerUp(PowerUp.Type.SPEED) == null, 300));
		Game.run("frames 60");
		// Sixty frames after the speed ends, the view is back to 80 and the cap is below maxSpeed,
		// but some bridges remain; 65 frames later all of them are hidden.
		Assert.Equal(80, cam.fov, 0);
		Assert.True(Game.runner.currentMaxSpeed < Game.runner.maxSpeed);
		Assert.Contains(level.holeTiles, t => t.mesh.gameObject.active);
		Game.run("frames 65");
		Assert.True(level.holeTiles.All(t => !t.mesh.gameObject.active));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void theChestStateGivesOneOfTheThreePowerUpsAndGoesBackToTheRun()
	{
		Game.play();
		// Entering the chest state gives exactly one of the three power-ups, and the run carries
		// on by more than 10 units in 30 frames.
		Game.run("click ApplicationController onEnterChest", "frames 3");
		Assert.Single(Game.runner.powerUps);
		Assert.Contains(Game.runner.powerUps[0].type, new[] { PowerUp.Type.MAGNET, PowerUp.Type.FILLER, PowerUp.Type.SPEED });
		float at = z;
		Game.run("frames 30");
		Assert.True(z > at + 10);
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void hittingADoorOrAChestCrashesSlowsAndFlashesTheRunner(bool door)
	{
		Game.play();
		// The door is reached by steering with -0.3; the chest is placed in the centre lane with
		// no tilt.
		GameObject obstacle = door ? GameObject.Find("Door") : place<Chest>(ItemController.Type.POWER_UP_SPEED, 3).gameObject;
		Game.run(door ? "tilt -0.3" : "tilt 0");
		float speed = 0;
		// speed holds the value from the last frame before the obstacle vanished. The crash gains
		// no coins, lowers the speed and drops all power-ups.
		Assert.Equal(0, gainedWhen(() => { if (obstacle.active) speed = Game.runner.speed; return !obstacle.active; }));
		Assert.True(Game.runner.speed < speed);
		Assert.Empty(Game.runner.powerUps);
		Assert.True(played("Crash1", "Crash2", "Crash3"));
		Assert.True(Game.runner.currentMesh.animation.IsPlaying("crash"));
		List<Color> flash = new List<Color>();
		// The runner's colour is recorded each frame until CharDamage is gone. Some frame must be
		// mostly red, and the final colour is 0.25 grey.
		Assert.True(until(() => { flash.Add(Game.runner.mat.color); return Game.runner.GetComponent<CharDamage>() == null; }, 60));
		Assert.Contains(flash, c => c.r > 0.9f && c.g < 0.5f);
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f), Game.runner.mat.color);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aChestHitWithSpeedBreaksOpenWithoutACrash()
	{
		Game.play();
		// With speed active, hitting a chest breaks it open and gives its magnet without adding a
		// damage component.
		breakWithTheBall(ItemController.Type.POWER_UP_SPEED);
		Chest chest = place<Chest>(ItemController.Type.POWER_UP_MAGNET, 3);
		Assert.True(until(() => !chest.gameObject.active, 120));
		Assert.NotNull(Game.runner.hasPowerUp(PowerUp.Type.MAGNET));
		Assert.Null(Game.runner.GetComponent<CharDamage>());
		Assert.Empty(Host.errors);
	}
}
