/*
 * Draws a scene-view grid of three floors, each split into 3 by 3 tiles and centred on the
 * object's local origin.
 */
using UnityEngine;

public class ParametricWorld : MonoBehaviour
{
	public float floorHeight = 12.0f;
	public float tileWidth = 4.0f;
	public float tileLenght = 10.0f;

	private Color gizmoColor = Color.black;

	private void OnDrawGizmos ()
	{
				
		// Starting one and a half tiles back on each axis centres the grid: with the defaults, x
		// runs from -6 to 6 and z from -15 to 15.
		Vector3 lowerbound = new Vector3 (-tileWidth * 1.5f, 0, -tileLenght * 1.5f);
		Gizmos.color = gizmoColor;
		for (int i = 0; i < 3; ++i) {
			Vector3 yOffset = Vector3.up * i * floorHeight;
			// Four lines per axis bound three cells; floors sit at y 0, 12 and 24 with the default
			// floorHeight.
			for (int j = 0; j <= 3; ++j) {
				Vector3 xOffset = Vector3.right * j * tileWidth;
				Vector3 zOffset = Vector3.forward * j * tileLenght;
				Gizmos.DrawLine (xOffset + lowerbound + yOffset, xOffset + (Vector3.forward * tileLenght * 3) + lowerbound + yOffset);
				Gizmos.DrawLine (zOffset + lowerbound + yOffset, zOffset + (Vector3.right * tileWidth * 3) + lowerbound +yOffset);
			}
		}
				
		
	}
}
