using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances of prefabs. Destroy switches an instance off and keeps it for the next
/// Instantiate of the same prefab; objects that did not come from the pool are really destroyed.
/// Instances destroyed by a scene load are skipped.
/// </summary>
public static class Pool
{
	// free instances by prefab
	private static Dictionary<Transform, Stack<Transform>> free = new Dictionary<Transform, Stack<Transform>>();
	// the prefab of each instance made or taken in by the pool
	private static Dictionary<GameObject, Transform> prefabOf = new Dictionary<GameObject, Transform>();

	public static Transform Instantiate(Transform prefab)
	{
		return Instantiate(prefab, prefab.position, prefab.rotation);
	}

	public static Transform Instantiate(Transform prefab, Vector3 position, Quaternion rotation)
	{
		Stack<Transform> stack;
		if (free.TryGetValue(prefab, out stack))
		{
			while (stack.Count > 0)
			{
				Transform reused = stack.Pop();
				if (reused != null)
				{
					reused.position = position;
					reused.rotation = rotation;
					reused.gameObject.SetActive(true);
					return reused;
				}
			}
		}

		Transform instance = (Transform)Object.Instantiate(prefab, position, rotation);
		prefabOf[instance.gameObject] = prefab;
		return instance;
	}

	/// <summary>
	/// Returns a pooled instance to its pool; destroys anything else.
	/// </summary>
	public static void Destroy(GameObject go)
	{
		Transform prefab;
		if (go != null && prefabOf.TryGetValue(go, out prefab))
		{
			Destroy(go, prefab);
		}
		else
		{
			Object.Destroy(go);
		}
	}

	public static void Destroy(Transform t)
	{
		Destroy(t.gameObject);
	}

	/// <summary>
	/// Puts the object, switched off, into the pool of the given prefab.
	/// </summary>
	public static void Destroy(GameObject go, Transform prefab)
	{
		if (go == null)
		{
			return;
		}
		if (prefab == null)
		{
			Object.Destroy(go);
			return;
		}

		go.SetActive(false);
		prefabOf[go] = prefab;
		Stack<Transform> stack;
		if (!free.TryGetValue(prefab, out stack))
		{
			stack = new Stack<Transform>();
			free[prefab] = stack;
		}
		if (!stack.Contains(go.transform))
		{
			stack.Push(go.transform);
		}
	}

	/// <summary>
	/// Destroys every pooled instance that is not in use and forgets all instances (before a scene
	/// change).
	/// </summary>
	public static void DestroyAllPools()
	{
		foreach (Stack<Transform> stack in free.Values)
		{
			foreach (Transform t in stack)
			{
				if (t != null)
				{
					Object.Destroy(t.gameObject);
				}
			}
		}
		free.Clear();
		prefabOf.Clear();
	}

	/// <summary>
	/// Takes in an instance of the prefab baked into the scene, as a free instance.
	/// </summary>
	public static void AddPrebakedObject(Transform prefab, Transform obj)
	{
		Destroy(obj.gameObject, prefab);
	}
}
