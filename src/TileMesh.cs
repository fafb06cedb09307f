/*
 * Game element that only holds a reference to a mesh object.
 */
using UnityEngine;

public class TileMesh : GameElement {

	public GameObject mesh;

	void Start () {
	
	}
	void Update () {
	
	}
}
