/*
 * Power-up that lays small coins ahead of the character over a 3x3 grid of tiles, one coin per
 * interval. reset finds the first tile at least two tiles past the character and moves to its
 * centre slice. Each update works out how many intervals have passed and adds that many coins.
 * nextTile walks the nine cells of a slice from the lower row to the upper row, left to right.
 * After every ninth cell, addCoin steps to the next slice and ends the power-up after numSlices
 * slices.
 */
using UnityEngine;
using System.Collections.Generic;

public class Filler : PowerUp {
	private int currentSlice;
	private float currentTime;
	private Tile initTile;
	private Tile currentTile;
	private int tileIndex;

	public int numSlices = 10;
	public float interval = 0.15f;
	private List<GameObject> particleSystems = new List<GameObject>();

	public override void init() {
		base.init();
		duration = 2;
		type = Type.FILLER;
	}

	public override void reset() {
		base.reset();
		// Character z in tile units plus two. For example, z 47 with tile length 10 gives 4+2=6.
		int charZ = (int)(GameController.Instance.charController.transform.position.z / Level.tileLenght) + 2;
		initTile = GameController.Instance.level.firstTile;
		// Walks the level's tile chain forward from the first tile.
		while(initTile.location.z < charZ) {
			initTile = initTile.nextTile;
		}
		initTile = initTile.level.getCenterSliceTile(initTile);
		currentTime = Time.timeSinceLevelLoad;
		currentSlice = 0;
		tileIndex = 0;
	}

	public override void update() {
		if(currentTime + interval < Time.timeSinceLevelLoad) {
			// Catches up on skipped intervals. For example, 0.4 s at interval 0.15 gives 2 coins,
			// and the leftover 0.1 s is dropped when currentTime is reset to now.
			int iter = (int)((Time.timeSinceLevelLoad - currentTime) / interval);
			for(int i = 0; i < iter; i++) {
				addCoin();
			}
			currentTime = Time.timeSinceLevelLoad;
		}
	}

	private void addCoin() {
		if(tileIndex == 0) {
			currentSlice++;
			// Past the last slice, the power-up ends before placing anything.
			if(currentSlice > numSlices) {
				finish();
				return;
			}
			if(initTile.nextTile != null) {
				initTile = initTile.nextTile;
			} else {
				initTile = initTile.upperTile.nextTile;
			}
		}
		currentTile = nextTile();
		addCoin(currentTile);
	}

	private void addCoin(Tile tile) {
		// Particles are added only when the item controller reports that the coin was created.
		bool success = GameController.Instance.itemController.createItem(ItemController.Type.COIN, tile, Coin.CoinSize.SMALL);
		if(success) {
			Vector3 itemPosition = GameController.Instance.itemController.locateItem(ItemController.Type.COIN, tile);
			GameObject particles = PoolController.Instance.getInstanceByName("PowerUps", "CoinParticles", null, itemPosition);
			particleSystems.Add(particles);
		}
	}

	private Tile nextTile() {
		Tile tile = null;
		switch(tileIndex) {
		case 0:
			tile = initTile.lowerTile.leftTile;
			break;
		case 1:
			tile = initTile.lowerTile;
			break;
		case 2:
			tile = initTile.lowerTile.rightTile;
			break;
		case 3:
			tile = initTile.leftTile;
			break;
		case 4:
			tile = initTile;
			break;
		case 5:
			tile = initTile.rightTile;
			break;
		case 6:
			tile = initTile.upperTile.leftTile;
			break;
		case 7:
			tile = initTile.upperTile;
			break;
		case 8:
			tile = initTile.upperTile.rightTile;
			break;
		}
		// Wraps through 0..8, so the ninth call brings addCoin back to its slice-advance step.
		tileIndex++;
		tileIndex %= 9;
		return tile;
	}

	public override void finish() {
		base.finish();
		// Iterates backwards so that RemoveAt does not shift entries not yet visited.
		for(int i = particleSystems.Count - 1; i >= 0; i--) {
			PoolController.Instance.pushElement(particleSystems[i]);
			particleSystems.RemoveAt(i);
		}
	}
}
