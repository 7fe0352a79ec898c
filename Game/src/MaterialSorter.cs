/*
 * Sets this object's material render queue once at Awake.
 */
using UnityEngine;

public class MaterialSorter : MonoBehaviour {
	
	public int renderQueue = 3001;

	void Awake()
	{
		Renderer r = gameObject.GetComponent(typeof(Renderer)) as Renderer;
		// Assigning through r.material creates a per-renderer instance; 3001 sorts just after
		// Unity's Transparent queue of 3000.
		r.material.renderQueue = renderQueue;
	}
}
