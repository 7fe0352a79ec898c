/*
 * Shows the effect objects for one combo level. Awake gathers the eight lists in order, and
 * SetCombo activates only the list for the given level and hides all the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboEffect : MonoBehaviour
{
	public List<Transform> combo1x = new List<Transform>();
	public List<Transform> combo2x = new List<Transform>();
	public List<Transform> combo3x = new List<Transform>();
	public List<Transform> combo4x = new List<Transform>();
	public List<Transform> combo5x = new List<Transform>();
    public List<Transform> combo6x = new List<Transform>();
    public List<Transform> combo7x = new List<Transform>();
    public List<Transform> max = new List<Transform>();

	internal List<List<Transform>> combos = new List<List<Transform>>();

	public void Awake()
	{
		combos.Add(combo1x);
		combos.Add(combo2x);
		combos.Add(combo3x);
		combos.Add(combo4x);
		combos.Add(combo5x);
        combos.Add(combo6x);
        combos.Add(combo7x);
        combos.Add(max);
	}

	public void SetCombo(int combo)
	{
        // Levels past the last list, or at the tuning cap, map to the max list. Example: combo 3
        // shows combo3x at index 2, combo 9 shows max, and combo 0 or less hides everything.
        if (combo > combos.Count - 1 || combo >= GameTuningParameters.instance._maxCombo)
		{
			combo = combos.Count;
		}
		combo--;

		for (int i = 0; i < combos.Count; i++)
		{
			var transforms = combos[i];
			for (int j = 0; j < transforms.Count; j++)
			{
                transforms[j].gameObject.SetActive(i == combo);
			}
		}
		if (combo >= 0)
		{
			for (int i = 0; i < combos[combo].Count; i++)
			{
                combos[combo][i].gameObject.SetActive(true);            
				AnalyticsManager.LevelAndSessionCounter("Combo." + (combo+1) + "X");
			}
		}
	}
}
