/*
 * Component singleton of the local multiplayer classes: instance finds the component in the scene
 * or creates a GameObject holding it, kept across scene loads.
 */
using UnityEngine;

public class BRALEFEN_Singleton<T> : MonoBehaviour where T : MonoBehaviour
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
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}
