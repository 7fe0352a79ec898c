/*
 * Binds one child MUISlider to a value that subclasses read and write. On Awake and on each
 * enable, the slider is set to the subclass's current value and the heading placeholder is filled
 * in. Each slide then rewrites the heading with the value and passes the value to OnSliderUpdated.
 */
using UnityEngine;

public abstract class SliderBase : MonoBehaviour
{
	public string heading = string.Empty;
	abstract public float GetSliderValue();
	abstract public void OnSliderUpdated(float val);

	MUISlider slider;
	virtual public void Init()
	{
	}
	void Awake()
	{
		// Passing true includes inactive children; only the first slider found is driven.
		MUISlider[] sliders = transform.GetComponentsInChildren<MUISlider>(true);
		if (sliders.Length == 0) { Debug.LogError(name + ": No MUISlider components found in children!"); return; }
		if (sliders.Length > 1) { Debug.LogWarning(name +": Too many MUISlider components found in children! What do I do!?"); }
        
        slider = sliders[0];
        slider.SetSlidingCallback(SliderUpdated);

		OnEnable();
	}

	void OnEnable()
	{
		slider.SetScrollValue(GetSliderValue(), true);
		
		// Replaces the "sliderheading" placeholder under this transform with the plain heading.
		Util.DoReplacements( transform, "sliderheading", heading);
	}

	void SliderUpdated(MUIElement element) { 
		// Appends the value to two decimals, so heading "Music" and value 0.5 give "Music 0.50".
		Util.DoReplacements( transform, "sliderheading", heading + " " + slider.GetScrollValue().ToString("N2"));
		OnSliderUpdated(slider.GetScrollValue());
	}

}
