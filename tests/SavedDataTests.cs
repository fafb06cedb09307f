using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedDataTests
{
	static GameDataController newGameDataController()
	{
		GameObject data = new GameObject("GameDataController");
		DataController dataController = data.AddComponent<DataController>();
		GameDataController gameData = data.AddComponent<GameDataController>();
		gameData.dataController = dataController;
		return gameData;
	}

	[Fact]
	public void sessionStatsSavedAreLoadedBackByANewGame()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Host.reset();
		GameDataController first = newGameDataController();
		first.saveSessionStats(120, 30, 90, 2, 1, 0, 0, 1);

		Host.reset();
		GameDataController second = newGameDataController();
		second.load();

		Assert.Equal(120, second.MaxScore);
		Assert.Equal(30, second.MaxCoins);
		Assert.Equal(90, second.MaxMeters);
		Assert.Equal(30, second.Coins);
		Assert.Equal(1, second.data.maxMagnet);
	}
}
