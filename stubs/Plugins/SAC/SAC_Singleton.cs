// Stand-in for the SAC_Singleton MonoBehaviour singleton base: instance is the existing component, or a new GameObject holding one (the game's Singletone<T> lookup).
using UnityEngine;

public abstract class SAC_Singleton<T> : Singletone<T> where T : MonoBehaviour
{
	public static T instance
	{
		get { return Instance; }
	}
}
