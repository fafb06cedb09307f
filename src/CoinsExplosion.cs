/*
 * Plays the animation on each coin and moves the burst to the player's position.
 */
using UnityEngine;

public class CoinsExplosion : MonoBehaviour 
{
	public GameObject[] coin;
	// Use this for initialization
	void Start () {
	}

	void Update () {
	}

	public void onExplode()
	{
		foreach (GameObject g in coin)
		{
			g.animation.Play();
		}
		transform.position = GameController.Instance.charController.gameObject.transform.position;
	}
}
