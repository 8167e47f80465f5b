// Stand-in for the Stan's Assets foundation: the SA_Singleton<T> MonoBehaviour base and the SA.* namespaces the game's files import.
using UnityEngine;

namespace SA.Common.Data { }
namespace SA.Foundation.Templates { }
namespace SA.Foundation.Events { }

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	/// <summary>
	/// The component already in the loaded objects, or a new GameObject holding it.
	/// </summary>
	public static T Instance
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

	public static T instance
	{
		get { return Instance; }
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
