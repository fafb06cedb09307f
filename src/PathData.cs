/*
 * Asset that stores a stage's tile, item and trigger lists with its difficulty and block count; it
 * holds data only.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Path data.
/// 
/// This class holds all the information needed to create a prefab.
/// Should be easily extensible to more complex ways of predifining stages.
/// 
/// </summary>
public class PathData : ScriptableObject {
	
	public List<CustomPathTile> tiles;
	public List<CustomPathItem> items;
	public List<CustomPathTriggers> triggers;
	public Tile.Difficulty difficulty;
	public int blocksNum;
}
