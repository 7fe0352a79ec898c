using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out a list's elements one after another from its own position: downwards for a vertical
/// list, rightwards for a horizontal one. Keeps the half-size (extents) of each element and the
/// bounds around all of them, which Update recomputes.
/// </summary>
public class MUIMultiBounds : MonoBehaviour
{
	public List<GameObject> boundsObjects = new List<GameObject>();
	public List<Vector3> boundsObjectExtents = new List<Vector3>();
	public Bounds bounds;

	public void Update()
	{
		if (boundsObjects.Count == 0)
		{
			bounds = new Bounds(transform.position, Vector3.zero);
			return;
		}
		bounds = GetBoundsFromObject(boundsObjects[0]);
		foreach (GameObject o in boundsObjects)
		{
			if (o != null)
			{
				bounds.Encapsulate(GetBoundsFromObject(o));
			}
		}
	}

	public void clear()
	{
		boundsObjects.Clear();
		boundsObjectExtents.Clear();
		Update();
	}

	public void AddBoundsObject(GameObject o, bool vertical)
	{
		AddBoundsObject(o, vertical, 0f);
	}

	/// <summary>
	/// Puts the element after the last one; overlapPercent (0..1 of the element's own size) pulls
	/// it back over the one before.
	/// </summary>
	public void AddBoundsObject(GameObject o, bool vertical, float overlapPercent)
	{
		o.transform.parent = transform;
		Bounds b = GetBoundsFromObject(o);

		Vector3 start = transform.position;
		if (boundsObjects.Count > 0)
		{
			Update();
			start = vertical ? new Vector3(start.x, bounds.center.y - bounds.extents.y, start.z)
			                 : new Vector3(bounds.center.x + bounds.extents.x, start.y, start.z);
			start += (vertical ? Vector3.up * b.extents.y : -Vector3.right * b.extents.x) * 2f * overlapPercent;
		}

		// Move the element so that its near edge sits on start, centred across the list.
		Vector3 target = vertical ? new Vector3(start.x, start.y - b.extents.y, start.z)
		                          : new Vector3(start.x + b.extents.x, start.y, start.z);
		o.transform.position += target - b.center;

		boundsObjects.Add(o);
		boundsObjectExtents.Add(b.extents);
		Update();
	}

	/// <summary>
	/// Takes the element out of the layout (it is not destroyed) and moves the ones after it back
	/// into its place.
	/// </summary>
	public void RemoveBoundsObjectAt(int index, bool vertical)
	{
		Vector3 size = boundsObjectExtents[index] * 2f;
		Vector3 shift = vertical ? Vector3.up * size.y : -Vector3.right * size.x;
		for (int i = index + 1; i < boundsObjects.Count; i++)
		{
			if (boundsObjects[i] != null)
			{
				boundsObjects[i].transform.position += shift;
			}
		}
		boundsObjects.RemoveAt(index);
		boundsObjectExtents.RemoveAt(index);
		Update();
	}

	public Vector3 GetExtentsForObject(int index)
	{
		return boundsObjectExtents[index];
	}

	/// <summary>
	/// The bounds around the colliders of the object and its children; a point at its position when
	/// it has none.
	/// </summary>
	public static Bounds GetBoundsFromObject(GameObject o)
	{
		Collider[] colliders = o.GetComponentsInChildren<Collider>(true);
		if (colliders.Length == 0)
		{
			return new Bounds(o.transform.position, Vector3.zero);
		}
		Bounds bounds = colliders[0].bounds;
		foreach (Collider c in colliders)
		{
			bounds.Encapsulate(c.bounds);
		}
		return bounds;
	}
}
