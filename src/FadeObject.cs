/*
 * Fades this object's alpha linearly, from 0 up to maxFade or from maxFade down to 0, over a set
 * time. start uses an NGUI UIWidget if one is present and otherwise the renderer's material. It
 * writes the starting alpha, and Update then ramps the alpha each frame until the time runs out
 * and the state returns to IDLE.
 */
using UnityEngine;

public class FadeObject : MonoBehaviour 
{
	public enum State{
		IDLE,
		RUNNING
	}
	
	private bool isFadeIn = true;
	public State state;
	private float fadeTime;
	private float currentTime;
	public float maxFade;
	private bool hasRenderer;
	private UIWidget widget;
	private float alpha;
	private Color c;
	// Use this for initialization
	void Start () {
		widget = GetComponent<UIWidget>();
		
		if(widget != null)
			hasRenderer = false;
		else
			hasRenderer = true;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(state)
		{
		case State.IDLE:
			idleBehaviour();
			break;
		case State.RUNNING:
			runningBehaviour();
			break;
		}
	}

	
	public void start(bool _isFadeIn,float time, float _maxFade)
	{
		isFadeIn = _isFadeIn;
		fadeTime = Mathf.Max(time, float.Epsilon);
		state = State.RUNNING;
		
		// maxFade only takes the argument while it is still zero, so an Inspector value is kept.
		if(maxFade == 0)
			maxFade = _maxFade;
		
		currentTime = 0;
		
		
		// The target is chosen again here, so start works even if it runs before Start.
		widget = GetComponent<UIWidget>();
		
		if(widget != null)
			hasRenderer = false;
		else
			hasRenderer = true;
		
		
		if(hasRenderer)
		{
			c = getColor();
			c.a = isFadeIn? 0 : maxFade;
			setColor(c);
		}
		else
		{
			widget.alpha = isFadeIn? 0 : maxFade;
			widget.MarkAsChanged();
		}
		
	}
	
	private void setIdle()
	{
		state = State.IDLE;
	}
	
	private void idleBehaviour()
	{
	}
	
	
	private void runningBehaviour()
	{
		currentTime+= Time.deltaTime;

		if(currentTime >= fadeTime)
		{
			currentTime = fadeTime;
			state = State.IDLE;	
		}
		
		if(isFadeIn)
		{
			// For example, with fadeTime 2 and maxFade 0.8, alpha after 0.5 s is 0.5/2*0.8 = 0.2.
			alpha = currentTime/fadeTime*maxFade;
			
			if(hasRenderer)
			{
				c = getColor();
				c.a = alpha;
				setColor(c);
			}
			else
			{
				widget.alpha = alpha;
				widget.MarkAsChanged();
			}
		}
		else
		{
			alpha = maxFade - currentTime/fadeTime*maxFade;
			if(hasRenderer)
			{
				c = getColor();
				c.a = alpha;
				setColor(c);
				
			}else
			{
				widget.alpha = alpha;			
			}
		}
		
	}
	
	
	private Color getColor()
	{
		// The built-in additive particle shader keeps its colour in _TintColor rather than the
		// main colour, so reads and writes both go there when the shader name matches.
		if(isAdditive())
			return renderer.material.GetColor("_TintColor");
		else
			return renderer.material.color;
	}
	
	private void setColor(Color color)
	{
		if(isAdditive())
			renderer.material.SetColor("_TintColor", color);
		else
			renderer.material.color = color;
	}
	
	private bool isAdditive()
	{
		if(renderer.material.shader.name == "Particles/Additive")
			return true;
		
		return false;
	}
}
