/*
 * Keeps a queue of pooled scenery walls in step with the level's tiles. Adding a block may spawn a
 * wall 100 units past the last one. Removing a block may return the oldest wall to the pool. Walls
 * are enqueued in depth order, so the front is always the nearest. Wall height is level.height
 * times 12.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// Environment controller.
/// 
/// How this works: 
/// Each wall is of a size of 100 blocks length, so it remains somewhat consistent. 
/// This value might be changed to simulate more move, etc. 
/// 
/// The system works with a lifecycle: 
/// Wall is created calculating the depth of the last one.
/// Then it adds blocks as necessary.
/// </summary>
public class EnvironmentController : Controller
{
	private Level level;
	private Queue<EnvWall> walls = new Queue<EnvWall>();
	private int wallCount = 0;
	private int lastLevelHeight = 0;
	private int blockCount = 0;
	private Vector3 nextPiecePosition;
	private GameObject lastWall;

	void Awake() 
	{
		level = GameController.Instance.level;
	}

	public override void init()
	{


	}

	/// <summary>
	/// With lastWall null, the next wall starts again at depth 0.
	/// </summary>
	public override void reset()
	{
		foreach (EnvWall wall in walls) {
			PoolController.Instance.pushElement(wall.gameObject);
		}

		walls.Clear();

		wallCount = 0;

		blockCount =0;

		lastLevelHeight = 0;

		lastWall = null;

		init ();
	}
	//
	// Whenever a new block is in the pipe, update the environment
	// to see if new walls must be created or deleted.
	public void onLevelAddsBlock()
	{
		//If there is no wall yet,
		if (lastWall == null || checkIfNewWallIsNeeded ()) {
			blockCount=0;
			// If we are going up, then we must always put a specific prefab which
			//has flat walls in order to simulate the continuity of the stairs.
			if (lastLevelHeight < level.height) {
				addWallPieceRandomByName ("EnvWall_Generic_UP");
			} else {
				addWallPieceRandom ();
			}
			// The recursive call checks again against the new wall, adding walls until one lies
			// beyond the last tile; the final pass counts the block.
			onLevelAddsBlock ();
		} else {
			blockCount ++;
		}
		lastLevelHeight = level.height;
	}


	public void onLevelRemovesBlock()
	{
		if (checkIfWallNeedsRemoval ()) {
			removeWallPiece();
		}
	}
	//
	// Until changes are made on Level, we cant make this code more generic
	// so just duplicate some.
	//
	// These functions are basically wrappers on pool controller but with some 
	// features that optimize code for this interaction.
	private void addWallPieceRandomByName(string wallName)
	{
		GameObject g = PoolController.Instance.getInstanceByName ("EnvironemntWallsUp", wallName, transform, new Vector3());
		addWallPiece (g);
	}
	private void addWallPieceRandom()
	{
		GameObject g = PoolController.Instance.getRandomInstance ("EnvironmentWalls", transform, new Vector3());
		addWallPiece (g);
	}

	private float wallLongitude 
	{ 
		// Zero with no wall, so the first is placed at depth 0; after that, depths run 0, 100,
		// 200.
		get { return lastWall != null ? 100.0f : 0.0f;}
	}
	private float lastWallDepth
	{ 
		get {return lastWall != null ? lastWall.transform.position.z : 0.0f; } 
	}
	private float nextPieceDepth
	{ 
		get {return lastWallDepth + wallLongitude; } 
	}

	//
	// Adds a piece, and does all the operations necessary to 
	// do it.
	private void addWallPiece(GameObject g)
	{
		//The deep matters only. height depends on overall data. It will be the last.
		nextPiecePosition.z = nextPieceDepth;
		nextPiecePosition.y = level.height*12;
		g.transform.position = nextPiecePosition;
		lastWall = g;
		EnvWall wall = g.GetComponent<EnvWall>();
		// Each wall takes the stage's current material at spawn time.
		wall.mesh.renderer.material = wall.meshMaterial = GameController.Instance.stageController.currentWallMaterial;
		walls.Enqueue (wall);
		wallCount ++;
	}

	//
	// Removed a wall from the representation.
	//
	private void removeWallPiece()
	{
		EnvWall wall = walls.Peek();
		PoolController.Instance.pushElement(wall.gameObject);
		walls.Dequeue();
	}


	// Helper functions
	//
	// These functions are used to determinate if a wall is needed.
	// Levels are put at 0 depth before they are needed.
	private bool checkIfNewWallIsNeeded()
	{
		// True once the last tile reaches the depth of the newest wall.
		return level.lastTile.gameObject.transform.position.z >= lastWall.gameObject.transform.position.z;
	}
	private bool checkIfWallNeedsRemoval()
	{
		// Needs at least one queued wall, since Peek throws on an empty queue; a wall at z 100
		// goes when the first tile reaches 200.
		return level.firstTile.gameObject.transform.position.z >= walls.Peek().gameObject.transform.position.z+wallLongitude;
	}

}
