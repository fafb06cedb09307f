/*
 * Plays a sprite-sheet animation on the attached renderer by scaling the main texture to one grid
 * cell and moving its offset from cell to cell, driven by a four-state timer. Update dispatches on
 * state. Nothing here calls OnFXStart, so the element waits in the first state until outside code
 * does. OnFXStart loads timeToStart as a countdown, and OnElemStart then starts the frames and
 * loads duration. A one-shot element then counts down to OnDone, while an infinite one keeps
 * calling updateFX until endFX. Start sets the cell size that the offset math depends on.
 */
using UnityEngine;

public class AnimatedSprite : MonoBehaviour 
{
	// FX Behavior
	public enum FXElementState
	{
		WAITING_FX_START= 0,
		WAITING_ELEM_START,
		WAITING_FINISH,
		DONE,
	}

	public const FXElementState WAITING_FX_START_STATE			= FXElementState.WAITING_FX_START;
	public const FXElementState WAITING_ELEM_START_STATE		= FXElementState.WAITING_ELEM_START;
	public const FXElementState WAITING_FINISH_STATE			= FXElementState.WAITING_FINISH;
	public const FXElementState DONE_STATE						= FXElementState.DONE;

	// FX Type
	public enum FXElementType
	{
		ONE_SHOT = 0,
		INFINITE
	}

	public const FXElementType ONE_SHOT_TYPE	= FXElementType.ONE_SHOT;
	public const FXElementType INFINITE_TYPE	= FXElementType.INFINITE;

	/// <summary>
	/// Awake moves this to WAITING_FX_START, so the DONE default only holds before Awake runs.
	/// </summary>
	public FXElementState state = FXElementState.DONE;
	public FXElementType fxBehavior;
	public float timeToStart = 0;

	/// <summary>
	/// Shared countdown: it holds the start delay first and then the remaining play time.
	/// </summary>
	protected float currentTime;
	protected bool isActive;
	protected Vector3 originalPos;

	public int startFrame = 0;
	public float duration = 1.0f;
	private int rowNumber = 0;
	private int colNumber = 0;
	public int colCount = 4;
	public int rowCount = 4;
	public int fps = 10;
	/// <summary>
	/// Used as a modulus when frames wrap, so it must be above zero.
	/// </summary>
	public int totalCells = 4;
	private float startTime;
	private int index;
	private int uIndex;
	private int vIndex;
	
	private Vector2 offset = new Vector2();
	private Vector2 size = new Vector2();

	public bool debugMode = false;
	public int textIndex;

	protected virtual void initializeFX()
	{
	}

	public void Awake(){
		originalPos = transform.localPosition;		
		OnReset();
		setWaitingFXStartState();
		
		initializeFX();
	}
	
	void Update ()
	{
		switch (state)
		{
			case FXElementState.WAITING_FX_START:
				waitingFXStartBehavior();	
			break;
			
			case FXElementState.WAITING_ELEM_START:
				waitingElemStartBehavior();	
			break;
			
			case FXElementState.WAITING_FINISH:
				waitingFinishBehavior();	
			break;
			
			case FXElementState.DONE:
				doneBehavior();	
			break;
		}
	}
	
	public void startFX()
	{
		isActive = true;
		startFXElement();
	}
	
	public void endFX()
	{
		OnDone();
	}

	// States ====================	
	public void setWaitingFXStartState()
	{
		state = FXElementState.WAITING_FX_START;
	}
	
	public void setWaitingElemStartState()
	{
		state = FXElementState.WAITING_ELEM_START;
	}
	
	public void setWaitingFinishState()
	{
		state = FXElementState.WAITING_FINISH;
	}
	
	public void setDoneState()
	{
		state = FXElementState.DONE;
	}
			
	// Waiting FX Start
	public void waitingFXStartBehavior()
	{
	}

	// Waiting Elem Start
	public void waitingElemStartBehavior()
	{
		// Counts down the timeToStart loaded by OnFXStart, then hands over to OnElemStart.
		currentTime -= Time.deltaTime;
		if (currentTime < 0.0f)
			OnElemStart();
	}

