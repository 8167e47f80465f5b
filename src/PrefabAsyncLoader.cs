/*
 * Loads a prefab from Resources one frame after Create, so the caller can subscribe first, puts a
 * copy of it in the scene, raises ObjectLoadedAction with the copy and then removes itself.
 */
using UnityEngine;
using System;
using System.Collections;

public class PrefabAsyncLoader : MonoBehaviour
{
	public event Action<GameObject> ObjectLoadedAction = delegate { };

	private string _ResourcePath;

	public static PrefabAsyncLoader Create(string resourcePath)
	{
		PrefabAsyncLoader loader = new GameObject("PrefabAsyncLoader").AddComponent<PrefabAsyncLoader>();
		loader._ResourcePath = resourcePath;
		return loader;
	}

	void Start()
	{
		StartCoroutine(Load());
	}

	IEnumerator Load()
	{
		yield return null;

		GameObject loadedObject = Instantiate(Resources.Load(_ResourcePath)) as GameObject;
		ObjectLoadedAction(loadedObject);
		Destroy(gameObject);
	}
}
