/*
 * Facade that adds a DataWebplayerController component in Awake and forwards data access, loading,
 * saving and resetting to it.
 */
using UnityEngine;
using System.Xml.Serialization;

public class DataController : MonoBehaviour 
{
	public DataWebplayerController dataDependantController;
	void Awake() 
	{
		dataDependantController = gameObject.AddComponent<DataWebplayerController>();
	}

	public GameDataModel getData() 
	{
		return dataDependantController.data;
	}

	public void load() 
	{
		dataDependantController.load();
	}

	public void save() 
	{
		dataDependantController.save();
	}

	public void reset() 
	{
		dataDependantController.reset();
	}
}
