/*
 * Feedback controller whose reset parks the coin explosion 10 units along negative z.
 */
using UnityEngine;

public class FeedbackController : Controller
{
	public CoinsExplosion coinsExplosion;

	public FeedbackController ()
	{

	}

	public override void reset()
	{
		coinsExplosion.transform.position = Vector3.forward * -10;
	}
}
