/*
 * Moves a rigidbody runner forward at a speed that climbs with distance, slides it sideways toward
 * a target set by input, and drives vertical motion through a state enum. update ramps the speed,
 * reads acceleration and eases x toward the target. fixedUpdate recomputes the speed cap, runs the
 * current state's behavior and writes one combined velocity to the rigidbody. Input entry points
 * such as onJump, onKick and OnTurnLeft/OnTurnRight only set flags, acceleration or state, and the
 * behaviors act on them in the next fixed step. The powerUps list is shared with PowerUp objects,
 * which are updated, paused, resumed and finished through it, and it is read to raise the speed
 * cap.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CharController : Controller
{
	private const float COLLIDER_HEIGHT = 1f;
  	public const float COLLIDER_RADIUS = 0.2f;
	
	public State state = State.FALLING;
	[HideInInspector]
	public State lastState = State.FALLING;
	
	public enum State
	{
		IDLE,
		RUNNING,
		TAKE_OFF,
		JUMPING,
		FALLING,
		LANDING,
		KICK,
		INTRO
	}   
	
	//Powerups
	public List<PowerUp> powerUps = new List<PowerUp>();
	/// <summary>
	/// Added on top of the distance-based cap while a SPEED power-up is in the list.
	/// </summary>
	public float powerUpSpeed = 20;
	
	// Character
	public static CharacterType MARK = CharacterType.MARK;
	public static CharacterType CLOE = CharacterType.CLOE;
	public static CharacterType KIET = CharacterType.KIET;
	public static CharacterType FENZY = CharacterType.FENZY;
	public CharacterType characterType = CharacterType.MARK;
	public enum CharacterType
 	{
		MARK, // must be 0
		CLOE, // must be 1
		KIET, // must be 2
		FENZY // must be 3
	}
	
	private bool isOnRails = false;

	private Vector3 initialPos = Vector3.zero;
		
	//Parameters	
	public float minSpeed = 20;
	public float maxSpeed = 40;		
	public float speed = 10;
	public float incSpeed = 10;
	public float initSpeed = 0;
	public float currentMaxSpeed = 20;
	private const string RUN_ANIMATION_NAME = "run";
	private const string JUMP_ANIMATION_NAME = "jump";
	private const string FALL_ANIMATION_NAME = "fall";
	private const string LAND_ANIMATION_NAME = "land";
	
	private const KeyCode JUMP_KEY = KeyCode.Space;
	private const KeyCode RIGHT_KEY = KeyCode.D;
 	private const KeyCode LEFT_KEY = KeyCode.A;
		
	/// <summary>
	/// Counts jumps since the last run or landing. With MAX_JUMPS at 1, canJump is false after one
	/// jump until performRun or performLanding resets it to 0.
	/// </summary>
	public int jumpCounter;
	/// <summary>
	/// Set by onJump and cleared by fixedUpdate 0.1 s later, so a press only counts if some state
	/// can jump within that window.
	/// </summary>
	public bool isJumpPressed = false;
	
	[HideInInspector]
	public bool isUnityRemoteRunning = false;
	
	private const float maxDownSpeed = -12;
	private const float charMaxVelocity = 20;
	private const float rayCastLenght = 0.5f;
	private const float RAYCAST_OFFSET = 1f;
	private const int MAX_JUMPS = 1;
	[HideInInspector]
	public bool isOnPlatform = false;
		
	private float jumpTimeStamp;
	private const float CHAR_DESACCELERATION_TRESHOLD = 0.1f;
	private const float CHAR_DESACCELERATION = 18f;
	[HideInInspector]
	public float kickTimeStamp;
	[HideInInspector]
	public bool isKickLoaded = false;
	private float landingTimeStamp;
	private const float jumpSpace = 5;
	private const float jumpOverHead = 0.2f;
	[HideInInspector]
	public float yOnJump;
	private float maxYOnJump;
	private float desiredJumpHeight;

	/// <summary>
	/// Holds the velocity across a pause so onResume can restore it; reset clears it.
	/// </summary>
	private Vector3 oldRigidBodyVelocity;
	
	private float currentTime = 0;
	
	private const float GIZMO_CENTER_OFFSET = 0.3f;
	
	/// <summary>
	/// Velocity change from gravity for one fixed step. With gravity.y at -89 and a 0.02 s step it
	/// is -1.78. It is zero while running or landing, because performRun and performLanding clear
	/// gravity.
	/// </summary>
	public Vector3 gravityVelocity {get{return gravity * Time.fixedDeltaTime;}}
	
	//------------------------------ Checks
	
	public bool isGrounding
	{
		get 
		{
			return checkGround();
		}
	}
	
	public bool speedPowerUp
	{
		get {return checkSpeedPowerUp();}
	}
	
	private bool isFallingVelocity
	{
		get {return this.rigidbody.velocity.y < 0;}
	}
	
	public bool canJump
	{
		get {return checkCharCanJump();}
	}
		
	public bool canShoot
	{
		get {return checkCharCanShoot();}
	}
	
	public Vector3 upperGizmoColliderCenter
	{		
		// Offsets the gizmo center by 0.3 units along the runner's up axis.
		get {return transform.position + transform.up * GIZMO_CENTER_OFFSET;}
	}

	public Vector3 lowerGizmoColliderCenter
	{
		get {return transform.position - transform.up * GIZMO_CENTER_OFFSET;}
	}		

	[HideInInspector]
	public bool isAnimationActive = true;
	
	//-------------------------------Getters & Setter
		
	public bool isIdle 		{ get {return this.state == State.IDLE;}}
	public bool isRunning 	{ get {return this.state == State.RUNNING;}}
	public bool isJumping 	{ get {return this.state == State.JUMPING;}}
	public bool isFalling 	{ get {return this.state == State.FALLING;}}
	
	/// <summary>
	/// Copies state into lastState first, so after any setState call lastState holds the state just
	/// left.
	/// </summary>
	public void setState(State s)
	{	
		lastState = state;
		state = s;
	}
	
	// Acceleration
	private float acceleration;
	
	[HideInInspector]
	public float charAcceleration = 1;
	public float kickDelay = 1;
	[HideInInspector]
	public float kickCooldown = 0.5f;
	private float landingTime = 0.26f;
	[HideInInspector]
	public float ACCEL_MIN = 0.025f;
	[HideInInspector]
	public float ACCEL_MAX = 0.1f;
	
	// Vertical test
	private float gravityForce = -89;
	[HideInInspector]
	public float kickGravityFactor = 0.5f;
	
	/// <summary>
	/// jumpVelocity and fallVelocity are cleared at the start of every fixed step, so they only
	/// carry what the current behavior sets in that step.
	/// </summary>
	private Vector3 charVelocity = Vector3.zero;
	private Vector3 jumpVelocity = Vector3.zero;
	private Vector3 gravity = Vector3.zero;
	private Vector3 fallVelocity = Vector3.zero;
	
	[HideInInspector]
	public bool isInputActive = true;
	
	[HideInInspector]
	public float takeOffTime = 0.2f;
	
	private float xTarget;
	private float xOffset = 4;
	public float tiltFactor = 0.15f;
	public float amplitude = 5;
	public float xSpeed = 0.25f;
	
	private float yOffset;
	
	public bool isDying = false;
	
	public GameObject markMesh;
	public GameObject cloeMesh;
	public GameObject kietMesh;
	public GameObject fenzyMesh;
	
	public Material markMaterial;
	public Material cloeMaterial;
	public Material kietMaterial;
	public Material fenzyMaterial;
	
	public GameObject currentMesh;
	
	//------------------- Unity Functions
	
	void Awake()
	{
		yOffset = Camera.mainCamera.transform.position.y;
	}
	
	void Start()
	{
		
	}
	
	public bool goDown = false;
	
	public override void update ()
	{	
		for (int i = 0; i < powerUps.Count; i++)
		{
			powerUps[i].update();
		}
		
		// Speed ramps by incSpeed per second, so with 10 it gains 1 in 0.1 s. It is capped by
		// currentMaxSpeed, which fixedUpdate recomputes from distance.
		speed += incSpeed * Time.deltaTime;
		
		if (speed > currentMaxSpeed)
		{
			speed = currentMaxSpeed;
		}
		
		#region Input-Acceleration
		
		// When this condition fails, acceleration keeps its last value, including the ±1 set by
		// OnTurnLeft or OnTurnRight.
		if (isInputActive && !GameController.Instance.isIntro)
		{
			acceleration = GameController.Instance.inputController.getAcceleration();
		}
			
		if (isOnRails)
		{
			
			// On rails, input snaps to three positions: above 0.15 gives 4, below -0.15 gives -4,
			// and anything between centers the runner.
			if (acceleration > tiltFactor)
			{
				xTarget = xOffset;
			}
			else if (acceleration < -tiltFactor)
			{
				xTarget = -xOffset;
			}			
			else
			{
				xTarget = 0;	
			}
		}
					
		else if (!GameController.Instance.isIntro)
		{
			// Off rails the target is proportional: 0.1 × 5 × 4 = 2, while 0.3 would give 6 and is
			// clamped to 4.
			xTarget = acceleration * amplitude * xOffset;
			
			if (xTarget > xOffset)
			{
				xTarget = xOffset;
			}
			
			if (xTarget < -xOffset)
			{
				xTarget = -xOffset;
			}
		}

		if(GameController.Instance.isIntro)
		{
			xTarget = 0;
		}
			
		Vector3 p = transform.position;
		
		// Covers a quarter of the remaining gap per call, so from 0 toward 4 x goes 1, 1.75, 2.31
		// and never snaps to the target.
		p.x = Mathf.Lerp(p.x, xTarget, xSpeed);
		
		transform.position = p;
		
		#endregion
		
		// Meters are the truncated z position; calculateCurrentSpeed reads them on the next fixed
		// step.
		GameController.Instance.playerController.meters = (int)transform.position.z;
		
		
	}

	private void OnTurnLeft()
	{
		acceleration = -1;
	}
	
	private void OnTurnRight()
	{
		acceleration = 1;
	}
	
	public void playAnimations()
	{
		// Called by onResume and reset to restart the clip for the current state. IDLE, JUMPING
		// and INTRO have no case and leave the mesh as it is.
		switch (state)
		{
			case State.RUNNING:
			{	
				currentMesh.animation.Play(RUN_ANIMATION_NAME);
				break;
			}
			case State.TAKE_OFF:
			{
				currentMesh.animation.Play("jump_rise");
				// Plays a sound under the jump animation name.
				GameController.Instance.audioFXController.play(JUMP_ANIMATION_NAME);
				break;
			}
			case State.FALLING:
			{
				currentMesh.animation.Play("jump_air");
				break;
			}
			case State.LANDING:
			{
				currentMesh.animation.Play("jump_fall");
				break;
			}
			case State.KICK:
			{		
				
				currentMesh.animation.Play("kick");
				break;
			}
		}
	}

	#region Fixed Update
	
	public override void fixedUpdate ()
	{							
		calculateCurrentSpeed();
		jumpVelocity = Vector3.zero;
		fallVelocity = Vector3.zero;
		
		#region General State = Checking
		
		// May set jumpVelocity and fallVelocity and change gravity, all before they are summed
		// below.
		checkState();

		charVelocity = Vector3.forward * speed;

		// Sums forward speed, jump impulse, carried vertical velocity and one step of gravity.
		// Mid-fall with a rigidbody y of -5, the new y is -6.78, so the fall speeds up each step.
		Vector3 finalVelocity = charVelocity + jumpVelocity + fallVelocity + gravityVelocity;

		// The isDying guard starts the pre-death timeline only once, when y drops to -150 or
		// lower; reset clears the flag.
		if(!isDying && checkInfiniteFall() == true)
		{
			isDying = true;
			
			Debug.Log(" Triggering pre death -- " + isDying + " | check " + !isDying);
			
			ApplicationController.Instance.timelineController.play("PreDeathTimeline", null);
		}
		
		if(!rigidbody.isKinematic)
		{
			rigidbody.velocity = finalVelocity;
		}
		
		if (Time.timeSinceLevelLoad > jumpTimeStamp + CHAR_DESACCELERATION_TRESHOLD)
		{
			isJumpPressed = false;
		}
		
		#endregion
	}
	
	#endregion

	private void calculateCurrentSpeed()
	{
		// If veryHardInterval were 100, the ramp would span 1000 m: at 500 m the ratio is 0.5 and
		// the cap is 30. Mathf.Lerp clamps the ratio, so past 1000 m the cap stays at 40.
		float ratio = (float) GameController.Instance.playerController.meters / (float) (GameController.Instance.level.veryHardInterval * 10);
		
		currentMaxSpeed = Mathf.Lerp(minSpeed, maxSpeed, ratio);
		
		// When a SPEED power-up is in the list, the cap rises by powerUpSpeed, so 30 becomes 50.
		if (hasPowerUp(PowerUp.Type.SPEED))
		{
			currentMaxSpeed += powerUpSpeed;
		}
	}
	
	private void checkState()
	{
		// Only the first step after the intro sets the speed to 27: lastState then leaves INTRO.
		if (lastState == State.INTRO && state == State.RUNNING)
		{
			speed = 27;
			lastState = state;
		}
		
		switch(state)
		{
			case State.IDLE:
				idleBehavior();
				break;
			case State.RUNNING:
				runningBehavior();
				break;
			case State.TAKE_OFF:
				takeOffBehavior();
				break;
			case State.JUMPING:
				jumpingBehavior();
				break;
			case State.FALLING:
				fallingBehavior();
				break;
			case State.LANDING:
				landingBehavior();
				break;
			case State.KICK:
				kickingBehavior();
				break;
			case State.INTRO:
				introBehaviour();
				break;
			default:
				break;
		}
	}
		
	/// <summary>
	/// When grounded with no jump, IDLE moves straight to RUNNING, so it lasts a single fixed step.
	/// </summary>
	private void idleBehavior()
	{
		if (isJumpPressed && canJump)
		{
			performTakeOff();
		}
		else if (!isGrounding)
		{
			performFall();
		}
		else
		{
			performRun();
		}
	}

	private void runningBehavior()
	{	
		if (isJumpPressed && canJump)
		{
			performTakeOff();
		}
		else if (!isGrounding) 
		{
			performFall();
		}
		
		//hack to prevent ingame animation crash
		if (!currentMesh.animation.IsPlaying("crash"))
		{
			currentMesh.animation.Play(RUN_ANIMATION_NAME);
		}
	}
	
	private void takeOffBehavior()
	{			
		// Inside the fixed update, Time.deltaTime returns the fixed step. The jump impulse is
		// delayed by takeOffTime, about 10 steps of 0.02 s.
		currentTime += Time.deltaTime;		
		
		if(currentTime >= takeOffTime)
		{
			currentTime = 0;
			performJump();
		}
	}
	
	private void jumpingBehavior()
	{			
		if (isJumpPressed && canJump)
		{
			performTakeOff();
		}
		else if (isFallingVelocity)
		{
			performFall();
		}
		
		// Carries the rigidbody's vertical velocity forward. fallVelocity was zeroed this step, so
		// without this the arc would restart from zero each step.
		fallVelocity.y = rigidbody.velocity.y;
	}
	
	private void fallingBehavior()
	{			
		// Landing and take-off are checked independently, so a buffered press on the touchdown
		// step goes from LANDING straight to TAKE_OFF.
		if (isGrounding)
		{
			performLanding();
		}
		if (isJumpPressed && canJump)
		{
			performTakeOff();
		}
		else
		{
			fallVelocity.y = rigidbody.velocity.y;
		}	
	}
	
	private void landingBehavior()
	{			
		if (isJumpPressed && canJump)
		{
			performTakeOff();
		}
		else if (landingTimeStamp + landingTime < Time.timeSinceLevelLoad)
		{
			performRun();
		}
	}
	
	private void kickingBehavior()
	{						
		if (isJumpPressed && canJump)
		{
			performTakeOff();
		}
		else if (isKickLoaded && kickTimeStamp + kickDelay < Time.timeSinceLevelLoad)
		{
			isKickLoaded = false;
			gravity.y = gravityForce * kickGravityFactor;
			GameController.Instance.ballController.kick();
			kickTimeStamp = Time.timeSinceLevelLoad;
			
			currentMesh.animation.Play("kick");
			
			GameController.Instance.audioFXController.play(getRandomBallKickSound());
		}
		else if (!currentMesh.animation.IsPlaying("kick"))
		{
			performIdle();
		}
		else
		{
			fallVelocity.y = rigidbody.velocity.y;
		}		
	}
	
	private void introBehaviour()
	{
		// The end of the intro clip hands control to gameplay: speed and floor are set, isIntro is
		// cleared, and the camera animation is disabled and the camera pitched 15 degrees.
		if (!currentMesh.animation.IsPlaying("intro"))
		{
			speed = 27;
			minSpeed = 25;
			performRun();
			GameController.Instance.isIntro = false;
			
			GameController.Instance.cameraController.gameObject.animation.enabled = false;
			
			GameController.Instance.cameraController.transform.localEulerAngles = new Vector3(15,0,0);
		}
	}

	//------------------------ Jumping Engine
	
	//---------- Jump
	public void onJump()
	{				
		// Only records the press; the jump happens in fixedUpdate if the state and jumpCounter
		// allow it.
		GameController.Instance.audioFXController.play("Jump");
		currentMesh.animation.Play("jump_rise");
		
		jumpTimeStamp = Time.timeSinceLevelLoad;
		isJumpPressed = true;
		desiredJumpHeight = jumpSpace;
	}

	public void onKick()
	{
		performKick();
	}
	
	public override void onPause()
	{
		oldRigidBodyVelocity = rigidbody.velocity;
		
		rigidbody.velocity = Vector3.zero;
		isAnimationActive = false;
		currentMesh.animation.Stop();
		for (int i = 0; i < powerUps.Count; i++)
		{
			powerUps[i].onPause();
		}
	}
	
	public override void onResume()
	{
		rigidbody.velocity = oldRigidBodyVelocity;
		isAnimationActive = true;
		playAnimations();
		for (int i = 0; i < powerUps.Count; i++)
		{
			powerUps[i].onResume();
		}
	}
	
	//----------------- Performers
	
	private void performIdle()
	{
		setState(State.IDLE);
	}
	
	private void performRun()
	{
		currentMesh.animation.Play(RUN_ANIMATION_NAME);
		setState(State.RUNNING);					
		gravity = Vector3.zero;
		jumpCounter = 0;
	}
		
	private void performTakeOff()
	{
		setState(State.TAKE_OFF);
	}
	
	private void performJump()
	{
		// Gravity is set before the early return, so it is on even when no new impulse is applied.
		gravity.y = gravityForce;
		
		if (state == State.JUMPING)
		{
			return;
		}
		else if (state != State.FALLING)
		{			
			yOnJump = transform.position.y;
			maxYOnJump = yOnJump + desiredJumpHeight;
			// Launch speed comes from v = √(2gh): √(2 × 89 × 5) ≈ 29.8. Half a gravity step (0.89
			// at 0.02 s) is added back because finalVelocity also adds a full gravity step in this
			// same update.
			jumpVelocity.y = getJumpForceByHeight(desiredJumpHeight) - gravityVelocity.y * 0.5f;
		}
		else
		{			
			// Heights here are measured from the stored yOnJump. A repeat jump is limited to the
			// distance left to maxYOnJump plus 0.2: a max of 5 at y 3 gives 2.2, kept between 0
			// and 5.2.
			if(lastState != State.JUMPING)
			{
				maxYOnJump = yOnJump + desiredJumpHeight;
			}
			else if(desiredJumpHeight == jumpSpace)
			{
				desiredJumpHeight = Mathf.Min( Mathf.Max(maxYOnJump - transform.position.y + jumpOverHead, 0), desiredJumpHeight + jumpOverHead);	
			}
			
			// Cleared so the existing fall speed does not cancel the new impulse.
			fallVelocity.y = 0;
			jumpVelocity.y = getJumpForceByHeight(desiredJumpHeight) - gravityVelocity.y * 0.5f;
		}
		
		setState(State.JUMPING);
		jumpCounter++;
	}
	
	private void performFall()
	{
		currentMesh.animation.Play("jump_air");
		setState(State.FALLING);
		gravity.y = gravityForce;
	}
	
	private void performLanding()
	{
		currentMesh.animation.Play("jump_fall");
		setState(State.LANDING);
		gravity = Vector3.zero;
		jumpCounter = 0;
		landingTimeStamp = Time.timeSinceLevelLoad;
		
		// Spawns the landing effect from the pool at the mesh position.
		PoolController.Instance.getInstanceByName("FX", "FallFX", PoolController.Instance.transform, currentMesh.transform.position);
		
		GameController.Instance.audioFXController.play(getRandomFallSound());
	}
	
	public void performIntro()
	{
		// Puts the runner at a fixed start with zero speed and floor; introBehaviour restores them
		// when the clip ends.
		transform.position = new Vector3(0, .51f, 0);
		currentMesh.animation.Play("intro");
		GameController.Instance.cameraController.performIntro();
		speed = 0;
		minSpeed = 0;
		setState(State.INTRO);
	}
	
	private string getRandomFallSound()
	{
		// Random.Range with int bounds excludes the upper bound, giving 1 to 3.
		int random = UnityEngine.Random.Range(1, 4);
		
		switch (random)
		{
			case 1:
				return "Fall1";
			case 2:
				return "Fall2";
			case 3:
				return "Fall3";
			default:
				return string.Empty;
				
		};
	}
	
	private void performKick()
	{
		// Kicks are ignored during the intro.
		if (GameController.Instance.isIntro)
			return;
		
		setState(State.KICK);
		isKickLoaded = true;
	}
	
	private string getRandomBallKickSound()
	{
		int random = UnityEngine.Random.Range(1, 4);
		
		switch (random)
		{
			case 1:
				return "BallKick1";
			case 2:
				return "BallKick2";
			case 3:
				return "BallKick3";
			default:
				return string.Empty;
				
		};
	}
	
	private void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == "Lava")
		{
			// Sets isDying directly. Because the fall check in fixedUpdate is guarded by isDying,
			// the pre-death timeline is not started from here.
			isDying = true;
		}
		else if (collider.tag == "ActionTrigger")
		{
			ActionSensorTrigger trigger = collider.GetComponent<ActionSensorTrigger>();
			// The trigger runs its action, then is handed to the level for removal so it fires
			// once.
			trigger.perform();
			GameController.Instance.level.destroyActionSensorTrigger(trigger);
		}
	}

	public void finishPowerUp(PowerUp powerUp)
	{
		// Removed from the list before the object goes back to the pool.
		powerUps.Remove(powerUp);
		PoolController.Instance.pushElement(powerUp.gameObject);
	}
	
	//---------------------------------Checks
	
	private bool checkGround()
	{		
		// The mask selects only the Default layer. The ray starts 1 unit above the position and
		// reaches 2 units down, so ground up to 1 unit below the feet counts.
		LayerMask groundMask = 1 << LayerMask.NameToLayer("Default");
		
		Vector3 pos = transform.position + Vector3.up * COLLIDER_HEIGHT;
		
		Vector3 dir = Vector3.down;
		
		Ray ray = new Ray(pos, dir);
		
		if(Physics.Raycast(ray, rayCastLenght * 4, groundMask))
		{
			return true;
		}
		
		return false;
	}
	
	private bool checkInfiniteFall()
	{
		if(transform.position.y <= 10 - 160)
		{
			return true;
		}
		
		return false;
	}
	
	private bool checkSpeedPowerUp()
	{
		for (int i = 0; i < powerUps.Count; i++)
		{
			if (powerUps[i].type == PowerUp.Type.SPEED)
			{
				return true;
			}
		}
		return false;
	}
	
	private bool checkCharCanJump()
	{
		return jumpCounter < MAX_JUMPS;
	}
		
	private bool checkCharCanShoot()
	{
		return true;
	}
	
	private float getJumpForceByHeight(float h)
	{
		// gravityForce is negative, so the root's argument is positive for any positive height; a
		// height of 0 gives 0.
		return Mathf.Sqrt(-2f * h * gravityForce);
	}
	
	public override void reset()
	{
		rigidbody.velocity = Vector3.zero;
		oldRigidBodyVelocity = Vector3.zero;
		transform.position = initialPos;
		// Assigned directly, so lastState keeps whatever it held before the reset.
		state = State.RUNNING;
		gravity = Vector3.zero;
		playAnimations();
		currentMesh.animation.Stop();
		isDying = false;
		jumpCounter = 0;
		isJumpPressed = false;
		isKickLoaded = false;
		
		speed = 27;
		minSpeed = 25;
		
		// Tints the material picked for the current mesh name.
		mat.color = new Color(0.25f, 0.25f, 0.25f);
		
		// Walks from the end so indices stay valid if a power-up leaves the list while finishing.
		for (int i = powerUps.Count - 1; i >= 0 ; i--)
		{
			powerUps[i].finish();
		}
	}
	
	public PowerUp hasPowerUp(PowerUp.Type type)
	{
		// Returns the first entry of the given type, or null when none matches.
		for (int i = 0; i < powerUps.Count; i++)
		{
			if (powerUps[i].type == type)
			{
				return powerUps[i];
			}
		}
		return null;
	}
	
	void OnDrawGizmos()
	{
		Vector3 upperCenter = upperGizmoColliderCenter;
		
		Gizmos.color = Color.red;
		
		GizmoDrawer.drawCircle(upperCenter, COLLIDER_RADIUS, 32);
		
		Gizmos.DrawLine(transform.position, transform.position - transform.up*rayCastLenght / 2);
	}

	public void onHitObstacle()
	{
		speed -= initSpeed * colisionSlowDown;
		
		// Adds a CharDamage component, then plays one of three crash sounds picked by the same 1–3
		// range.
		gameObject.AddComponent<CharDamage>();
		
		int random = UnityEngine.Random.Range(1, 4);
		
		GameController.Instance.audioFXController.play("Crash" + random);
		
		currentMesh.animation.Play("crash");
	}
	
	public float colisionSlowDown = 3;
	
	public void onChangeCharacter(CharacterType characterType)
	{		
		// Hides the old mesh before activating the new one. The mat property then follows the new
		// mesh's name.
		currentMesh.SetActiveRecursively(false);
		
		switch (characterType)
		{
			case CharacterType.MARK:
				currentMesh = markMesh;
				markMesh.SetActiveRecursively(true);
				break;
			case CharacterType.CLOE:
				currentMesh = cloeMesh;
				cloeMesh.SetActiveRecursively(true);
				break;
			case CharacterType.KIET:
				currentMesh = kietMesh;
				kietMesh.SetActiveRecursively(true);
				break;
			case CharacterType.FENZY:
				currentMesh = fenzyMesh;
				fenzyMesh.SetActiveRecursively(true);
				break;
		}
	}
	
	public Material mat
	{
		get
		{
			// Picks the material by mesh name; any unknown name falls back to the mark material.
			switch (currentMesh.name)
			{
				case "mark":
					return this.markMaterial;
				case "cloe":
					return this.cloeMaterial;
				case "kiet":
					return this.kietMaterial;
				case "fenzy":
					return this.fenzyMaterial;
				default:
					return markMaterial;
			}
		}
	}
}
