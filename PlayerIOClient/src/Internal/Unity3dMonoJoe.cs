using System.Collections.Generic;
using UnityEngine;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The MonoBehaviour that runs the library's coroutines (the message pump and the HTTP calls).
	/// Get creates it on first use, on a GameObject that survives scene loads, and again when
	/// that object has been destroyed (a destroyed instance compares equal to null).
	/// </summary>
	internal class Unity3dMonoJoe : MonoBehaviour
	{
		private static Unity3dMonoJoe instance;

		public static Unity3dMonoJoe Get()
		{
			if (instance == null)
			{
				GameObject go = new GameObject("Unity3dMonoJoe");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Unity3dMonoJoe>();
			}
			return instance;
		}

		/// <summary>
		/// The backend's web dialogs (profiles, game requests, payments) open in the page that
		/// hosts a web player. Outside a web page there is none, so the callback gets a result
		/// with an "error" entry, as a dialog that could not open reports it.
		/// </summary>
		internal static void ShowDialog(string dialog, Dictionary<string, string> arguments, string token, Callback<Dictionary<string, string>> callback)
		{
			callback(new Dictionary<string, string> { { "error", "The dialog '" + dialog + "' needs a web page, and this platform (" + Application.platform + ") has none." } });
		}
	}
}
