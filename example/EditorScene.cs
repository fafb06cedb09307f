/*
 * The level editor's scene (the argument "editor").
 */
using UnityEngine;

public static class EditorScene
{
	public static void build()
	{
		Host.reset();
		Host.load();
	}
}
