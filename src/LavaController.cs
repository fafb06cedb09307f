/*
 * Keeps the lava under the character in x and z and raises it with the last tile's height level,
 * offset from the starting y recorded in Start.
 */
using UnityEngine;

public class LavaController : Controller {
	
	public GameObject lava;
	
	public Vector3 initPos;
	public float ySpeed;
	
	void Start()
	{
		initPos = lava.transform.position;	
	}
	
	public override void update()
	{
		float posX = GameController.Instance.charController.transform.position.x;
		float posY = GameController.Instance.level.lastTile.height * Level.floorHeight + initPos.y;
		float posZ = GameController.Instance.charController.transform.position.z;
		lava.transform.position = new Vector3(posX, posY, posZ);	
	}	
}
