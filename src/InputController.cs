/*
 * Turns touches into jump and kick commands for the character held by GameController, using a
 * two-state machine driven by update. In WAITING_TOUCH, a newly begun touch is stored with its
 * start position and the state becomes TOUCHING. A later move or release of that same finger may
 * then trigger a jump or kick, and either action returns the state to WAITING_TOUCH. Update does
 * nothing during the intro.
 */
using UnityEngine;


public class InputController : Controller
{
    public enum State
    {
        WAITING_TOUCH, TOUCHING
    }

    public State state;
    public Touch currentTouch;
    public Vector3 startPosTouch;
    /// <summary>
    /// Upward distance a touch must travel past its start before a jump fires; with 100 and a start
    /// y of 300, y must exceed 400.
    /// </summary>
    public float jumpThreshold = 100;

    const float kUpdateFrequency = 60.0f;
    const float kCutoffFrequency = 25.0f;
    const float smoothMin = 1.0f;
    const float smoothMax = 100.0f;
    const float smooth = 20.0f;
    const float autoKickCooldown = 0.2f;
    const float minFactor = 1.0f;
    const float maxFactor = 50.0f;

    float accelerometerMin;
    float accelerometerMax;
    public float amplitudeOfMovement = 9.0f;
    public float accelerometerPrecision = 0.25f;
    AccelerometerFilter accelerometerFilter;

    float currentAutoKickCooldown = 0.0f;

    public float minAmplitudeOfMovement
    {
        get { return -amplitudeOfMovement * 0.5f; }
    }

    public float maxAmplitudeOfMovement
    {
        get { return amplitudeOfMovement * 0.5f; }
    }

    void Start()
    {
        accelerometerPrecision = Mathf.Clamp01(accelerometerPrecision);
        accelerometerMin = -accelerometerPrecision;
        accelerometerMax = accelerometerPrecision;
        // The filter is only created here, so getAcceleration must not run before Start.
        accelerometerFilter = new AccelerometerHighpassFilter(kUpdateFrequency, kCutoffFrequency, true);
    }

    public override void update()
    {
        if (GameController.Instance.isIntro)
        {
            return;
        }

        switch (state)
        {
            case State.WAITING_TOUCH:
                waitingTouchBehavior();
                break;
            case State.TOUCHING:
                touchingBehaviour();
                break;
        }
    }

    void setWaitingTouchState()
    {
        state = State.WAITING_TOUCH;
    }

    void setTouchingState()
    {
        state = State.TOUCHING;
    }

    void waitingTouchBehavior()
    {
        int touches = Input.touchCount;


        // If several touches begin in one frame, the last one checked wins, because each
        // overwrites currentTouch.
        for(int i = 0; i < touches; i++)
        {
            Touch touch = Input.GetTouch(i);
            if(touch.phase == TouchPhase.Began)
            {
                currentTouch = touch;
                startPosTouch = currentTouch.position;
                setTouchingState();
            }
        }
    }

    void touchingBehaviour()
    {
        int touches = Input.touchCount;

        for (int i = 0; i < touches; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Moved)
            {
                // Only the finger that started the gesture counts.
                if(touch.fingerId == currentTouch.fingerId)
                    checkJump(touch.position);
            }

            if (touch.phase == TouchPhase.Ended)
            {
                if (touch.fingerId == currentTouch.fingerId)
                    checkKick();
            }
        }
    }

    void checkJump(Vector3 position)
    {
        // Strict comparison, so reaching exactly the threshold does not jump.
        if (startPosTouch.y + jumpThreshold < position.y)
        {
            GameController.Instance.charController.onJump();
			
			setWaitingTouchState ();
        }
    }

    void checkKick()
    {
        // Kick only once the character's cooldown has fully passed since its last kick; otherwise
        // the state stays TOUCHING.
        if(GameController.Instance.charController.kickTimeStamp + GameController.Instance.charController.kickCooldown < Time.timeSinceLevelLoad)
        {
            GameController.Instance.charController.onKick();
			
			setWaitingTouchState ();
        }
    }

    float normalizeAccel(float a)
    {
        // Clamps to plus or minus the precision, then maps linearly to 0..1; with precision 0.25,
        // -0.25 gives 0, 0 gives 0.5 and 0.25 gives 1.
        a = Mathf.Min(Mathf.Max(a, accelerometerMin), accelerometerMax);
        a = (a - accelerometerMin) / (accelerometerMax - accelerometerMin);
        return a;
    }

    public float getAcceleration()
    {
        // Each call pushes one new sample before the x component is read.
        accelerometerFilter.addAcceleration(Input.acceleration);
        return accelerometerFilter.acceleration.x;
    }

    public UILabel accelLabel;

    public int updateCounter;

    void OnTriggerEnter(Collider collider)
    {
        
    }

    public void moveToPosition(Vector3 p)
    {
        transform.position = p;
    }
}
