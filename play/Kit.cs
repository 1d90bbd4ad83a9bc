using UnityEngine;

/// <summary>Helpers for the scene builders: objects as a scene file would hold them.</summary>
public static class Kit
{
	public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", int layer = 0)
	{
		GameObject go = new GameObject(name) { tag = tag, layer = layer };
		if (parent == null) return go;
		// A scene file holds a child at its local place: it starts at its parent's origin.
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>Puts an object at a local place.</summary>
	public static GameObject At(GameObject go, float x, float y, float z = 0)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, parent, "Untagged", parent == null ? 0 : parent.layer).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>A button that sends a message to the object at path (the game's CustomGUIButton).</summary>
	public static GameObject Button(string name, GameObject parent, string path, string function, int layer = 0)
	{
		GameObject go = Obj(name, parent, "Untagged", layer);
		go.AddComponent<BoxCollider>();
		CustomGUIButton button = go.AddComponent<CustomGUIButton>();
		button.pathToObject = path;
		button.functionName = function;
		return go;
	}

	/// <summary>A button that sends a message with an int to a receiver (the game's OnclickEvent).</summary>
	public static GameObject IntButton(string name, GameObject parent, GameObject receiver, string function, int value, int layer = 0)
	{
		GameObject go = Obj(name, parent, "Untagged", layer);
		go.AddComponent<BoxCollider>();
		OnclickEvent click = go.AddComponent<OnclickEvent>();
		click.receiver = receiver;
		click.functionName = function;
		click.intParameter = value;
		return go;
	}
}
