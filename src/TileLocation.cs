/*
 * Serializable integer grid position of a tile that can be reassigned in place through locate and
 * prints as x.y.z.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TileLocation
{
	public int x;
	public int y;
	public int z;

	public TileLocation (int x, int y, int z)
	{
        this.x = x;
        this.y = y;
        this.z = z;
	}

    public void locate(int x, int y, int z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public override int GetHashCode()
    {
        // The hash weights z by 100 and y by 10, so (1, 2, 3) gives 321.
        return x + y * 10 + z * 100;
    }

    public override string ToString()
    {
        return string.Empty + x + "." + y + "." + z;
    }
}
