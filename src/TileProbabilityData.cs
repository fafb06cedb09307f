/*
 * Picks a tile type for a difficulty by testing one random draw, over the sum of the three
 * probabilities, against their running totals in order.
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
		float rand = Random.Range(0.0f, holeProb + floorProb + rampProb);
		if (rand >= 0.0f && rand <= holeProb)
			return Tile.Type.HOLE;
		else if (rand >= 0.0f && rand <= holeProb + floorProb)
			return Tile.Type.FLOOR;
		else if (rand >= 0.0f && rand <= holeProb + floorProb + rampProb)
			return Tile.Type.RAMP1;
		return Tile.Type.FLOOR;
	}
}
