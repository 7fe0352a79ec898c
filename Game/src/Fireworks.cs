using UnityEngine;
using System.Collections;

public class Fireworks : MonoBehaviour {
	
	public Transform firework;
	
	public float closestDistance = 8.0f;
	public float furthestDistance = 12.0f;

	// Use this for initialization
	void Start () {
		//Change fix delta time to 0.01 so test runs at 100fps. Otherwise difficult to
		//detect errors particle system with low timescale selected.
		if (Application.isEditor){
			Time.fixedDeltaTime = 0.01f;
		}
		
		// For some reason Multitouch causes problems
		Input.multiTouchEnabled = false;

		
	}
	
	IEnumerator ShootFirework (Vector2 touchPosition) {
		Ray ray = Camera.main.ScreenPointToRay(touchPosition);
		
		// Spawns at a random depth along the touch ray, between closestDistance and
		// furthestDistance, so 8 to 12 units from the camera by default.
		Transform go = Instantiate(firework, ray.GetPoint(Random.Range(closestDistance, furthestDistance)), Quaternion.identity) as Transform;

		yield return true;
	}
		
	void Update(){
		
		int nbTouches = Input.touchCount;
		
		// manage touches
		if(nbTouches > 0){
			// Only touch 0 is read; multitouch is turned off in Start.
			Touch touch0 = Input.GetTouch(0);
			if(touch0.phase == TouchPhase.Began){
				StartCoroutine(ShootFirework(touch0.position));
			}
		}
	}	
}
