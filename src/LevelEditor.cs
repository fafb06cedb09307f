/*
 * Builds and removes a level grid of TileEditor child objects, three tiles across (x 0-2), three
 * floors high (y 0-2), in rows along z. addBlock appends 27-tile blocks after lastTile,
 * addCustomPath appends PathData tiles after it, and removeBlock deletes slices from the front by
 * walking the tiles' prevTile and neighbour links. tilesDictionary, keyed by TileLocation hash,
 * serves the lookups through getTile. In edit mode keys rebuild, extend or trim the grid; init
 * must run before any of this so the lists and prefabs exist.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class LevelEditor : GameElement {

	public List<TileEditor> tiles;
	public Dictionary<int, TileEditor> tilesDictionary;

	public TileEditor lastTile;
	public TileEditor firstTile;

	public bool isBuilder;

	public UnityEngine.Object floorPrefab;
	public UnityEngine.Object ramp1Prefab;
	public UnityEngine.Object ramp2Prefab;
	public UnityEngine.Object holePrefab;
	public UnityEngine.Object randomPrefab;
	public UnityEngine.Object randomFloorHolePrefab;

	public UnityEngine.Object coinPrefab;
	public UnityEngine.Object bigCoinPrefab;
	public UnityEngine.Object hugeCoinPrefab;
	public UnityEngine.Object fillerPowerUpPrefab;
	public UnityEngine.Object speedPowerUpPrefab;
	public UnityEngine.Object magnetPowerUpPrefab;

	public UnityEngine.Object triggerPrefab;

	public int index;

	public float floorHeight = 12;
	public float tileWidth = 4;
	public float tileLenght = 10;
	
	/// <summary>
	/// Loads the prefabs from Resources and creates the collections only when missing, so calling
	/// it again keeps the existing tiles.
	/// </summary>
	public override void init () {

		floorPrefab = Resources.Load("Prefabs/PrimeTiles/Floor");
		ramp1Prefab = Resources.Load("Prefabs/PrimeTiles/Ramp1");
		ramp2Prefab = Resources.Load("Prefabs/PrimeTiles/Ramp2");
		holePrefab = Resources.Load("Prefabs/PrimeTiles/Hole");
		randomPrefab = Resources.Load("Prefabs/PrimeTiles/Random");

		coinPrefab = Resources.Load("Prefabs/GamePlay/Coin");
		fillerPowerUpPrefab = Resources.Load("Prefabs/GamePlay/Filler");
		speedPowerUpPrefab = Resources.Load("Prefabs/GamePlay/Speed");
		magnetPowerUpPrefab = Resources.Load("Prefabs/GamePlay/Magnet");

		triggerPrefab = Resources.Load("Prefabs/GamePlay/LevelEditorTrigger");

		if( tiles == null)
		{
			tiles = new List<TileEditor>();
		}

		if(tilesDictionary == null)
		{
			tilesDictionary = new Dictionary<int, TileEditor>();
		}
	}
	
	void Update () {

		// R rebuilds three blocks, Space appends ten blocks (30 rows), Backspace trims ten rows
		// from the front, F logs a neighbour of the centre tile at row 11.
		if(Input.GetKeyDown(KeyCode.R))
		{
			cleanUp();
			randomize(3);
		}

		if(Input.GetKeyDown(KeyCode.Space))
		{
			addBlock(10);
		}

		if(Input.GetKeyDown(KeyCode.Backspace))
		{
			removeBlock(10);
		}

		if(Input.GetKeyDown(KeyCode.F))
		{
			Debug.Log(getTile(new TileLocation(1,1,11)).lowerTile.leftTile );
		}
	}

	/// <summary>
	/// Amount counts blocks of three rows, not single rows.
	/// </summary>
	public void fill(int amount)
	{
		addBlock(amount);
	}

	public void randomize(int amount)
	{
		addBlock(amount);
	}

	/// <summary>
	/// Shifts every path tile past the current last row, e.g. last tile at z 5 puts path row 0 at z
	/// 6.
	/// </summary>
	public void addCustomPath( PathData customPath )
	{ 
		int lastTileIdx;
		if( lastTile == null)
			lastTileIdx = 0;
		else lastTileIdx = lastTile.location.z + 1;

		for( int i = 0; i < customPath.tiles.Count ; ++i )
		{
			CustomPathTile tile = customPath.tiles[i];
			// items and triggers must be at least as long as tiles, as they share the index.
			CustomPathItem item = customPath.items[i];
			CustomPathTriggers trigger = customPath.triggers[i];

			addTileEditor( tile.location.x, tile.location.y, tile.location.z + lastTileIdx, tile.type, item.type, item.coinSize, trigger.type);
		}
	}

	/// <summary>
	/// Uses DestroyImmediate so the tiles also go in edit mode; entries already destroyed come back
	/// as null and are skipped.
	/// </summary>
	public override void cleanUp()
	{
		if(tiles == null)
			return;

		for( int i = tiles.Count - 1 ; i >= 0  ; --i )
		{
			if(tiles[i] != null)
			{
				DestroyImmediate(tiles[i].gameObject);
			}
		}
		// Resets lastTile so the next block starts again at row 0.
		tiles.Clear();
		tilesDictionary.Clear();
		lastTile = null;
	}

	/// <summary>
	/// Each block adds rows index to index+2; the last tile made is (2,2,index+2), so blocks follow
	/// on, e.g. rows 0-2 then 3-5.
	/// </summary>
	void addBlock(int amount)
	{
		for( int i = 0 ; i < amount ; ++i )
		{
			// Read once per block; addFloor uses this field for all three floors.
			if(lastTile == null)
				index = 0;
			else index = lastTile.location.z + 1;
			for( int j = 0 ; j < 3 ; ++j )
			{
				addFloor(j);
			}
		}
	}

	void addFloor(int y)
	{
		for( int i = index ; i < index + 3 ; ++i )
		{
			addCrossTile(y,i);
		}	
	}

	void addCrossTile(int y, int z)
	{
		for( int i = 0 ; i < 3 ; ++i )
		{
			addTileEditor(i, y, z);
		}
	}

	/// <summary>
	/// level is set before init so the tile can reach this editor while it sets up; each new tile
	/// becomes lastTile.
	/// </summary>
	void addTileEditor(int x, int y, int z, Tile.Type type = Tile.Type.UNASSIGNED , ItemController.Type itemType = ItemController.Type.UNASSIGNED , Coin.CoinSize coinSize = Coin.CoinSize.SMALL , LevelTrigger.triggerType triggerType = LevelTrigger.triggerType.UNASSIGNED)
	{
		GameObject gObj = new GameObject ();
		gObj.name = "Tile_" +x+"."+y+"."+z;
		gObj.transform.parent = gameObject.transform;
		TileEditor t = gObj.AddComponent("TileEditor") as TileEditor;      
		t.level = this;
		t.init(x,y,z,type,itemType,coinSize,triggerType);
		if(firstTile == null) firstTile = t;
		tiles.Add(t);
		lastTile = t;			
	}

	/// <summary>
	/// Needs firstTile and a tile at the same x and y amount rows ahead, e.g. 10 from row 0 keeps
	/// row 10 as new first and removes the slices behind it.
	/// </summary>
	void removeBlock(int amount)
	{
		TileLocation location = new TileLocation(firstTile.location.x, firstTile.location.y, firstTile.location.z);
		location.z += amount;
		TileEditor newFirst = getTile(location);
		removeSlice(newFirst.prevTile);
		removeTile(firstTile);
		firstTile = newFirst;

	}

	/// <summary>
	/// Recurses backwards through prevTile first, so every earlier reachable slice goes, then
	/// removes the centre and its eight neighbours in this slice.
	/// </summary>
	void removeSlice(TileEditor t)
	{
		if(t == null)
		{			
			return;
		}
		t = getCenterSliceTile(t);
		removeSlice(t.prevTile);
		removeTile(t.lowerTile.leftTile);
		removeTile(t.upperTile.leftTile);
		removeTile(t.leftTile);
		removeTile(t.upperTile.rightTile);
		removeTile(t.lowerTile.rightTile);
		removeTile(t.rightTile);
		removeTile(t.upperTile);
		removeTile(t.lowerTile);
		removeTile(t);

	}

	/// <summary>
	/// Removes the tile from the list and dictionary and destroys its object at once, as edit mode
	/// requires.
	/// </summary>
	void removeTile(TileEditor t)
	{
		if(t == null)
		{
			return;
		}

		tiles.Remove(t);
		tilesDictionary.Remove(t.location.GetHashCode());
		DestroyImmediate(t.gameObject);
	}

	/// <summary>
	/// Returns the centre tile (1,1) of the same row, skipping the lookup when t already is that
	/// tile.
	/// </summary>
	TileEditor getCenterSliceTile(TileEditor t)
	{
		if(t.location.GetHashCode() == new TileLocation(1,1,t.location.z).GetHashCode())
		{
			return t;
		}
		return getTile(new TileLocation(1,1,t.location.z));
	}

	/// <summary>
	/// Returns null when no tile is stored under that location's hash.
	/// </summary>
	public TileEditor getTile(TileLocation tileLocation)
	{
		if (tilesDictionary.ContainsKey(tileLocation.GetHashCode()))
		{
			return tilesDictionary[tileLocation.GetHashCode()];
		}
		return null;
	}
}
