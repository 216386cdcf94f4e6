using System.Collections.Generic;
using UnityEngine;

public class Factory : MonoBehaviour
{
	public ObjectPool phraseTextPool = new ObjectPool ();
}

/// <summary>
/// Hands out copies of the prefab, reusing those that were deactivated.
/// </summary>
[System.Serializable]
public class ObjectPool
{
	public Component prefab;

	private List<Component> objects = new List<Component> ();

	public Component Obtain ()
	{
		Component obj = objects.Find (o => !o.gameObject.activeSelf);

		if (obj == null) {
			obj = Object.Instantiate (prefab);
			objects.Add (obj);
		}

		return obj;
	}
}
