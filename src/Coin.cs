/*
 * Collectible coin run as a small state machine. IDLE spins the mesh, while COLLECTED and
 * MAGNETIZED both fly the coin toward the coin counter dummy, shrinking it, and hand it to the
 * item controller once the flight time elapses. Ball or character contact starts collection with a
 * sound, and magnetize starts the same flight silently. Any other trigger except the magnet field
 * destroys the coin. Colour and size choose a material and a mesh with its scale, and the starting
 * spin angle depends on the coin's world z position. Frames arrive through the GameElement update
 * override.
 */
using System;
using UnityEngine;

public class Coin : GameElement {

	/// <summary>
	/// Seconds the flight to the counter takes, which is also the end condition in
	/// collectedBehaviour.
	/// </summary>
	private float collectedTime = 0.3f;
	private float magnetTime = 0.5f;

	public Vector3 rotationSpeed = new Vector3(0.0f, 0f, 8f);

	#region TYPES 
	public enum State {IDLE, MAGNETIZED, COLLECTED};
	public enum CoinColor {YELLOW, RED, BLUE};
	public enum CoinSize {SMALL, BIG};
	#endregion

	public State state;
	public CoinColor coinColor;
	public CoinSize coinSize;
	/// <summary>
	/// Elapsed flight time and start position, both reset by collected and magnetize before a
	/// flight begins.
	/// </summary>
	private float currentTime;
	private Vector3 initPos;
	public GameObject mesh;
	public Renderer meshRenderer;
	public MeshFilter meshFilter;
	public Material yellowCoinMaterial;
	public Material blueCoinMaterial;
	public Material redCoinMaterial;
	public Mesh smallMesh;
	public Mesh bigMesh;
	public float factor = 10f; 

	void Start() 
	{
		setCoinColor(coinColor);
		setCoinSize(coinSize);
		setRotation();
	}

	public override void update() 
	{
		switch (state) 
		{
			case State.IDLE:
			idleBehaviour();
			break;
			case State.COLLECTED:
			collectedBehaviour();
			break;
			case State.MAGNETIZED:
			magnetizedBehaviour();
			break;
		}
	}

	public void setCoinColor(CoinColor coinColor) 
	{
		switch(coinColor) 
		{
			case CoinColor.YELLOW :
				meshRenderer.material = yellowCoinMaterial;
				break;
			case CoinColor.RED :
				meshRenderer.material = redCoinMaterial;
				break;
			case CoinColor.BLUE :
				meshRenderer.material = blueCoinMaterial;
				break;
		}
	}

	public void setCoinSize(CoinSize coinSize) 
	{
		// Uniform scales for the mesh child: 0.45 for SMALL and 0.95 for BIG.
		float smallValue = 0.45f;
		float bigValue = 0.95f;
		switch(coinSize) 
		{
			case CoinSize.SMALL :
				mesh.transform.localScale = new Vector3(smallValue, smallValue, smallValue);
				meshFilter.mesh = smallMesh;
				break;
			case CoinSize.BIG :
				mesh.transform.localScale = new Vector3(bigValue, bigValue, bigValue);
				meshFilter.mesh = bigMesh;
				break;
		}
		
	}


	#region STATE_BEHAVIOURS

	private void idleBehaviour() 
	{
		mesh.transform.Rotate(rotationSpeed);
	}

	private void collectedBehaviour() 
	{
		Vector3 dummyPos = GameController.Instance.coinCounterDummy.transform.position;
		// Eases from the position captured at collection toward the dummy's position, which is
		// re-read every frame so a moving counter is followed.
		Vector3 newPos = Equations.ChangeVector(currentTime, initPos, dummyPos-initPos, collectedTime, Ease.EaseInOutSine);
		transform.position = newPos;
		// Scale eases from a start of 1 with a change of -0.8 over the same time.
		transform.localScale = (Vector3.one) * Equations.ChangeFloat(currentTime, 1f, -0.8f, collectedTime, Ease.EaseInOutSine);
		// Time advances after positioning, so the first frame draws at t = 0. Once 0.3 s have
		// accumulated, the item controller takes the coin back.
		currentTime+=Time.deltaTime;
		if(currentTime>=collectedTime)
		{
			GameController.Instance.itemController.colledtedItem(this);
		}
	}

	private void magnetizedBehaviour() 
	{
		collectedBehaviour();
	}

	#endregion

	void OnTriggerEnter(Collider collider) 
	{
		if(collider.tag == "Ball" || collider.tag == "Char") 
		{
			collected();
		}
		
		else if(collider.tag != "Magnet") 
		{
			GameController.Instance.itemController.destroyItem (this);
		}
	}

	public void collected() 
	{
		state = State.COLLECTED;
		currentTime = 0f;
		initPos = transform.position;
		GameController.Instance.audioFXController.play("Coin");
	}

	public void magnetize() 
	{
		state = State.MAGNETIZED;
		currentTime = 0f;
		initPos = transform.position;
	}

	/// <summary>
	/// Restores IDLE and full scale so a pooled coin is not reused mid-flight or shrunk.
	/// </summary>
	public override void reset() 
	{
		state = State.IDLE;
		transform.localScale = Vector3.one;
	}

	public override void onInstanced() 
	{
		setRotation();
	}

	private void setRotation() 
	{
		// The spin phase follows world z: z 12 with factor 10 gives 120 degrees, so coins placed
		// in a row start at different angles.
		mesh.transform.localEulerAngles =new Vector3(90,transform.position.z*factor,0);
	}
}
