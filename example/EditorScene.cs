/*
 * The level editor's scene (the argument "editor"), built in code as Unity's editor would hold it:
 * a LevelEditor with the PrimeTiles and GamePlay prefabs it loads, a Builder with a PathData
 * registered under Data/Assets/PathData/, and the objects whose gizmos the editor draws, with their
 * fields wired. Art is a blank placeholder. BuilderInspector plays the editor's inspector button:
 * `click Builder addCustomPath Ramp` lays that PathData after the last row.
 */
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class EditorScene
{
	public static void build()
	{
		Host.reset();
		Host.loading = true;
		prefabs();
		path();
		scene();
		Host.load();
	}

	static void prefabs()
	{
		foreach (string name in new[] { "Floor", "Ramp1", "Ramp2", "Hole", "Random" })
			prefab("PrimeTiles/" + name, mesh(name, null));

		coin();
		foreach (string name in new[] { "Filler", "Speed", "Magnet", "LevelEditorTrigger" })
			prefab("GamePlay/" + name, mesh(name, null));
	}

	/// <summary>
	/// A block as the editor saves it, one item and one trigger for each tile: a ramp from the
	/// ground up to the first floor, a big coin on its landing, a magnet beside it and a tutorial
	/// trigger at its foot.
	/// </summary>
	static void path()
	{
		PathData d = ScriptableObject.CreateInstance<PathData>();
		d.name = "Ramp";
		d.tiles = new List<CustomPathTile>();
		d.items = new List<CustomPathItem>();
		d.triggers = new List<CustomPathTriggers>();
		d.blocksNum = 1;
		for (int z = 0; z < 3; z++)
			for (int y = 0; y < Level.BLOCK_SIZE; y++)
				for (int x = 0; x < Level.BLOCK_SIZE; x++)
				{
					bool centre = x == 1;
					Tile.Type type = y == 0 ? (centre && z == 0 ? Tile.Type.RAMP1 : centre && z == 1 ? Tile.Type.RAMP2 : Tile.Type.FLOOR) : y == 1 && centre && z == 2 ? Tile.Type.FLOOR : Tile.Type.HOLE;
					ItemController.Type item = y == 1 && centre && z == 2 ? ItemController.Type.COIN : y == 0 && x == 0 && z == 1 ? ItemController.Type.POWER_UP_MAGNET : ItemController.Type.UNASSIGNED;
					d.tiles.Add(new CustomPathTile(x, y, z, type));
					d.items.Add(new CustomPathItem(x, y, z, item, Coin.CoinSize.BIG));
					d.triggers.Add(new CustomPathTriggers(x, y, z, y == 0 && centre && z == 0 ? LevelTrigger.triggerType.TUTORIAL : LevelTrigger.triggerType.UNASSIGNED));
				}
		Resources.register("Data/Assets/PathData/" + d.name, d);
	}

	static void scene()
	{
		GameObject cameraObject = obj("Main Camera", null, new Vector3(0, 8.5f, -9));
		cameraObject.tag = "MainCamera";
		add<Camera>(cameraObject);

		LevelEditor levelEditor = add<LevelEditor>(obj("LevelEditor"));
		GameObject builderObject = obj("Builder");
		Builder builder = add<Builder>(builderObject, b => b.currentPathDataName = "Ramp");
		add<BuilderInspector>(builderObject, i => { i.builder = builder; i.levelEditor = levelEditor; });

		add<DrawHandler>(obj("DrawHandler", null, new Vector3(0, 2, -5)));
		add<ParametricWorld>(obj("ParametricWorld"));
		GameObject fade = obj("FadeController");
		add<FadeController>(fade, f =>
		{
			f.restPosition = obj("Rest", fade.transform, new Vector3(-10, 0, 0));
			f.showPosition = obj("Show", fade.transform, Vector3.zero);
			f.exitPosition = obj("Exit", fade.transform, new Vector3(10, 0, 0));
		});

		CharController runner = add<CharController>(obj("Char", null, new Vector3(0, 0, 20)));
		GameObject lava = obj("Lava", null, new Vector3(0, -30, 0));
		LavaController lavaController = add<LavaController>(obj("LavaController"), l => { l.lava = lava; l.ySpeed = 1; });
		add<LavaGizmo>(obj("LavaGizmo"), g =>
		{
			g.charController = runner;
			g.lavaController = lavaController;
			g.lavaObject = lava;
			g.step = 2;
		});

		GameObject levelObject = obj("Level");
		obj("Sensors", levelObject.transform);
		Level level = add<Level>(levelObject);
		add<Tile>(obj("Tile", null, new Vector3(0, 0, 30)), t => { t.level = level; t.difficulty = Tile.Difficulty.MID; });
	}
}

/// <summary>
/// The Builder's inspector button, which Unity's editor plays: names the PathData, has the
/// LevelEditor ready its prefabs and lists, and lays that PathData after the last row.
/// </summary>
public class BuilderInspector : MonoBehaviour
{
	public Builder builder;
	public LevelEditor levelEditor;

	void addCustomPath(string pathDataName)
	{
		builder.currentPathDataName = pathDataName;
		PathData pathData = builder.getCurrentPathData();
		if (pathData == null)
		{
			Debug.Log("no PathData named " + pathDataName);
			return;
		}
		levelEditor.init();
		levelEditor.addCustomPath(pathData);
	}
}
