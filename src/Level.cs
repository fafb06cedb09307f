/*
 * Builds and recycles the running track from pooled tiles laid out in slices of BLOCK_SIZE by
 * BLOCK_SIZE along z, mixing authored path data with generated blocks. For each block, addSection
 * picks a height-raising end section, a generated block with random items, or a random authored
 * block. Each addition places a sensor and recomputes borders of recent slices. firstTile and
 * lastTile bound the live track: removeBlock trims the front, recicle pairs a trim with one new
 * block, and reset clears everything and rebuilds it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One authored item; addDataBlock adds the path offset to location.z before looking up its tile.
/// </summary>
[System.Serializable]
public class CustomPathItem
{
	public ItemController.Type type;
	public TileLocation location;
	public Coin.CoinSize coinSize;
	
	public CustomPathItem(int indexX, int indexY, int indexZ, ItemController.Type type, Coin.CoinSize coinSize)
	{
		this.location = new TileLocation (indexX, indexY, indexZ);
		this.type = type;
		this.coinSize = coinSize;
	}
}

[System.Serializable]
public class CustomPathTile
{
	public Tile.Type type;
	public TileLocation location;
	
	public CustomPathTile (int indexX, int indexY, int indexZ, Tile.Type type)
	{
		this.location = new TileLocation (indexX, indexY, indexZ);
		this.type = type;
	}
}

/// <summary>
/// One authored trigger; addDataBlock spawns only TUTORIAL ones.
/// </summary>
[System.Serializable]
public class CustomPathTriggers
{
	public LevelTrigger.triggerType type;
	public TileLocation location;

	public CustomPathTriggers(int indexX, int indexY, int indexZ, LevelTrigger.triggerType type)
	{
		this.location = new TileLocation(indexX, indexY, indexZ);
		this.type = type;
	}
}

[ExecuteInEditMode]
public class Level : GameElement 
{
	public const int BLOCK_SIZE = 3;
	public const float floorHeight = 12.0f;
	public const float tileWidth = 4.0f;
	public const float tileLenght = 10.0f;
	
	public float heightIncrement = 0.05f;
	public int easyInterval = 40;
	public int midInterval = 80;
	public int hardInterval = 120;
	public int veryHardInterval = 160;
	public float difficultyIncreaseFactor = 40.0f;

	/// <summary>
	/// Chance that a block at unchanged height comes from addBlock instead of authored path data.
	/// </summary>
	public float SECTION_DATA_PROB = 0.35f;	
		
	public List<Tile> tiles;
	public Dictionary<int, Tile> tilesDictionary;
		
	public List<Tile> holeTiles = new List<Tile>();
	public List<Sensor> sensors = new List<Sensor>();
	public List<ActionSensorTrigger> actionSensorTriggers = new List<ActionSensorTrigger>();

	public Material tileHoleMat;
	
	/// <summary>
	/// Most recently added tile; the next block starts one slice past its z.
	/// </summary>
	public Tile lastTile;
	public Tile firstTile;
	public bool isBuilder;
	/// <summary>
	/// Height level given to each new tile; addSection raises it by one for each end section.
	/// </summary>
	public int height;
	
	public GameObject sensorsListObject;
	public GameObject ActionSensorTriggerList;

	/// <summary>
	/// Scratch location shared by getTile and getCenterSliceTile, so every call overwrites it.
	/// </summary>
	private TileLocation location = new TileLocation(0, 0, 0);		
		
	/// <summary>
	/// Set by calcZOffset and read by addFloor as the first z of a generated block.
	/// </summary>
	public int index;
	
	private PathData sectionEndPathData;
	/// <summary>
	/// Next-block height from the previous addSection step; a higher new value brings an end
	/// section.
	/// </summary>
	private int lastCalcHeight;
	
	#region setup
	public override void init()
	{
		sensorsListObject = this.transform.FindChild("Sensors").gameObject;
		
		if(tiles == null)
		{
			tiles = new List<Tile>();
		}
		if(tilesDictionary == null)
		{
			tilesDictionary = new Dictionary<int, Tile>();
		}
	}
	
	public void randomize()
	{
		// An unfinished tutorial starts the track with the tutorial path instead of the start
		// data; five blocks follow either way.
		if(GameController.Instance.tutoController.isTutoCompleted)
		{
	 		addDataBlock(GameController.Instance.customPathController.startData);
		}
		else
		{
			addTuto();
		}
		
		addSection(5);
	}
	
	public void addStageTransitionPath()
	{
		addDataBlock(GameController.Instance.customPathController.stageTransitionPathData);
	}
	
	public void addSection(int blockAmount)
	{		
		// Cria o level e os blocos
		for(int i = 0; i < blockAmount; i++)
		{			
			int nextBlockHeight = calcNextBlockHeight();
			
			// With the default heightIncrement 0.05, a last tile at z 50 gives
			// floor(0.05*(500+30)/12) = 2, so a rise from 1 to 2 inserts an end section.
			if(lastCalcHeight < nextBlockHeight)
			{
				addDataBlock(GameController.Instance.customPathController.getRandomEndSectionPathData());
				height += 1; //Height it's affected by the numbers of sections that bring new height.
			}
			else if(Random.Range(0.0f, 1.0f) < SECTION_DATA_PROB)
			{
				// A generated block gets a sensor over its three slices and random items around
				// its middle slice.
				addBlock();
				addSensor(Level.BLOCK_SIZE);
				GameController.Instance.itemController.addItems(lastTile);
			}
			else
			{
				addDataBlock();
			}
			
			lastCalcHeight = nextBlockHeight;
			
			GameController.Instance.stageController.onLevelAddsBlock();
		}		
	}
	
	private void addBlock()
	{
		calcZOffset();		
		// Rows y 0..2 are filled in order, each across all three slices, so lastTile ends at x 2,
		// y 2 in the final slice.
		for(int i = 0; i < Level.BLOCK_SIZE; i++)
		{
			addFloor(i);
		}
		computeBorders(Level.BLOCK_SIZE);
	}
	
	private void calcZOffset()
	{
		if(lastTile == null)
		{
			index = 0;
		}
		else
		{
			index = lastTile.location.z + 1;
		}
	}
	
	private void addFloor(int y)
	{
		for(int i = index; i < index + Level.BLOCK_SIZE; i++)
		{			
			for(int j = 0; j < Level.BLOCK_SIZE; j++)
			{				
				addNewTile(j,y,i);
			}
		}
	}
	
	private void addNewTile(int x, int y, int z, Tile.Type type = Tile.Type.UNASSIGNED)
	{					
		GameObject tileObj = PoolController.Instance.getInstanceByName("PrimeTiles", "Tile", this.transform);
		
		Tile t = tileObj.GetComponent<Tile>();
		t.level = this;
		t.height = height;
		t.init(x,y,z, type);
		
		// Only the first tile after a reset clears firstTile becomes the new first tile.
		if(firstTile == null)
			firstTile = t;
		
		tiles.Add(t);
		lastTile = t;
	}
	
	private void addSensor(int size)
	{		
		// The sensor sits on the centre tile of the last slice.
		GameObject sensorObj = PoolController.Instance.getInstanceByName("PrimeTiles", "Sensor", sensorsListObject.transform, getCenterSliceTile(lastTile).transform.position);
		Sensor sens = sensorObj.GetComponent<Sensor>();
		sens.blockSize = size;
		sensors.Add(sens);
	}

	/// <summary>
	/// Ads a new section to the level.
	/// </summary>
	public void addDataBlock(PathData pathData = null)
	{
		int index;

		if (lastTile == null)
		{
			index = 0;
		}
		else
		{
			index = lastTile.location.z + 1;
		}

		if(pathData == null)
		{
			pathData = GameController.Instance.customPathController.getRandomPathData();
		}

		// Creates tiles
		for(int i = 0; i < pathData.tiles.Count; i++)
		{
			TileLocation l = pathData.tiles[i].location;
			addNewTile(l.x, l.y, l.z + index, pathData.tiles[i].type);
		}
		
		// Nine tiles make one slice, so 27 authored tiles give 3 slices for borders and sensor
		// size.
		int rowCount = pathData.tiles.Count / (Level.BLOCK_SIZE * Level.BLOCK_SIZE);
		computeBorders(rowCount);
		
		// Creates a sensor
		addSensor(rowCount);
		
		// Creates items
		for(int i = 0; i < pathData.items.Count; i++)
		{
			TileLocation l = pathData.items[i].location;
			// Items are placed only after all of the path's tiles have been added.
			Tile t = getTile(l.x, l.y, l.z + index);
			GameController.Instance.itemController.createItem(pathData.items[i].type, t, pathData.items[i].coinSize);
		}	
		
		// Creates Triggers
		for(int i = 0; i < pathData.triggers.Count; i++)
		{
			if(pathData.triggers[i].type == LevelTrigger.triggerType.TUTORIAL)
			{
				TileLocation l = pathData.triggers[i].location;
				// With l.y 0, height 2, l.z 1 and index 40 the trigger sits at (0, 24, 410).
				GameObject c = PoolController.Instance.getInstanceByName("GamePlay", "TutoLevelTrigger", ActionSensorTriggerList.transform, new Vector3(0.0f, (l.y+height) * Level.floorHeight, (l.z + index) * Level.tileLenght));
				ActionSensorTrigger s = c.GetComponent<ActionSensorTrigger>();
				actionSensorTriggers.Add(s);
			}
			
		}
	}
	
	private void addTuto()
	{
		addDataBlock(GameController.Instance.customPathController.getTutoPathData());
	}
	
	private int calcHeight()
	{
		if(lastTile == null)
		{
			return height = 0;
		}
		// With increment 0.05 a last tile at z 48 gives floor(24/12) = 2; the result is also
		// stored in height.
		float n = heightIncrement * (lastTile.location.z * Level.tileLenght);
		height = (int)Mathf.Floor(n / Level.floorHeight);
		return height;
	}

	private int calcTileHeight(int locationZ)
	{	float n = heightIncrement * (locationZ * Level.tileLenght);
		height = (int)Mathf.Floor(n / Level.floorHeight);
		return height;
	}
	
	private int calcNextBlockHeight()
	{
		if(lastTile == null)
		{
			return 0;
		}
		
		float n = heightIncrement * (lastTile.location.z * Level.tileLenght + 30); // 3 blocos
		return (int)Mathf.Floor(n / Level.floorHeight);
	}
	#endregion
	
	#region behaviour

	private void computeBorders(int amount)
	{
		// Remove bordas dos tiles proximos aos removidos
		Tile t = getCenterSliceTile(lastTile).prevTile;
		for(int i = 0; i < amount; i++)
		{
			if(t == null) 
				break;
			t.lowerTile.rightTile.computeBorders();
			t.lowerTile.leftTile.computeBorders();
			t.lowerTile.computeBorders();
			t.upperTile.rightTile.computeBorders();
			t.upperTile.leftTile.computeBorders();
			t.upperTile.computeBorders();
			t.leftTile.computeBorders();
			t.rightTile.computeBorders();
			t.computeBorders();
			t = t.prevTile;
		}
	}
	
	public void removeBlock(int amount)
	{
		// Moves firstTile forward amount slices in the same column, then removes every slice
		// behind it.
		firstTile = getTile(firstTile.location.x, firstTile.location.y, firstTile.location.z + amount);		
		removeSlice(firstTile.prevTile);

		GameController.Instance.environmentController.onLevelRemovesBlock();
	}
	
	public void removeSlice(Tile t)
	{
		if(t == null) 
			return;
		
		t = getCenterSliceTile(t);
		// Recurses to the oldest slice first, so removal runs front to back and the recursion
		// depth grows with the slices behind t.
		removeSlice(t.prevTile);
		
		removeTile(t.lowerTile.leftTile);
		removeTile(t.lowerTile.rightTile);
		removeTile(t.lowerTile);
		removeTile(t.upperTile.rightTile);
		removeTile(t.upperTile.leftTile);
		removeTile(t.upperTile);
		removeTile(t.leftTile);
		removeTile(t.rightTile);
		removeTile(t);
		
	}
	
	public void removeTile(Tile t)
	{
		tiles.Remove(t);
		tilesDictionary.Remove(t.location.GetHashCode());

		if(t.type == Tile.Type.HOLE)
		{
			holeTiles.Remove(t);
		}
		// Mesh and border go back to the pool and their references are cleared.
		if(t.mesh != null)
		{
			PoolController.Instance.pushElement(t.mesh.gameObject);
			t.mesh = null;
		}
		if(t.border != null)
		{			
			PoolController.Instance.pushElement(t.border);
			t.border = null;
		}
		
		PoolController.Instance.pushElement(t.gameObject);
	}
	
	public void removeSensors()
	{
		// Walks backwards so RemoveAt does not shift entries still to visit.
		for(int i = sensors.Count - 1; i >= 0; i--)
		{			
			PoolController.Instance.pushElement(sensors[i].gameObject);
			sensors.RemoveAt(i);
		}
	}
	
	public void removeActionSensorTriggers()
	{
		for(int i = actionSensorTriggers.Count - 1; i >= 0; i--)
		{			
			PoolController.Instance.pushElement(actionSensorTriggers[i].gameObject);
			actionSensorTriggers.RemoveAt(i);
		}
	}
	
	public void recicle(int size)
	{
		removeBlock(size);
		addSection(1);
	}
	
	#endregion
		
		
	#region filters
	private void preFilters()
	{
	}
	#endregion
	
	#region getters
	public Tile getCenterSliceTile(Tile t)
	{		
		location.locate(1, 1, t.location.z);
		// Skips the dictionary lookup when t already is the centre tile at x 1, y 1.
		if(t.location.GetHashCode() == location.GetHashCode())
		{
			return t;
		}
		
		return getTile(1, 1, t.location.z);	
	}
	
	public Tile getTile(int x, int y, int z)
	{
		location.locate(x, y, z);
		
		int key = location.GetHashCode();
		if(tilesDictionary.ContainsKey(key))
		{
			return tilesDictionary[key];
		}
		
		return null;
	}
	#endregion
	
	
	public override void reset()
	{
		// Recurses back from lastTile through every slice before rebuilding with randomize.
		removeSlice(lastTile);
		removeSensors();
		removeActionSensorTriggers();

		lastTile = null;
		firstTile = null;
		height = 0;
		
		randomize();
	}
	
	public void destroySensor(Sensor s)
	{
		sensors.Remove(s);
		PoolController.Instance.pushElement(s.gameObject);
	}
	
	public void destroyActionSensorTrigger(ActionSensorTrigger s)
	{
		actionSensorTriggers.Remove(s);
		PoolController.Instance.pushElement(s.gameObject);
	}	
	
	public void setHoleTiles(bool newState)
	{
		for(int i=0; i<holeTiles.Count; i++)
		{
			setHoleTile(newState, holeTiles[i]);
		}	
	}
	
	public void setHoleTile(bool newState, Tile t)
	{
		// Turns the hole tile's mesh and its children on or off; setHoleTiles applies this to
		// every tracked hole.
		if(!newState)
		{ 
			t.mesh.gameObject.SetActiveRecursively(false);
		}
		else
		{ 
			t.mesh.gameObject.SetActiveRecursively(true);
		}
	}
}
