// Stand-in for the SAC_Singleton MonoBehaviour singleton base: instance is the existing component, or a new GameObject holding one.
using UnityEngine;

public abstract class SAC_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}
