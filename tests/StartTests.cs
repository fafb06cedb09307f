/*
 * Xunit tests that boot the game through the Game helper, advance it by frame counts, and check
 * which UI is visible, the runner's state and distance, and that Host.errors stays empty.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void theStartGoesFromTheIntroToTheMainMenu()
	{
		Game.start();
		Game.run("frames 30");
		Assert.True(Game.visible("Title"));
		Assert.False(Game.visible("PlayButton"));
		// 30 plus 270 frames: the title is up at frame 30, and by frame 300 it has given way to
		// the play button.
		Game.run("frames 270");
		Assert.False(Game.visible("Title"));
		Assert.True(Game.visible("PlayButton"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aRunMovesTheRunnerForwardAndRecyclesTheCourse()
	{
		Game.play();
		int meters = Game.player.meters;
		Game.run("frames 300");
		Assert.Equal(CharController.State.RUNNING, Game.runner.state);
		Assert.True(Game.player.meters > meters + 100);
		Assert.Equal(Game.player.meters.ToString(), Game.label("IngameMeters").text);
		// A positive z on the first tile means the course tiles have been moved along as the
		// runner advances.
		Assert.True(GameController.Instance.level.firstTile.location.z > 0);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void onlyTheRunnerFallingIntoTheLavaEndsTheRun()
	{
		Game.play();
		GameObject ball = GameController.Instance.ballController.ball;
		// Only the ball is dropped on the lava, so the runner must keep running and the score must
		// stay hidden.
		ball.transform.position = GameController.Instance.lavaController.lava.transform.position;
		Game.run("frames 120");
		Assert.Equal(CharController.State.RUNNING, Game.runner.state);
		Assert.False(Game.visible("Score"));
		Assert.Empty(Host.errors);
	}
}
