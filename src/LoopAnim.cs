using UnityEngine;

public class LoopAnim : MonoBehaviour {
	public int startFrame = 0;
	public int colCount = 4;
	public int rowCount = 4;
	public int fps = 10;

	public int totalCells = 4;
	private int rowNumber = 0;
	private int colNumber = 0;
	
	private Vector2 offset = new Vector2();
	
	private float startTime;
	public int index;
	
	public int xIndex;
	public int yIndex;
	
	public bool nextFrame;

	// Use this for initialization
	void Start () {
	}

	void Update () 
	{
		onNextFrame();
		if(Input.GetKeyDown(KeyCode.Alpha5))
		{
			onNextFrame();
		}
	}
	
	public void onNextFrame()
	{
		// startTime is never set, so this counts from load time. For example, at fps 10 and 1.26
		// s, 12.6 plus 0.5 gives 13, and 13 % 4 gives 1.
		index = (int)((Time.time - startTime) * fps + 0.5f) % totalCells;
		
		xIndex = index % colCount;
		yIndex = index / colCount;
		
		offset.x = xIndex * (1.0f/colCount);
		// Rows are counted upward from the texture's bottom edge.
		offset.y = yIndex * (1.0f/rowCount);
		
		Debug.Log(xIndex + " | " + (1.0f/colCount));
		
		renderer.material.SetTextureOffset ("_MainTex", offset);
		
		// The next call overwrites index from the clock, so this increment is not kept.
		index++;
	}
}
