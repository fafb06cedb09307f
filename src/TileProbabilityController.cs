/*
 * Picks a random tile type from per-difficulty probabilities, using the difficulty's enum value as
 * the index into the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TileProbabilityController : Controller
{
    public List<TileProbabilityData> tileProbabilityList = new List<TileProbabilityData>();

    public Tile.Type getTileTypeByDifficulty(Tile.Difficulty difficulty)
    {
        TileProbabilityData td = tileProbabilityList[(int)difficulty];
        float rand = UnityEngine.Random.Range(0, 1f);

        // With floor 0.6 and ramp 0.3, a roll of 0.75 gives a ramp and 0.95 gives a hole.
        if (rand <= td.floorProb)
        {
            return Tile.Type.FLOOR;
        }
        else if (rand < td.rampProb + td.floorProb)
        {
            return Tile.Type.RAMP1;
        }
        else
        {
            return Tile.Type.HOLE;
        }
        
    }



}
