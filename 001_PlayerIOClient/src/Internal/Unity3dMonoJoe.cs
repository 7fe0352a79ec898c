using UnityEngine;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The MonoBehaviour that runs the library's coroutines (the message pump and the HTTP calls).
	/// Get creates it on first use, on a GameObject that survives scene loads.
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
	}
}
