// Part of the billing stand-ins (GoogleIAB.cs, AmazonIAP.cs): the SDKs' native side answers
// through Unity messages, so their manager events arrive on a later frame, never inside the call
// that asked; this runs queued events on the next frame from a hidden object.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class NextFrame : MonoBehaviour
{
	static NextFrame runner;
	static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

	/// <summary>
	/// Runs the action on the first frame after the current one. Once the hidden object is gone
	/// (the engine was reset), events still queued for the old one are dropped.
	/// </summary>
	internal static void Run(Action action)
	{
		if (runner == null)
		{
			queue.Clear();
			GameObject go = new GameObject("PluginEvents");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<NextFrame>();
		}
		queue.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
	}

	void Update()
	{
		List<KeyValuePair<int, Action>> due = queue.FindAll(e => e.Key < Time.frameCount);
		queue.RemoveAll(e => e.Key < Time.frameCount);
		foreach (KeyValuePair<int, Action> e in due)
			e.Value();
	}
}
