/*
 * Scenery wall element that keeps a reference to its mesh's material.
 */
using UnityEngine;

public class EnvWall : GameElement
{
	public GameObject mesh;

	public Material meshMaterial;

	void Start ()
	{
		meshMaterial = mesh.renderer.material;

	}

	public void setMaterial(Material mat)
	{
		meshMaterial = mat;
	}

}
