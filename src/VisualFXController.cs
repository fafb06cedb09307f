using UnityEngine;
using System.Collections.Generic;

public class VisualFXController : MonoBehaviour 
{
	Dictionary<string, VisualFXElement> dictionary = new Dictionary<string, VisualFXElement>();

	void Start() 
	{
		link();
	}
	
	public void link() 
	{
		VisualFXElement[] vElements = GetComponentsInChildren<VisualFXElement>();
		foreach(VisualFXElement elem in vElements)
		{
			dictionary[elem.gameObject.name] = elem;
		}
	}
	
	// Play the effect and return its to give possibility for the caller
	// control the fx manually, if needed.
	public VisualFXElement play(string name, Vector3 pos, Quaternion rot) 
	{
		if(!dictionary.ContainsKey(name))
			return null;

		VisualFXElement vfxElem = dictionary[name];
		vfxElem.play(pos, rot);
		
		return vfxElem;
	}
}
