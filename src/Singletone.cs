/*
 * Scene-wide access to one component of type T. Instance returns the one already found, else the
 * first active T among the loaded objects, else a new GameObject named after T that holds it.
 * HasInstance looks the same way but never creates one, so teardown code can ask it safely.
 * T need not derive from this class: Singletone<NewWinScreen>.Instance finds a plain MonoBehaviour.
 */
using UnityEngine;

public class Singletone<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (!HasInstance)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}

	public static bool HasInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
			}
			return _instance != null;
		}
	}
}
