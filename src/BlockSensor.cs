/*
 * When a Sensor-tagged trigger enters, recycles that sensor's block size into the level and then
 * destroys the sensor.
 */
using UnityEngine;

public class BlockSensor : MonoBehaviour {
	
	void OnTriggerEnter(Collider collider){
		if(collider.tag == "Sensor"){
			Sensor sensor = collider.GetComponent<Sensor>();
			GameController.Instance.level.recicle(sensor.blockSize);
			GameController.Instance.level.destroySensor(sensor);
		}
	}
}
