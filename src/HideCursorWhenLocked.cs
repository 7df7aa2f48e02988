/*
 * After each scene load, sets cursor visibility from the lock state: hidden when Locked, shown
 * when None, and unchanged when Confined. The handler is registered only while this component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HideCursorWhenLocked : MonoBehaviour
{
    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (Cursor.lockState == CursorLockMode.Locked)
        {
            Cursor.visible = false;
        }

        if (Cursor.lockState == CursorLockMode.None)
        {
            Cursor.visible = true;
        }
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
