/*
 * The example's small helpers for making a scene in code, as Unity's editor would: objects,
 * colliders, labels, animation clips, blank art, prefabs registered in Resources, and timelines
 * made of TimelineEvents carrying the project's Actions.
 */
using System;
using UnityEngine;

public static class Build
{
	public static GameObject obj(string name, Transform parent = null, Vector3 localPosition = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static T add<T>(GameObject go, Action<T> setup = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (setup != null) setup(c);
		return c;
	}

	public static BoxCollider box(GameObject go, Vector3 center, Vector3 size, bool trigger, string tag = null)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.center = center;
		b.size = size;
		b.isTrigger = trigger;
		if (tag != null) go.tag = tag;
		return b;
	}

	/// <summary>A label that timelines can fade.</summary>
	public static UILabel label(string name, Transform parent, string text = "")
	{
		GameObject go = obj(name, parent);
		go.AddComponent<FadeObject>();
		UILabel l = go.AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	public static UITexture texture(string name, Transform parent, Texture texture)
	{
		UITexture t = obj(name, parent).AddComponent<UITexture>();
		t.mainTexture = texture;
		return t;
	}

	public static Animation clip(GameObject go, string name, float length, bool loop = false)
	{
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		a.AddClip(new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once }, name);
		return a;
	}

	public static Material material(string name)
	{
		return new Material(Shader.Find("Diffuse")) { name = name };
	}

	/// <summary>Blank art: an empty mesh with a plain material.</summary>
	public static GameObject mesh(string name, Transform parent)
	{
		GameObject go = obj(name, parent);
		go.AddComponent<MeshFilter>().mesh = new Mesh { name = name };
		go.AddComponent<MeshRenderer>().material = material(name);
		return go;
	}

	public static GameObject prefab(string path, GameObject go)
	{
		Resources.register("Prefabs/" + path, go);
		return go;
	}

	public static GameObject timeline(string name)
	{
		GameObject t = obj(name);
		t.AddComponent<Timeline>();
		prefab("Timelines/" + name, t);
		return t;
	}

	/// <summary>An event of the timeline at a time, carrying one action.</summary>
	public static T at<T>(GameObject timeline, float time, Action<T> setup = null) where T : Action
	{
		GameObject e = obj(typeof(T).Name + "@" + time, timeline.transform);
		e.AddComponent<TimelineEvent>().deltaTime = time;
		return add(e, setup);
	}

	public static void fade(GameObject timeline, float time, bool fadeIn, params string[] objects)
	{
		at<ActionFadeGOList>(timeline, time, a =>
		{
			a.objectList = objects;
			a.isFadeIn = fadeIn;
			a.fadeTime = 0.3f;
			a.maxFade = 1;
		});
	}

	/// <summary>The coin prefab, GamePlay/Coin, with what Coin's Start and setCoinSize need.</summary>
	public static GameObject coin()
	{
		GameObject coin = obj("Coin");
		box(coin, Vector3.zero, new Vector3(2, 2, 2), true, "Item");
		GameObject coinMesh = mesh("Mesh", coin.transform);
		add<Coin>(coin, c =>
		{
			c.mesh = coinMesh;
			c.meshRenderer = coinMesh.renderer;
			c.meshFilter = coinMesh.GetComponent<MeshFilter>();
			c.yellowCoinMaterial = material("YellowCoin");
			c.redCoinMaterial = material("RedCoin");
			c.blueCoinMaterial = material("BlueCoin");
			c.smallMesh = new Mesh { name = "SmallCoin" };
			c.bigMesh = new Mesh { name = "BigCoin" };
		});
		return prefab("GamePlay/Coin", coin);
	}
}
