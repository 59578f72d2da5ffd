// Stand-in for the plug-ins' native callback path (their SDKs answer later, through UnitySendMessage to a hidden manager object).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hidden object that runs the plug-in stand-ins' callbacks in the next frame's Update, as a
/// device SDK answers after the call returns. It lives across scene loads and is built again
/// when EngineHost.Reset has destroyed it (its pending callbacks go with it).
/// </summary>
internal class PluginCallbacks : MonoBehaviour
{
	private static PluginCallbacks runner;

	private List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

	public static void Later(Action action)
	{
		if (runner == null)
		{
			GameObject holder = new GameObject("PluginCallbacks");
			DontDestroyOnLoad(holder);
			runner = holder.AddComponent<PluginCallbacks>();
		}
		runner.queue.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
	}

	void Update()
	{
		// Only callbacks queued in an earlier frame are due; those they queue wait for the next one.
		List<KeyValuePair<int, Action>> due = queue.FindAll(item => item.Key < Time.frameCount);
		queue.RemoveAll(item => item.Key < Time.frameCount);
		foreach (KeyValuePair<int, Action> item in due)
		{
			item.Value();
		}
	}
}
