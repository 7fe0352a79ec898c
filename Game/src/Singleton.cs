using UnityEngine;

/// <summary>
/// Reaches the one object of type T. The object found is cached; a destroyed one counts as missing
/// (Unity null) and is looked up again.
/// </summary>
public static class Singleton<T> where T : MonoBehaviour
{
	private static T _instance;

	/// <summary>
	/// The cached object, else the first active one in the scene; null when there is none.
	/// </summary>
	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType(typeof(T)) as T;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The cached object without a search, for objects that register themselves in Awake.
	/// </summary>
	public static T instanceNoFind
	{
		get { return _instance; }
		set { _instance = value; }
	}
}
