/*
 * Starts loading a scene in the background 0.1 s after Start but holds back its activation until
 * ChangeTheScene is called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ClunkyLoadScene : MonoBehaviour
{
	public string SceneToLoad;

	AsyncOperation _asyncOperation;

	void Start()
	{
		StartCoroutine(PreloadDelay());
	}

	IEnumerator PreloadDelay()
	{
		yield return new WaitForSeconds(.1f);
		StartCoroutine(LoadSceneAsync(SceneToLoad));
	}

	IEnumerator LoadSceneAsync(string sceneName)
	{
		_asyncOperation = SceneManager.LoadSceneAsync(sceneName);
		_asyncOperation.allowSceneActivation = false;
		// With activation held back, isDone stays false, so this loop keeps yielding until
		// ChangeTheScene allows activation.
		while (!_asyncOperation.isDone)
		{
			yield return null;
		}
	}

	public void ChangeTheScene()
	{		
		// Precondition: the load must already have begun, which happens 0.1 s after Start; before
		// that the operation field is still null.
		_asyncOperation.allowSceneActivation = true;
	}
}
