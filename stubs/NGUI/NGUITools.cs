// Stand-in for NGUI's NGUITools: the two helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	// The component on the object or the nearest parent that has one.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}

	// Active in the hierarchy: the object and all its parents active.
	public static bool GetActive(GameObject go)
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			if (!t.gameObject.activeSelf) return false;
		}
		return go != null;
	}
}
