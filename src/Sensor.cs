/*
 * Game element that carries a single block size setting, defaulting to three.
 */
using UnityEngine;

public class Sensor : GameElement {
	
	public int blockSize = 3;
}
