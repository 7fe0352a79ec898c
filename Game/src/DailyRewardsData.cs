/*
 * Lists the daily reward rows in order. total sums the reward count of every row, recomputed on
 * each read.
 */
using UnityEngine;
using System;

[Serializable]
public class DailyRewardsData
{
	public DailyRewards[] entries;
	public int total 
	{
		get
		{
			int total = 0;
			for (int i = 0; i < entries.Length; ++i)
			{
				total += entries[i].rewards.Length;
			}
			return total;
		}
	}
}
