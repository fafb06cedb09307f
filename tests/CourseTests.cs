using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The endless course, stages and the tutorial, through the example's scene.</summary>
public class CourseTests
{
	static Level level { get { return GameController.Instance.level; } }
	static StageController stage { get { return GameController.Instance.stageController; } }

	static void play(string saved = "isTutoCompleted=1")
	{
		Game.start(saved);
		Game.run("frames 300", "click MainMenuGUI onPlay");
	}

	static string piece(Tile t)
	{
		return t.mesh == null ? null : t.mesh.name.Replace("(Clone)", "");
	}

	/// <summary>
	/// Lays rows from z0 on the main menu's empty level with Level.addDataBlock. A row is "x0x1x2" at
	/// y 0, then "/" and y 1; tiles not given are holes. F floor, H hole, 1 and 2 ramp halves, R random.
	/// </summary>
	static void rows(int z0, string rows)
	{
		Game.start();
		Game.run("frames 1");
		PathData d = ScriptableObject.CreateInstance<PathData>();
		d.tiles = new List<CustomPathTile>();
		d.items = new List<CustomPathItem>();
		d.triggers = new List<CustomPathTriggers>();
		string[] zs = rows.Split(',');
		for (int z = 0; z < zs.Length; z++)
			for (int y = 0; y < Level.BLOCK_SIZE; y++)
				for (int x = 0; x < Level.BLOCK_SIZE; x++)
				{
					string[] ys = zs[z].Split('/');
					d.tiles.Add(new CustomPathTile(x, y, z0 + z, (Tile.Type)"FH12R".IndexOf(y < ys.Length ? ys[y][x] : 'H')));
				}
		level.addDataBlock(d);
	}

