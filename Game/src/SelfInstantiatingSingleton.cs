using UnityEngine;

/// <summary>
/// Like Singleton, but creates a GameObject holding a T when none exists.
/// </summary>
public static class SelfInstantiatingSingleton<T> where T : MonoBehaviour
{
	public static T instance
	{
		get
		{
			T found = Singleton<T>.instance;
			if (found == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				found = go.AddComponent<T>();
				Singleton<T>.instanceNoFind = found;
			}
			return found;
		}
	}
}
