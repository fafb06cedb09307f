/*
 * Fades the fog colour and the main camera background from one colour to another over a set time.
 * Play stores the colours, clears the blend factor, notes the start time and enters EXECUTING.
 * Each Update in that state writes the blended colour to both targets until the time is up, then
 * Stop returns to IDLE. Set writes both colours at once.
 */
using UnityEngine; 

public class BackgroundTransitionController : Controller
{
	public enum BkgTransitionState
	{
		IDLE = 0,
		
		EXECUTING,
	}

	Camera cam;
	StageController stageController;
	
	bool onTransition = false;
	
	// Transition.
	public float transitionTimer;
	public float transitionDuration = 3.0f;
	public Color baseColor = Color.red;
	public Color futureColor = Color.blue;
	
	public Color currentColor;
	float t;
	
	public BkgTransitionState state = BkgTransitionState.IDLE;

	void Awake()
	{
	}
	
	// Use this for initialization
	void Start() 
	{
		// The camera is found by name in Start, so Set and Play's effects need Start to have run
		// first.
		cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		stageController = GameController.Instance.stageController;
	}
	
	// Update is called once per frame
	void Update() 
	{
		switch (state) 
		{
			case BkgTransitionState.IDLE:
				idleBehaviour();
				break;
			case BkgTransitionState.EXECUTING:
				executingBehaviour();
				break;
		}
	}
	
	public void Play(Color _baseColor, Color _futureColor, float _transitionDuration = 3.0f)
	{
		baseColor = _baseColor;
		futureColor = _futureColor;
		transitionDuration = _transitionDuration;
		
		state = BkgTransitionState.EXECUTING;
		
		transitionTimer = Time.time;
		t = 0.0f;
	}
	
	public void Stop()
	{
		state = BkgTransitionState.IDLE;
	}
	
	public void Set(Color fogColors, Color camColor)
	{
		RenderSettings.fogColor = fogColors;
		cam.backgroundColor = camColor;
	}
	
	void idleBehaviour()
	{
	}
	
	void executingBehaviour() 
	{
		// With a duration of 3 at 60 frames a second, t grows by about 0.0056 a frame. Color.Lerp
		// clamps t to 1.
		t += Time.deltaTime / transitionDuration;
		
		currentColor = Color.Lerp(baseColor, futureColor, t);
		
		RenderSettings.fogColor = currentColor;
		cam.backgroundColor = currentColor;
		
		// Stops once more than transitionDuration seconds have passed since Play.
		if( transitionTimer < Time.time - transitionDuration)
			Stop();
	}
}
