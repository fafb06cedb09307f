/*
 * Fades this object's alpha on either a GUITexture or its renderer's material, with the choice
 * made once in Start. onStartFade plays a full flash: it fades in over FADEIN_TIME, raises
 * onFadeShowed, holds for SHOWING_TIME, fades out over FADEOUT_TIME and then hides the renderer.
 * onShow and onHide run just one fade and stop at full or zero alpha.
 */
using UnityEngine;

public delegate void FadeCallback();

public class FadeFlash : MonoBehaviour 
{
	
	public enum State{
		IDLE,
		FADEIN,
		SHOWING,
		FADEOUT
	}
	
	private enum BehaviorType
	{
		PING_PONG,
		CLAMP
	}
	
	private enum RendererType
	{
		MESH_RENDERER,
		GUI_RENDERER
	}
	
	[SerializeField]
	public State state;
	
	private BehaviorType behaviorType;
	private RendererType rendererType; 
	
	public float FADEIN_TIME = .3f;		
	public float SHOWING_TIME = 0.0f;
	public float FADEOUT_TIME = .3f;
	
	private float targetTime;
	float currentTime = 0;
	
	public Ease fadeinEaseType;
	public Ease fadeoutEaseType;
	
	/// <summary>
	/// Raised when a flash finishes fading in, before the hold; onShow never raises it.
	/// </summary>
	public event FadeCallback onFadeShowed;
	
	
	/// <summary>
	/// Scales every alpha written, so 0.5 makes a full show reach alpha 0.5.
	/// </summary>
	public float colorFactor = 1f;
	
	// Use this for initialization
	void Start () 
	{
		if(guiTexture == null)
			rendererType = RendererType.MESH_RENDERER;
		else
			rendererType = RendererType.GUI_RENDERER;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(state)
		{
		case State.IDLE:
			idleBehavior();
			break;
		case State.FADEIN:
			fadeinBehavior();
			break;
		case State.SHOWING:
			showingBehavior();
			break;
		case State.FADEOUT:
			fadeoutBehavior();
			break;
		}
		
	}
	
	void idleBehavior()
	{
		
	}
	
	
	
	void fadeinBehavior()
	{
		currentTime+= Time.deltaTime;
		
		// Once past the duration, PING_PONG moves on to the hold while CLAMP stops in IDLE. Both
		// write an exact alpha of 1 in place of the last eased value.
		if(currentTime>targetTime)
		{
			switch(behaviorType)
			{
			case BehaviorType.PING_PONG:
				onFadeinDone();
				break;
				
			case BehaviorType.CLAMP:
				setClampShow();
				break;
			}
		}
		else
		{
			float a = Equations.ChangeFloat(currentTime,0,1,targetTime, fadeinEaseType);	
			setAlpha(a);
		}
	}
	
	void showingBehavior()
	{
		currentTime+= Time.deltaTime;
		// The check is strictly greater, so with SHOWING_TIME 0 the hold lasts exactly one Update.
		if(currentTime> targetTime)
		{
			onShowingDone();	
		}
	}
	
	void fadeoutBehavior()
	{
		currentTime+= Time.deltaTime;
		
		if(currentTime>targetTime)
		{

			switch(behaviorType)
			{
			case BehaviorType.PING_PONG:
				onFadeoutDone();
				break;
				
			case BehaviorType.CLAMP:
				setClampHide();
				break;
			}
		}
		else
		{
			float a = Equations.ChangeFloat(currentTime,0,1,targetTime,fadeoutEaseType);
			setAlpha(1-a);
		}
	}
	
	public void onStartFade()
	{
		// onStartFade and onShow turn the renderer on, onFadeoutDone turns it off; onHide leaves it
		// as it is. A GUITexture has no renderer.
		if(renderer != null) renderer.enabled = true;
		state = State.FADEIN;
		targetTime = FADEIN_TIME;
		currentTime = 0;
		setAlpha(0);
		behaviorType = BehaviorType.PING_PONG;
	}
	
	public void onShow()
	{
		if(renderer != null) renderer.enabled = true;
		state = State.FADEIN;
		targetTime = FADEIN_TIME;
		currentTime = 0;
		setAlpha(0);
		behaviorType = BehaviorType.CLAMP;
	}
	
	public void onHide()
	{
		state = State.FADEOUT;
		targetTime = FADEOUT_TIME;
		currentTime= 0;
		setAlpha(1);
		behaviorType = BehaviorType.CLAMP;
	}
	
	void onFadeinDone()
	{
		state = State.SHOWING;
		targetTime = SHOWING_TIME;
		currentTime = 0;
		setAlpha(1);
		
		if(onFadeShowed != null)
			onFadeShowed();
		
	}
	
	void onShowingDone()
	{
		state = State.FADEOUT;
		targetTime = FADEOUT_TIME;
		currentTime = 0;
	}
	
	void onFadeoutDone()
	{
		if(renderer != null) renderer.enabled = false;
		state = State.IDLE;
		setAlpha(0);
		
	}
	
	public void setClampShow()
	{
		state = State.IDLE;
		setAlpha(1);
	}
	
	public void setClampHide()
	{
		state = State.IDLE;
		setAlpha(0);
	}
	
	
	/// <summary>
	/// Dispatches on the type chosen in Start. A call made before Start runs uses the enum default,
	/// MESH_RENDERER.
	/// </summary>
	private void setAlpha(float a)
	{
		switch(rendererType)
		{
		case RendererType.GUI_RENDERER:
			setAlphaGUI(a);
			break;
			
		case RendererType.MESH_RENDERER:
			setAlphaMesh(a);
			break;	  
		}
			
	}
	
	private void setAlphaGUI(float a)
	{
		Color c = guiTexture.color;
		c.a = a*colorFactor;
		guiTexture.color = c;
	}
	
	private void setAlphaMesh(float a)
	{
		Color c = renderer.material.color;
		c.a = a*colorFactor;
		renderer.material.color = c;
	}
	
}
