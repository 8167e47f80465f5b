/*
 * Scene-wide access to a UI screen that lives in its own prefab. Instance returns the one already
 * found, else the first active T among the loaded objects, else instantiates the prefab
 * Resources/Prefabs/<T's name> and takes its T.
 */
using UnityEngine;

public class SingletonePrefab<T> : MonoBehaviour where T : MonoBehaviour
{
	private const string PREFABS_PATH = "Prefabs/";

	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
			}
			if (_instance == null)
			{
				GameObject screen = Instantiate(Resources.Load(PREFABS_PATH + typeof(T).Name)) as GameObject;
				_instance = screen.GetComponent<T>();
			}
			return _instance;
		}
	}
}
