// Stand-in for the UI kit the windows are built with: labels, buttons, sprites, panels, grids,
// toggles and click listeners. Only what the game's scripts call.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }
public class UIButton : MonoBehaviour { }
public class UI2DSprite : MonoBehaviour { }
public class UIPanel : MonoBehaviour { }
public class UIDragCamera : MonoBehaviour { }

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 80;

	// Orders the children by name and lays them out in a column.
	public void Reposition()
	{
		transform.children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = new Vector3(0, -i * cellHeight, 0);
	}
}

public class UIToggle : MonoBehaviour
{
	private bool _value;
	public Action onChange;

	public bool value
	{
		get { return _value; }
		set
		{
			if (_value == value)
				return;
			_value = value;
			onChange?.Invoke();
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void FloatDelegate(GameObject go, float delta);
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go) { return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>(); }
}
