using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SmartPreloader : MonoBehaviour
{
	public string SceneToPreload;
	private AsyncOperation _asyncOperation;
	void OnTriggerEnter2D(Collider2D other)
    {
        // Only an object tagged "Player" starts loading.
        if (other.tag != "Player") {
            return;
        }
		StartCoroutine(PreloadDelay());
	}
	void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag != "Player") {
            return;
        }
		// Unloads on an exit by the player, once the scene has been loaded.
		if (SceneManager.GetSceneByName(SceneToPreload).isLoaded)
			SceneManager.UnloadSceneAsync(SceneToPreload);
	}
	IEnumerator PreloadDelay()
	{
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(LoadSceneAsync(SceneToPreload));
	}
	IEnumerator LoadSceneAsync(string sceneName)
	{
		_asyncOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
		// The scene loads beside the current one and is shown once loaded, so leaving can unload it.
		_asyncOperation.allowSceneActivation = true;
		while (!_asyncOperation.isDone)
		{
			yield return null;
		}
	}
}
