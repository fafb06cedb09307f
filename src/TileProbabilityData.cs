/*
 * Picks a tile type for a difficulty by testing one random draw against thresholds in order.
 */
using UnityEngine;

public class TileProbabilityData : ScriptableObject 
{
	public Tile.Difficulty difficulty;
	public float floorProb;
	public float rampProb;
	public float holeProb = 1.0f;
	

	public Tile.Type getRandom()
	{
		float rand = Random.Range(0.0f, 1.0f);
		// Thresholds are checked in turn, not summed, so with the default holeProb of 1.0 every
		// draw returns HOLE.
		if (rand >= 0.0f && rand <= holeProb)
			return Tile.Type.HOLE;
		else if (rand >= 0.0f && rand <= floorProb)
			return Tile.Type.FLOOR;
		else if (rand >= 0.0f && rand <= rampProb)
			return Tile.Type.RAMP1;
		return Tile.Type.FLOOR;
	}
}
