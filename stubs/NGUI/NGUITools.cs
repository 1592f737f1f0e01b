// Replacement for NGUI (not NGUI's code): NGUITools, helpers over the object tree.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>The component of that type on the object, added when it has none.</summary>
	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	/// <summary>The first component of that type on the object or one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>A new empty object under the parent, on the parent's layer, at its origin.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	/// <summary>A copy of the prefab under the parent, on the parent's layer, at its origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (go == null) return null;
		go.name = prefab.name;
		Attach(parent, go);
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>Hit areas are not computed headless: clicks reach an object by its path. The object's widget (whose
	/// width and height a collider would take) is answered.</summary>
	public static UIWidget AddWidgetCollider(GameObject go)
	{
		return go != null ? go.GetComponent<UIWidget>() : null;
	}

	/// <summary>Raises (or lowers) the depth of everything under the object: its panels when it holds any (answers 1),
	/// else its widgets (answers 2); 0 when there is neither.</summary>
	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null) return 0;
		UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
		if (panels.Length > 0)
		{
			foreach (UIPanel p in panels) p.depth += adjustment;
			return 1;
		}
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget w in widgets) w.depth += adjustment;
		return widgets.Length > 0 ? 2 : 0;
	}

	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj != null) UnityEngine.Object.Destroy(obj);
	}

	/// <summary>True when a reference field that NGUI reads as "this object when unset" is unset: null, or the blank
	/// object the engine fills unset prefab references with (a bare child named after the field).</summary>
	internal static bool IsUnsetField(GameObject value, Component owner, string fieldName)
	{
		if (value == null) return true;
		Transform t = value.transform;
		return value.name == fieldName && t.parent == owner.transform && t.childCount == 0
			&& value.GetComponents<Component>().Length == 1;
	}
}
