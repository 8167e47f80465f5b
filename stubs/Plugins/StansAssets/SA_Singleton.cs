// Stand-in for the Stan's Assets foundation: the SA_Singleton<T> MonoBehaviour base and the SA.* namespaces the game's files import.
using UnityEngine;

namespace SA.Common.Data { }
namespace SA.Foundation.Templates { }
namespace SA.Foundation.Events { }

// Instance and HasInstance are the game's own Singletone<T> lookup: the component already in the loaded objects, or a new GameObject holding it.
public abstract class SA_Singleton<T> : Singletone<T> where T : MonoBehaviour
{
	public static T instance
	{
		get { return Instance; }
	}
}
