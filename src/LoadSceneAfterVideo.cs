/*
 * Plays a video while the next scene loads in the background, then switches to that scene. Start
 * hooks the video's end event and, after a short delay, starts an async load that is held back
 * from activating. The video ending, Escape or the pause button each release that same shared
 * operation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Video;

public class LoadSceneAfterVideo : MonoBehaviour
{
    public VideoPlayer VideoPlayer;
    public string SceneName;

    private AsyncOperation _asyncOperation;

    void Start()
    {
        VideoPlayer.loopPointReached += LoadScene;
        StartCoroutine(StartLoadAsyncWithDelay());
    }


    IEnumerator StartLoadAsyncWithDelay()
    {
        yield return new WaitForSeconds(0.1f);  // Dodajemy opóźnienie 0.1s
        StartCoroutine(LoadSceneAsyncProcess(SceneName));
    }

    IEnumerator LoadSceneAsyncProcess(string sceneName)
    {
        _asyncOperation = SceneManager.LoadSceneAsync(sceneName);
        // With activation off, Unity halts the load near completion and isDone stays false, so the
        // loop below waits until one of the triggers sets this flag.
        _asyncOperation.allowSceneActivation = false;
        while (!_asyncOperation.isDone)
        {
            yield return null;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Player1_Pause"))
        {
            LoadSceneESC();
        }
    }

    void LoadScene(VideoPlayer videoPlayer)
    {
        _asyncOperation.allowSceneActivation = true;
    }

    void LoadSceneESC()
    {
        // The load starts 0.1 s after Start; a press before that has nothing to let through yet.
        if (_asyncOperation != null)
            _asyncOperation.allowSceneActivation = true;
    }
}