	// Waiting Finish
	public void waitingFinishBehavior()
	{
		// A one-shot ends here after duration seconds, or earlier from SetSpriteAnimation once its
		// frames run out.
		if (fxBehavior == ONE_SHOT_TYPE)
		{
			currentTime -= Time.deltaTime;
			if (currentTime < 0.0f)
				OnDone();
			else
				updateFX();
		}
		else
			updateFX();
	}
	
	// Done State
	public void doneBehavior()
	{
	}	
		
	public void OnReset()
	{
		setWaitingFXStartState();
	}
	
	public void OnFXStart()
	{
		currentTime = timeToStart;
		setWaitingElemStartState();
	}
	
	public void OnElemStart()
	{
		startFX();
		currentTime = duration;
		setWaitingFinishState();
	}
	
	public void OnDone()
	{
		// finalizeFX hides the renderer and resets the clock, and then reset is called again.
		finalizeFX();
		setDoneState();
		isActive = false;
		reset();
		// This turns the renderer back on, so the sprite stays visible after finishing.
		renderer.enabled = true;
	}

	public void Start () {
		// A 4 by 4 grid gives a 0.25 by 0.25 scale, so the material shows exactly one cell.
		size = new Vector2((float)1/colCount, (float)1/rowCount);
		renderer.material.SetTextureScale ("_MainTex", size);
		reset ();
	}

	protected void startFXElement()
	{
		renderer.enabled = true;
		reset ();
	}


	public void updateFX()
	{
		if(debugMode)
		{
			// In debug mode the countdown is set back to 100 every frame, so a one-shot never runs
			// out of time.
			currentTime = 100;
		}

		SetSpriteAnimation (colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}
	
	protected void finalizeFX()
	{
		renderer.enabled = false;
		reset ();
	}

	private void reset()
	{
		// Setting startTime to now makes the next time-based index 0, so this call cannot trip the
		// one-shot end check and recurse into OnDone.
		startTime = Time.time;
		offset = Vector2.zero;
		textIndex = 0;
		SetSpriteAnimation (colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}
	
	/// <summary>
	/// The parameters shadow the fields of the same names. In debug mode F8 steps through frames by
	/// hand. Otherwise the frame comes from elapsed time times fps, rounded.
	/// </summary>
	private void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
	{
		if (renderer.enabled && debugMode)
		{
			if(Input.GetKeyDown(KeyCode.F8))
			{
				textIndex++;
				textIndex %= totalCells;
			}

			// index still holds the value from the previous call at this point, because it is only
			// reassigned below.
			if (fxBehavior == ONE_SHOT_TYPE && index > totalCells - 1)
				OnDone();
			else
			{
				index = textIndex;
				
				index += startFrame;	// Allow starting at any frame
				
				// Split into horizontal and vertical index
				uIndex = index % colCount;
				// For index 5 with colCount 4, this gives column 1 and row 1.
				vIndex = index / colCount;
				
				// Build offset
				// v coordinate is the bottom of the image in opengl so we need to invert.
				offset = new Vector2 ((uIndex + colNumber) * size.x, 1.0f - size.y - (vIndex + rowNumber) * size.y);
				
				renderer.material.SetTextureOffset ("_MainTex", offset);
			}
		}
		else
		{
			// Calculate index
			index = (int)((Time.time - startTime) * fps + 0.5f);
			
			// Repeat when exhausting all cells
			if (fxBehavior == ONE_SHOT_TYPE && index > totalCells - 1)
				OnDone();
			else
			{
				// startFrame is added after the wrap, so cells startFrame to startFrame plus
				// totalCells minus 1 are shown. For example, at fps 10, 0.26 s elapsed gives 3.1,
				// so index 3.
				index = index % totalCells;
				index += startFrame;	// Allow starting at any frame
				
				// Split into horizontal and vertical index
				uIndex = index % colCount;
				vIndex = index / colCount;

				offset = new Vector2 ((uIndex + colNumber) * size.x, 1.0f - size.y - (vIndex + rowNumber) * size.y);

				renderer.material.SetTextureOffset ("_MainTex", offset);
			}
		}
	}
}
