/*
 * Holds the name of a path data asset and loads it from Resources on request.
 */
using UnityEngine;

public class Builder : MonoBehaviour {

	public bool init = false;
	public string currentPathDataName;
	public int blocksNum = 3;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	public PathData getCurrentPathData()
	{
		// Returns null when no asset has that name or it is not PathData.
		return Resources.Load("Data/Assets/PathData/" + currentPathDataName) as PathData;
	}
}
