/*
 * Shows the power-up panel and the icon at the index given by type, which must be a valid index
 * into powerUps.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUpGUIController : GUIController
{
	public List<GameObject> powerUps = new List<GameObject>();	

	public void activatePowerUp(int type)
	{
		panel.gameObject.active = true;
		powerUps[type].active= true;
	}

}
