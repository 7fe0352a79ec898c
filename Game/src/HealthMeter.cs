using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Meter over a boss or a hurt enemy: a row of heart icons for the hearts left, and a bar for the
/// part of the current heart that is left.
/// </summary>
public class HealthMeter : MonoBehaviour
{
	public List<Transform> hearts = new List<Transform>();

	/// <summary>
	/// Scaled along x from 0 (empty) to 1 (full).
	/// </summary>
	public Transform bar;

	public void SetValues(int heartCount, float fraction)
	{
		for (int i = 0; i < hearts.Count; i++)
		{
			hearts[i].gameObject.SetActive(i < heartCount);
		}
		if (bar != null)
		{
			Vector3 scale = bar.localScale;
			scale.x = Mathf.Clamp01(fraction);
			bar.localScale = scale;
		}
	}
}
