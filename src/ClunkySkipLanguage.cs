/*
 * Skips straight to the preloaded next scene if a stats file already exists, and otherwise reveals
 * the menu by raising the canvas alpha. In both cases the cursor is shown and unlocked after 0.1
 * s.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers;
using PixelCrushers.DialogueSystem.Examples;
using System.Collections;

public class ClunkySkipLanguage : MonoBehaviour
{
	
	public ClunkyLoadScene clunkyLoadScene;
	public CanvasGroup MenuCanvas;
	void Start()
	{
		StartCoroutine(EnableCursor());
		var savePath = Application.persistentDataPath + "/ClunkyData/ClunkyHeroStats/ClunkyStats.data";
		var savePath2 = "I:/CLUNKY HERO/Unity/ClunkyHero_v1/ClunkyHero/Assets/ClunkyData/ClunkyHeroStats/ClunkyStats.data";
		if (System.IO.File.Exists(savePath) || System.IO.File.Exists(savePath2))
		{
			StartCoroutine(ChangeSceneWithDelay());
		}
		else
		{
			MenuCanvas.alpha = 1f;
		}
	}

	
	IEnumerator EnableCursor()
	{
		yield return new WaitForSeconds(.1f);
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
	}

	IEnumerator ChangeSceneWithDelay()
	{
		// 0.25 s is longer than the 0.1 s ClunkyLoadScene waits before starting its load, so the
		// operation exists when activation is requested.
		yield return new WaitForSeconds(0.25f);
		clunkyLoadScene.ChangeTheScene();
	}
}
