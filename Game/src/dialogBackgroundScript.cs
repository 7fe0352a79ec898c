/*
 * Enabling or disabling shows both electric lines and plays the matching animation; Update hides
 * the lines and spawns dialogPrefab through Pool once killTime reaches the clip length.
 */
using UnityEngine;

public class dialogBackgroundScript : MonoBehaviour
{
	public GameObject ElectricLine1;
	public GameObject ElectricLine2;
	internal float killTime;
	internal float animTime;
	bool notkilled = false;
	public Transform dialogPrefab;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		killTime += Time.deltaTime;
		// notkilled is never cleared, so the spawn happens at most once per component instance.
		if (killTime >= animTime && !notkilled)
		{
			ElectricLine1.SetActive(false);
			ElectricLine2.SetActive(false);
			Pool.Instantiate(dialogPrefab);
			notkilled = true;
		}
	}
	
	void OnEnable()
	{
		animateBackground(true);
	}
	
	void OnDisable()
	{
		animateBackground(false);
	}

	void animateBackground(bool enabling)
	{
		killTime = 0f;
		ElectricLine1.SetActive(true);
		ElectricLine2.SetActive(true);
		if (enabling)
			animation.Play("dialogAnimationOn");
		else
			animation.Play("dialogAnimationOff");
		animTime = animation.clip.length;
		Debug.Log("Anim Time = " + animTime);
	}
}
