/*
 * Keeps one loading-screen object alive across scenes and uses its leaf animation to hide a scene
 * change. Instance finds an existing SceneLoader or instantiates the prefab from Resources,
 * storing its GameObject in the static _loadingScene that the animation methods use. LoadScene
 * plays the clip forward, loads the scene asynchronously, plays the clip backward, then hides the
 * object and allows the next load.
 */
using System.Collections;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine;

//Loading screen based on Leaf animation (has an access to the singleton, and it can be call from all over the game)
public class SceneLoader : EventDispatcher 
{
	//CONSTANT VARIABLES
	const string _scenePrefabName = "LoadingScreen/LoadingLeafs";
	
	//STATIC VARIABLES
	static GameObject _loadingScene;
	static SceneLoader _instance;
	
	//VARIABLES
	bool _bLoadingLevel = false;
	AsyncOperation AsyncLoader;
	
	private SceneLoader()
	{
	}
	
	//-------------------------------------------------------------
	//INITIALISATION
	//-------------------------------------------------------------
	
	//-------------------------------------------------------------
	void Awake () 
	{		
		// Reading Instance resolves the singleton, so any other copy destroys itself.
		if (this != SceneLoader.Instance) 
        {
			Debug.Log("+++ SceneLoader");
			Destroy(gameObject);
		}
	}
	
	//-------------------------------------------------------------
	//PUBLIC METHODS
	//-------------------------------------------------------------
	
    void Update()
    {
        if (AsyncLoader != null && !AsyncLoader.isDone)
        {
            Debug.Log(AsyncLoader.progress);
        }
    }
	//-------------------------------------------------------------
	//Load Scene With Animation
	//-------------------------------------------------------------
	public void LoadScene(string sceneName) 
	{		
		// A request made while a load is running is dropped, not queued.
		if(_bLoadingLevel)
		{
			return;
		}
		_bLoadingLevel = true;
		
		_loadingScene.SetActive(true);
		
		StartCoroutine(FadeIn(sceneName));
	}

    IEnumerator FadeIn(string sceneName)
    {
        _loadingScene.GetComponentInChildren<Camera>().enabled = true;

        _loadingScene.animation["Take 001"].speed = 1.0f;
        _loadingScene.animation["Take 001"].time = 0;
        _loadingScene.animation.Play();

        // Waiting the clip's full length lets the screen be fully covered before the old scene is
        // replaced.
        yield return new WaitForSeconds(_loadingScene.animation["Take 001"].length);

        AsyncLoader = Application.LoadLevelAsync(sceneName);

        // Yielding the AsyncOperation resumes the coroutine only once the new scene has loaded.
        yield return AsyncLoader;

        FadeOut();

        yield return null;
	}
    
	
	//-------------------------------------------------------------
	void FadeOut()
	{
		// Negative speed starting from the clip's end plays the same animation in reverse.
		_loadingScene.animation["Take 001"].speed = -1.0f;
		_loadingScene.animation["Take 001"].time = _loadingScene.animation["Take 001"].length;
		_loadingScene.animation.Play();
		
		// The flag is cleared only after the reverse clip has run its full length; the string must
		// match the method name.
		Invoke("DisableAnimation", _loadingScene.animation["Take 001"].length);
	}
	
	//-------------------------------------------------------------
	void DisableAnimation () 
	{		
		_loadingScene.SetActive(false);
		_bLoadingLevel = false;
	}
	
	//-------------------------------------------------------------
	//STATIC METHODS
	//-------------------------------------------------------------
	public static SceneLoader Instance 
	{ 
		get 
		{ 	
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(SceneLoader)) as SceneLoader;
				if (_instance == null)
				{	
					_loadingScene = Instantiate(Resources.Load(_scenePrefabName)) as GameObject;
					_instance = _loadingScene.GetComponent<SceneLoader>();
				}
				else
				{
					_loadingScene = _instance.gameObject;
				}
				// Without this, the loading object would be destroyed by the scene it loads,
				// stopping the coroutine.
				DontDestroyOnLoad(_loadingScene);
			}
			return _instance;
		} 
	}
}
