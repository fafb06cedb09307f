/*
 * Spawns pooled coins and power-ups on level tiles, keeps them in one list that is updated every
 * frame and returned to the pool on reset, and awards coins by stage when a coin is collected.
 * createItem stores its arguments in private fields that the add helpers then read, so those
 * helpers only work when reached through it. addItems picks random rows of a new block and passes
 * each attempt to checkTypeLocation, which checks placement and calls createItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemController : Controller
{

	#region PUBLIC_STUFF
	/// <summary>
	/// Only COIN and POWER_UP lie below COUNT, so addItems picks only those two; the values above
	/// COUNT must be asked for directly through createItem.
	/// </summary>
	public enum Type
	{
		COIN		= 0, 
		POWER_UP 	= 1, 
		COUNT 		= 2, 
		UNASSIGNED = 3, 
		POWER_UP_FILLER = 4, 
		POWER_UP_MAGNET = 5,
		POWER_UP_SPEED = 6
	}
	
	public List<GameElement> items = new List<GameElement>();
	/// <summary>
	/// Chance, for each row index y in addItems, of trying to place an item there; it is read at
	/// indexes 0 to BLOCK_SIZE-1.
	/// </summary>
	public List<float> floorProbs = new List<float>();
	/// <summary>
	/// Compared with a tile's location z, so addItems places power-ups only from slice 70 onward.
	/// </summary>
	public int distanceInLocationUnitsToStartCreatingPowerUps = 70;
	
	#endregion // PUBLIC_STUFF
	
	
	#region PRIVATE_STUFF
	private const float pathHeight = 3;
	private const float pathHoleHeight = 6;
	
	GameObject item;
	
	/// <summary>
	/// Set by createItem before it dispatches, and read by the helpers when they position the item.
	/// </summary>
	private ItemController.Type type;
	private Tile tile;
	private Coin.CoinSize coinSize;		
	
	#endregion // PRIVATE_STUFF
	
	public bool createItem(ItemController.Type type, Tile tile, Coin.CoinSize coinSize = Coin.CoinSize.BIG)
	{
		if(tile == null || tile.type == Tile.Type.COUNT) return false;
		
		this.type = type;
		this.tile = tile;
		this.coinSize = coinSize;		
		
		switch(type)
		{
			case ItemController.Type.COIN:
				addCoin();
				break;
			case ItemController.Type.POWER_UP:
				addPowerUp();
				break;
			
			case ItemController.Type.POWER_UP_FILLER:
				addPowerUpByName("Filler");
				break;
			case ItemController.Type.POWER_UP_MAGNET:
				addPowerUpByName("Magnet");
				break;
			case ItemController.Type.POWER_UP_SPEED:
				addPowerUpByName("Speed");
				break;
		}
		
		// Success is judged from the shared item field, which holds the last object taken from the
		// pool.
		if(item == null)
			return false;
		
		tile.isEmpty = false;
		
		return true;
	}
	
	private void addPowerUp()
	{
		// Unity's integer Random.Range excludes its upper bound, so COUNT itself is never picked.
		PowerUp.Type powerUpType = (PowerUp.Type) Random.Range((int) PowerUp.Type.FILLER, (int) PowerUp.Type.COUNT);
		switch(powerUpType)
		{
			case PowerUp.Type.FILLER:
				item = PoolController.Instance.getInstanceByName("GamePlay", "Filler");
			break;
			
			case PowerUp.Type.MAGNET:
				item = PoolController.Instance.getInstanceByName("GamePlay", "Magnet");
			break;		
			
			case PowerUp.Type.SPEED:
				item = PoolController.Instance.getInstanceByName("GamePlay", "Speed");
			break;		
		}
		
		item.transform.position = locateItem(type, tile);
		item.transform.parent = this.transform;
			
		items.Add(item.GetComponent<GameElement>());
	}
	
	private void addPowerUpByName(string powerUpName)
	{				
		item = PoolController.Instance.getInstanceByName("GamePlay", powerUpName);
		item.transform.position = locateItem(type, tile);
		item.transform.parent = this.transform;
			
		items.Add(item.GetComponent<GameElement>());
	}
	
	private void addCoin()
	{
		int currentStage = GameController.Instance.stageController.currentStage;
		
		// Stages 0-2 always give yellow, stages 3-5 give yellow or red evenly, and stage 6 and up
		// gives yellow, red or blue with equal odds.
		if(currentStage >= 0 && currentStage < 3)
		{
			addCoinPair(Coin.CoinColor.YELLOW, coinSize);
		}
		else if(currentStage >= 3 && currentStage < 6)
		{
			int rand = Random.Range(0, 2);
			if(rand == 1) 
				addCoinPair(Coin.CoinColor.YELLOW, coinSize);
			else
				addCoinPair(Coin.CoinColor.RED, coinSize);
		}
		else if(currentStage >= 6)
		{
			int rand = Random.Range(0, 3);
			if(rand == 1) 
				addCoinPair(Coin.CoinColor.YELLOW, coinSize);
			else if(rand == 2)
				addCoinPair(Coin.CoinColor.RED, coinSize);
			else
				addCoinPair(Coin.CoinColor.BLUE, coinSize);
		}
	}
	
	private void addCoinPair(Coin.CoinColor coinColor, Coin.CoinSize coinSize)
	{
		// Each coin request makes two coins, a quarter tile before and a quarter tile after the
		// located point.
		item = PoolController.Instance.getInstanceByName("GamePlay", "Coin", this.transform, locateItem(type, tile) - getCoinOffsetPosition());
		Coin c = item.GetComponent<Coin>();
		c.setCoinColor(coinColor);
		c.setCoinSize(coinSize);
		items.Add(c);
		
		item = PoolController.Instance.getInstanceByName("GamePlay", "Coin", this.transform, locateItem(type, tile) + getCoinOffsetPosition());
		c = item.GetComponent<Coin>();
		c.setCoinColor(coinColor);
		c.setCoinSize(coinSize);
		items.Add(c);			
	}
	
	private Vector3 getCoinOffsetPosition()
	{
		// With tileLenght 10 this is 2.5 units forward, so the two coins sit 5 units apart.
		return Vector3.forward * Level.tileLenght / 4;
	}
	
	public Vector3 locateItem(ItemController.Type type, Tile tile)
	{		
		Vector3 pos = Vector3.zero;
		
		if(type == ItemController.Type.COIN)
		{
			// With pathHeight 3, coins rise +3 over FLOOR, +6 over HOLE, +6 over RAMP1 and +12
			// over RAMP2; other tile types leave the origin.
			if(tile.type == Tile.Type.HOLE)
			{
				pos = tile.transform.position + Vector3.up * pathHoleHeight;
			}
			else if(tile.type == Tile.Type.RAMP1)
			{
				pos = tile.transform.position + Vector3.up * pathHeight * 2;					
			}
			else if(tile.type == Tile.Type.RAMP2)
			{
				pos = tile.transform.position + Vector3.up * pathHeight * 4;					
			}				
			else if(tile.type == Tile.Type.FLOOR)
			{
				pos = tile.transform.position + Vector3.up * pathHeight;					
			}
		}
		
		else if(type == ItemController.Type.POWER_UP || type == ItemController.Type.POWER_UP_FILLER || type == ItemController.Type.POWER_UP_MAGNET || type == ItemController.Type.POWER_UP_SPEED)
		{
			pos = tile.transform.position;
		}		
	
		return pos;
	}
	
	public void addItems(Tile tile)
	{	
		for(int y = 0; y < Level.BLOCK_SIZE; y++)
		{				
			ItemController.Type type = (ItemController.Type) Random.Range((int) ItemController.Type.COIN, (int) ItemController.Type.COUNT);
			
			// A row is skipped when the roll is above its probability, so floorProbs[y] of 0.3
			// gives a 30% chance to go on.
			if(Random.Range(0.0f, 1.0f) > floorProbs[y])
				continue;
			
			// A random column in row y, one slice before the given tile; after addBlock that tile
			// is in the block's last slice, so this is the middle slice.
			Tile rowTile = GameController.Instance.level.getTile(Random.Range(0,Level.BLOCK_SIZE), y, tile.location.z - 1);
			
			if(!checkTypeLocation(type, rowTile))
			{
				// A failed power-up attempt falls back to coins half of the time; a failed coin
				// attempt is dropped.
				if(type != ItemController.Type.COIN && Random.Range(0,2) > 0)
					checkTypeLocation(ItemController.Type.COIN, rowTile);
			}
		}
	}
	
	private bool checkTypeLocation(ItemController.Type type, Tile tile)
	{
		if(type == ItemController.Type.COIN)
		{
			// When this tile or either neighbour along the path is floor, coins go on all three,
			// and each createItem makes a pair, so up to six small coins.
			if(tile.type == Tile.Type.FLOOR || tile.prevTile.type == Tile.Type.FLOOR || tile.nextTile.type == Tile.Type.FLOOR)
			{	
				createItem(Type.COIN, tile, Coin.CoinSize.SMALL);
				createItem(Type.COIN, tile.prevTile, Coin.CoinSize.SMALL);
				createItem(Type.COIN, tile.nextTile, Coin.CoinSize.SMALL);
				return true;
			}
		}
		else if(type == ItemController.Type.POWER_UP)
		{
			// A power-up needs a floor tile and the distance threshold; addPowerUp ignores the
			// coin size.
			if(checkChestLocation(type, tile) && tile.location.z >= distanceInLocationUnitsToStartCreatingPowerUps)
			{
				createItem(ItemController.Type.POWER_UP, tile, Coin.CoinSize.SMALL);
				return true;
			}
		}
		
		return false;
	}
	
	private bool checkChestLocation(ItemController.Type type, Tile tile)
	{
		if(tile.type == Tile.Type.FLOOR) return true;
			
		return false;
	}
	
	public override void update()
	{	
		for(int i=0; i<items.Count; i++)
		{
			items[i].update();
		}
	}
	
	public override void reset()
	{	
		for(int i=0; i<items.Count; i++)
		{
			PoolController.Instance.pushElement(items[i].gameObject);
		}
		items.Clear();
	}
	
	/// <summary>
	/// Awards 1, 3 or 5 coins for stages 0-2, 3-5 and 6 and up; a negative stage awards nothing.
	/// </summary>
	public void colledtedItem(Coin coin)
	{
		destroyItem(coin);
		
		int currentStage = GameController.Instance.stageController.currentStage;
		
		if(currentStage >= 0 && currentStage < 3)
		{
			GameController.Instance.playerController.addCoins(1);
		}
		else if(currentStage >= 3 && currentStage < 6)
		{
			GameController.Instance.playerController.addCoins(3);
		}
		else if(currentStage >= 6)
		{
			GameController.Instance.playerController.addCoins(5);
		}
	}
	
	public void destroyItem(GameElement item)
	{
		PoolController.Instance.pushElement(item.gameObject);
		items.Remove(item);
	}
}
