/*
 * Sends the player to another level after a short delay, and can load that scene in the background
 * beforehand. When preloading, the scene loads at low priority with activation held back, and the
 * final step allows activation instead of starting a new load. GoToNextLevel raises LevelComplete
 * and a Save game event, then WaitForIt waits, stores the entry point, fades out and hands over to
 * GotoLevelCo. GotoLevelCo disables the players, waits out the fade and switches scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;



namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Add this class to a collider and it'll go to the specified level (set in the inspector) when something touches it
    /// </summary>
    public class GoToLevelEntryPointWithDelay : GoToLevelEntryPoint
    {
        public float enteringDelay = 0.2f;
        public bool PreloadActive;
        public bool MultiplePreload;

        private AsyncOperation _asyncOperation;

        //Pre-Load code!
        void Start()
        {
            if (PreloadActive)
            {
                Application.backgroundLoadingPriority = ThreadPriority.Low;
            }
            // With MultiplePreload set, no load starts here, so _asyncOperation stays null and the
            // level switch falls back to a plain LoadScene.
            if (PreloadActive && !MultiplePreload) //Preload Next-Level Scene on start.
            {
                StartCoroutine(PreloadDelay());
            }
        }

        IEnumerator PreloadDelay()
        {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(LoadSceneAsync(LevelName));
        }

        IEnumerator LoadSceneAsync(string sceneName)
        {
            _asyncOperation = SceneManager.LoadSceneAsync(sceneName);
            // With activation turned off, Unity holds the load at about 90% and isDone stays
            // false, so this loop keeps waiting until allowSceneActivation is set to true later.
            _asyncOperation.allowSceneActivation = false;

            while (!_asyncOperation.isDone)
            {
                yield return null;
            }
        }
        //Pre-Load code over.

        public override void GoToNextLevel()
        {
            CorgiEngineEvent.Trigger(CorgiEngineEventTypes.LevelComplete);
            MMGameEvent.Trigger("Save");
            LevelManager.Instance.SetNextLevel(LevelName);
            StartCoroutine(WaitForIt());
        }

        public virtual IEnumerator WaitForIt()
        {
            // With enteringDelay at 0.2, this waits 0.2 real seconds and then 0.1 scaled seconds,
            // about 0.3 s at normal speed before the fade starts.
            yield return new WaitForSecondsRealtime(enteringDelay);
            yield return new WaitForSeconds(0.1f);

            GameManager.Instance.StorePointsOfEntry(LevelName, PointOfEntryIndex, FacingDirection);
            ActivateZone();
            if (LevelManager.Instance != null)
            {
                if (LevelManager.Instance.Players.Count > 0)
                {
                    MMFadeInEvent.Trigger(LevelManager.Instance.OutroFadeDuration, LevelManager.Instance.FadeTween, LevelManager.Instance.FaderID, true, LevelManager.Instance.Players[0].transform.position);
                }
                else
                {
                    MMFadeInEvent.Trigger(LevelManager.Instance.OutroFadeDuration, LevelManager.Instance.FadeTween, LevelManager.Instance.FaderID, true, Vector3.zero);
                }
                StartCoroutine(GotoLevelCo());
            }
            else
            {
                //Preload Code
                if (PreloadActive && _asyncOperation != null)
                {
                    _asyncOperation.allowSceneActivation = true;

                }
                else
                {
                    SceneManager.LoadScene(LevelName);
                }
            }
        }

        protected virtual IEnumerator GotoLevelCo()
        {
            if (LevelManager.Instance.Players != null && LevelManager.Instance.Players.Count > 0)
            {
                foreach (Character player in LevelManager.Instance.Players)
                {
                    player.Disable();
                }
            }
            // WaitForSeconds does not advance while the time scale is 0, so a frozen game waits in
            // real time instead.
            if (Time.timeScale > 0.0f)
            {
                yield return new WaitForSeconds(LevelManager.Instance.OutroFadeDuration);
            }
            else
            {
                yield return new WaitForSecondsRealtime(LevelManager.Instance.OutroFadeDuration);
            }

            //Preload Code
            if (PreloadActive && _asyncOperation != null)
            {
                _asyncOperation.allowSceneActivation = true;

            }
            else
            {
                SceneManager.LoadScene(LevelName);
            }

        }
        
    }
}
