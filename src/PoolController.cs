/*
 * Hands out instances of the prefabs under Resources/Prefabs/<pool>/<name>, reusing the ones given
 * back with pushElement. A new instance gets init once; every take places it under the given
 * parent at the given local position, activates it, then calls reset and onInstanced on the
 * GameElements of its root object.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolController : MonoBehaviour
{
	
	public static PoolController Instance;
	
	/// <summary>
	/// Instances given back and waiting, by key "pool/name"; each list is taken from its end, so
	/// the last instance pushed is the next one handed out.
	/// </summary>
	private Dictionary<string, List<GameObject>> freeElements = new Dictionary<string, List<GameObject>>();
	private Dictionary<GameObject, string> elementKeys = new Dictionary<GameObject, string>();
	
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// For pool "Coins" and name "Gold" the key is "Coins/Gold", and a new instance is loaded from
	/// Resources at "Prefabs/Coins/Gold"; the result is null when no prefab is there. Only the root
	/// object's GameElements are called, and every one of them is reset before any of them gets
	/// onInstanced.
	/// </summary>
	public GameObject getInstanceByName(string pool, string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		string key = pool + "/" + name;
		GameObject element = takeFreeElement(key);
		
		if(element == null)
		{
			element = createElement(key);
			if(element == null)
				return null;
		}
		
		// The position is local to the parent; with a null parent the instance sits at the scene
		// root, so the position is its world position.
		element.transform.parent = parent;
		element.transform.localPosition = position;
		element.SetActiveRecursively(true);
		
		GameElement[] gameElements = element.GetComponents<GameElement>();
		for(int i = 0; i < gameElements.Length; i++)
		{
			gameElements[i].reset();
		}
		for(int i = 0; i < gameElements.Length; i++)
		{
			gameElements[i].onInstanced();
		}
		
		return element;
	}
	
	public GameObject getRandomInstance(string pool, Transform parent, Vector3 position)
	{
		Object[] prefabs = Resources.LoadAll("Prefabs/" + pool);
		if(prefabs == null || prefabs.Length == 0)
		{
			Debug.LogWarning("PoolController: no prefabs in Prefabs/" + pool);
			return null;
		}
		
		// Random.Range with ints leaves out the upper bound, so each loaded prefab is equally
		// likely. The pick then goes through getInstanceByName by name, so a free instance of that
		// prefab is reused before a new one is made.
		Object prefab = prefabs[Random.Range(0, prefabs.Length)];
		return getInstanceByName(pool, prefab.name, parent, position);
	}
	
	public void pushElement(GameObject element)
	{
		if(element == null)
			return;
		
		// An object the pool did not make is still deactivated and moved under the pool before the
		// warning below, but it is not stored for reuse.
		element.SetActiveRecursively(false);
		element.transform.parent = transform;
		
		string key;
		if(!elementKeys.TryGetValue(element, out key))
		{
			Debug.LogWarning("PoolController: " + element.name + " was not made by the pool");
			return;
		}
		
		// The Contains check lists an instance only once when it is pushed twice, so the same
		// instance cannot be handed to two callers.
		if(!freeElements[key].Contains(element))
			freeElements[key].Add(element);
	}
	
	private GameObject takeFreeElement(string key)
	{
		List<GameObject> free;
		if(!freeElements.TryGetValue(key, out free))
			return null;
		
		// Skips instances destroyed while they were free.
		while(free.Count > 0)
		{
			GameObject element = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
			if(element != null)
				return element;
		}
		return null;
	}
	
	private GameObject createElement(string key)
	{
		Object prefab = Resources.Load("Prefabs/" + key);
		if(prefab == null)
		{
			Debug.LogWarning("PoolController: no prefab at Prefabs/" + key);
			return null;
		}
		
		GameObject element = (GameObject) Object.Instantiate(prefab);
		elementKeys.Add(element, key);
		// The free list is made at the first creation of a key, together with the elementKeys
		// entry, so pushElement can index freeElements directly for any key it finds.
		if(!freeElements.ContainsKey(key))
		{
			freeElements.Add(key, new List<GameObject>());
		}
		
		GameElement[] gameElements = element.GetComponents<GameElement>();
		for(int i = 0; i < gameElements.Length; i++)
		{
			gameElements[i].init();
		}
		return element;
	}
}
