using UnityEngine;

/// <summary>
/// A bar filled from 0 to 1 by scaling its bar along x. The shown fill moves towards the set
/// progress at fillSpeed per second, or jumps there.
/// </summary>
public class MUIProgressBar : MUIElement
{
	public Transform bar;
	public float fillSpeed = 2f;

	private float progress;
	private float shown;

	public void SetProgress(float newProgress)
	{
		SetProgress(newProgress, false);
	}

	/// <summary>
	/// immediate shows the new progress at once instead of filling towards it.
	/// </summary>
	public void SetProgress(float newProgress, bool immediate)
	{
		progress = Mathf.Clamp01(newProgress);
		if (immediate)
		{
			shown = progress;
			ShowFill();
		}
	}

	void Update()
	{
		if (shown != progress)
		{
			float step = fillSpeed * MUISystem.UIDeltaTime;
			shown = shown < progress ? Mathf.Min(progress, shown + step) : Mathf.Max(progress, shown - step);
			ShowFill();
		}
	}

	private void ShowFill()
	{
		if (bar != null)
		{
			Vector3 scale = bar.localScale;
			scale.x = shown;
			bar.localScale = scale;
		}
	}
}
