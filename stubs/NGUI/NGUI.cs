/*
 * A plain stand-in for the NGUI widgets (stubs/NGUI), written for this project from how its
 * scripts use them; it is not NGUI's code. Widgets keep their alpha and text; an input adds what
 * is typed (OnInput); a panel's widgets are the active widgets below it; Localization keeps the
 * current language and, with no language file loaded, gives each key as its text.
 */
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T>
{
	readonly List<T> items;

	public BetterList(IEnumerable<T> items)
	{
		this.items = new List<T>(items);
	}

	public int size { get { return items.Count; } }
	public T this[int i] { get { return items[i]; } set { items[i] = value; } }
}

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;

	/// <summary>Nothing is drawn here, so there is nothing to redraw.</summary>
	public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public BetterList<UIWidget> widgets { get { return new BetterList<UIWidget>(GetComponentsInChildren<UIWidget>()); } }
}

public class UIInput : MonoBehaviour
{
	public string text = "";

	/// <summary>What the player types into the input, as NGUI's UICamera sends it.</summary>
	void OnInput(string input)
	{
		text += input;
	}
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}

public class Localization : MonoBehaviour
{
	static Localization current;
	public string currentLanguage = "English";

	public static Localization instance
	{
		get
		{
			if (current == null) current = new GameObject("Localization").AddComponent<Localization>();
			return current;
		}
	}

	/// <summary>No language file is loaded in this stand-in, so each key stands for its own text.</summary>
	public string Get(string key)
	{
		return key;
	}
}