	[Fact]
	public void theCourseIsLaidByTheRulesWithItsPiecesWallsAndLavaAndRecycledBehindTheRunner()
	{
		play();
		Game.run("frames 400");
		float z = Game.runner.transform.position.z;
		Assert.True(level.firstTile.location.z > 3);
		foreach (Tile t in level.tiles)
		{
			if (t.location.z == level.lastTile.location.z) continue;
			string expected = t.type == Tile.Type.FLOOR ? "Tile" : t.location.y == 0 ? "TileHole" : null;
			Assert.True(expected == null ? t.mesh == null : piece(t).StartsWith(expected));
			if (t.type == Tile.Type.HOLE && t.mesh != null) Assert.False(t.mesh.gameObject.active);
		}
		Assert.NotEmpty(level.holeTiles);
		Assert.Contains(GameController.Instance.itemController.items, i => i.transform.position.z > z);
		List<EnvWall> walls = Host.all<EnvWall>();
		Assert.Contains(walls, w => w.transform.position.z > z);
		Assert.DoesNotContain(walls, w => w.transform.position.z < level.firstTile.transform.position.z - 100);
		Assert.Equal(new Vector3(0, -30, z), GameController.Instance.lavaController.lava.transform.position);

		GameObject speed = PoolController.Instance.getInstanceByName("PowerUps", "Speed", Game.runner.transform);
		Game.runner.powerUps.Add(speed.GetComponent<PowerUp>());
		Assert.All(level.holeTiles, t => Assert.True(t.mesh.gameObject.active));
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void theRunnerEnteringAStageTotemPlaysTheStageTransitionOrEndsTheLiteSession(bool lite)
	{
		Game.start("isTutoCompleted=1");
		ApplicationController.Instance.isLite = lite;
		stage.baseDistanceIncrement = 250;
		Game.run("frames 300", "click MainMenuGUI onPlay", "frames 400");
		Assert.Equal(2, stage.currentStage);
		Vector3 totem = Host.all<TotemTrigger>()[0].transform.position;
		Game.run("frames 480");
		Assert.True(Game.runner.transform.position.z > totem.z);
		if (lite)
		{
			Game.run("frames 100");
			Assert.True(Game.visible("Score"));
		}
		else
		{
			Assert.True(Game.visible("StageLabel"));
			Assert.Equal("STAGE 2", Game.label("StageLabel").text);
			Game.run("frames 200");
			Assert.Equal(stage.stageBackgroundColors[1].ToString(), Camera.main.backgroundColor.ToString());
			Assert.Equal(stage.stageBackgroundColors[1].ToString(), RenderSettings.fogColor.ToString());
			EnvWall wall = Host.all<EnvWall>().Find(w => w.transform.position.z > totem.z + 100);
			Assert.Same(stage.stageWallMaterials[1], wall.mesh.renderer.material);
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void theTutorialPhasesShowTheirHintsUntilThePlayerMovesAndTheNextRunStartsOnTheStartPath()
	{
		play("");
		Game.run("frames 3000", "click SessionEndGUI onPlay", "frames 150");
		Assert.Equal(9, level.sensors[0].blockSize);
		Assert.True(Game.visible("SlideHint"));
		Game.run("touch began 500 400", "touch moved 500 600", "touch ended 500 600", "frames 80");
		Assert.False(GameObject.Find("SlideHint"));
		Assert.True(Game.visible("TiltHint"));
		Game.run("tilt 0.3", "frames 20", "tilt 0", "frames 60");
		Assert.False(GameObject.Find("TiltHint"));
		Assert.True(Game.visible("TouchHint"));
		Assert.Equal("0", Game.saved("isTutoCompleted"));
		Game.run("touch began 500 400", "touch ended 500 400", "frames 10");
		Assert.False(GameObject.Find("TouchHint"));
		Assert.Equal("1", Game.saved("isTutoCompleted"));

		Game.run("click IngameGUI onPressPause", "frames 30", "click PauseGUI onGoToMainMenu", "frames 60", "click MainMenuGUI onPlay", "frames 10");
		Assert.Empty(level.actionSensorTriggers);
		Assert.Equal(3, level.sensors[0].blockSize);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aRisingCourseLaysAnEndSectionPathBeforeItsFirstRaisedRow()
	{
		play();
		level.heightIncrement = 0.05f;
		Game.run("frames 10");
		level.addSection(10);
		Assert.Equal(1, level.height);
		Tile raised = level.tiles.Find(t => t.height == 1);
		Assert.Equal(12, raised.transform.position.y);
		for (int i = 1; i <= 9; i++)
			Assert.Equal(Tile.Type.FLOOR, level.getTile(i % 3, 0, raised.location.z - (i + 2) / 3).type);
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(1, 0, 1, Tile.Type.RAMP2)]
	[InlineData(1, 1, 0, Tile.Type.HOLE)]
	[InlineData(1, 1, 1, Tile.Type.HOLE)]
	[InlineData(1, 1, 2, Tile.Type.FLOOR)]
	[InlineData(0, 1, 2, Tile.Type.HOLE)]
	public void aRamp1IsFollowedByARamp2ATileOverARampIsAHoleAndItsLandingAFloor(int x, int y, int z, Tile.Type expected)
	{
		rows(0, "F1F/FFF,FFF/FFF,FFF/HHH");
		Assert.Equal(expected, level.getTile(x, y, z).type);
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(39, 0, Tile.Difficulty.EASY)]
	[InlineData(0, 1, Tile.Difficulty.MID)]
	[InlineData(80, 0, Tile.Difficulty.HARD)]
	[InlineData(40, 2, Tile.Difficulty.VERY_HARD)]
	public void aTilesDifficultyBandComesFromItsRowAndFloor(int z, int y, Tile.Difficulty expected)
	{
		rows(z, "FFF");
		Assert.Equal(expected, level.getTile(1, y, z).difficulty);
	}

	[Theory]
	[InlineData(0, "FHF,FRF", Tile.Type.FLOOR)]
	[InlineData(0, "FHF,FFF,FRF", Tile.Type.FLOOR)]
	[InlineData(40, "FHF,FRF", Tile.Type.FLOOR)]
	[InlineData(80, "FHF,FRF", Tile.Type.HOLE)]
	[InlineData(80, "FHF,FHF,FRF", Tile.Type.FLOOR)]
	[InlineData(80, "FHF,FFF,FRF", Tile.Type.FLOOR)]
	public void theEasyMidAndHardRulesSetWhatFollowsAHole(int z, string path, Tile.Type expected)
	{
		rows(z, path);
		Assert.Equal(expected, level.getTile(1, 0, level.lastTile.location.z).type);
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData("FFF,FFF,FFF", 1, 0, 0, "Tile04", null)]
	[InlineData("FFF,FFF,FFF", 0, 0, 1, "Tile00", "BorderFloor")]
	[InlineData("FFF,FFF,FFF", 1, 1, 0, null, null)]
	[InlineData("FFF,HFH,FHF", 1, 0, 1, "Tile11", null)]
	[InlineData("FFF,HFH,FHF", 0, 0, 1, "TileHole", null)]
	[InlineData("F1F,FFF,FFF", 1, 0, 1, "Ramp2Tile10", null)]
	[InlineData("111,FFF,FFF", 2, 0, 0, "Ramp1Tile00", "BorderRamp1")]
	public void borderFlagsNameTheTilesPiece(string path, int x, int y, int z, string expected, string border)
	{
		rows(0, path);
		Tile t = level.getTile(x, y, z);
		Assert.Equal(expected, piece(t));
		Assert.Equal(border, t.border == null ? null : t.border.name.Replace("(Clone)", ""));
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(1, 0, Tile.Type.FLOOR)]
	[InlineData(0, 1, Tile.Type.RAMP1)]
	[InlineData(0, 0, Tile.Type.HOLE)]
	public void theProbabilityControllerDrawsByTheDifficultysData(float floor, float ramp, Tile.Type expected)
	{
		Host.reset();
		TileProbabilityController c = new GameObject("P").AddComponent<TileProbabilityController>();
		foreach (float f in new[] { 1 - floor, floor })
		{
			TileProbabilityData d = ScriptableObject.CreateInstance<TileProbabilityData>();
			d.floorProb = f;
			d.rampProb = ramp;
			c.tileProbabilityList.Add(d);
		}
		Assert.Equal(expected, c.getTileTypeByDifficulty(Tile.Difficulty.MID));
	}

	[Fact]
	public void aProbabilityDataDrawsEachTypeByItsShareOfTheThree()
	{
		Host.reset();
		TileProbabilityData d = ScriptableObject.CreateInstance<TileProbabilityData>();
		d.floorProb = d.rampProb = 1;
		HashSet<Tile.Type> drawn = new HashSet<Tile.Type>();
		for (int i = 0; i < 100; i++) drawn.Add(d.getRandom());
		Assert.Equal(3, drawn.Count);
	}

	[Fact]
	public void everyRowsItemsGoOnTheMiddleRowOfTheLastBlock()
	{
		rows(0, "FFF/FFF/FFF,FFF/FFF/FFF,FFF/FFF/FFF,FFF/FFF/FFF,FFF/FFF/FFF");
		ItemController items = GameController.Instance.itemController;
		items.floorProbs = new List<float> { 1, 1, 1 };
		items.distanceInLocationUnitsToStartCreatingPowerUps = 0;
		int count = items.items.Count;
		items.addItems(level.lastTile);
		Assert.True(items.items.Count > count);
		Assert.All(items.items.GetRange(count, items.items.Count - count), i => Assert.InRange(i.transform.position.z, 15, 45));
	}

	[Fact]
	public void theLevelRemovesAPassedBlocksTilesPiecesAndSensor()
	{
		play();
		Game.run("frames 10");
		int count = level.tiles.Count;
		GameObject floor = level.getTile(1, 0, 0).mesh.gameObject, border = level.getTile(0, 0, 1).border;
		Sensor sensor = level.sensors[0];
		level.removeBlock(sensor.blockSize);
		level.destroySensor(sensor);
		Assert.Equal(3, level.firstTile.location.z);
		for (int z = 0; z < 3; z++)
			for (int i = 0; i < 9; i++)
				Assert.Null(level.getTile(i % 3, i / 3, z));
		Assert.Equal(count - 27, level.tiles.Count);
		Assert.False(floor.active || border.active || sensor.gameObject.active);
		Assert.DoesNotContain(sensor, level.sensors);
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(false, 2, 1500.48)]
	[InlineData(true, 2, 2357.9)]
	[InlineData(true, 3, 2343.86)]
	public void theStageDistanceGrowsWithTheStageAndIsLongerInATutorialsFirstStages(bool tuto, int current, float distance)
	{
		Game.start();
		Game.run("frames 1");
		GameController.Instance.tutoController.isTutoSession = tuto;
		stage.currentStage = current;
		Assert.Equal(distance, stage.currentStageDistance, 1);
	}

	[Fact]
	public void aTutorialSessionLaysNoStageTransition()
	{
		Game.start();
		stage.baseDistanceIncrementOnTuto = 100;
		Game.run("frames 300", "click MainMenuGUI onPlay", "frames 60");
		Assert.Equal(1, stage.currentStage);
		Assert.Empty(Host.all<TotemTrigger>());
		Assert.Empty(Host.errors);
	}
}
