/*
 * Drives the load-game menu. When enabled, it shows the load button only if a save file exists and
 * turns the GameOver objects off. Choosing load fades to black, turns the GameOver objects back
 * on, stops UI navigation, clears the pause block and hands off to the save manager to load the
 * scene. The two save methods only forward to their managers.
 */
using System.Collections;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using System.IO;
using PixelCrushers;
using UnityEngine.UI;

public class ClunkyLoadSavedGame : MonoBehaviour
{
	public Selectable LoadButton;
	public Selectable MenuButton;
	private EventSystem _eventSystem;
	private Inventory _inventory;

	void OnEnable()
	{
		string savePath = Application.persistentDataPath + "/ClunkyData/ClunkyAdventureSaveData/ClunkySave.data";
		string savePath2 = "I:/CLUNKY HERO/Unity/ClunkyHero_v1/ClunkyHero/Assets/ClunkyData/ClunkyAdventureSaveData/ClunkySave.data";
		if (File.Exists(savePath) || File.Exists(savePath2))
		{
			LoadButton.gameObject.SetActive(true);
		}
		else
		{
			LoadButton.gameObject.SetActive(false);
		}
		GameObject.Find("GameOver").GetComponent<SimpleActivator>().DisableObjects();
		// Navigation events are switched on here and switched off again in LoadCoroutine just
		// before the scene load.
		EventSystem.current.sendNavigationEvents = true;
	}
	
	public void LoadSavedGame()
	{
		StartCoroutine(LoadCoroutine());
	}

	IEnumerator LoadCoroutine()
	{
		MenuFade _blackFader = GameObject.Find("BlackFader").GetComponent<MenuFade>();
		_blackFader.Duration = 0.1f;
		_blackFader.MenuOn();
		// The 0.2 s wait is twice the 0.1 s fade duration set above, so the screen is black before
		// objects change and the scene loads.
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("GameOver").GetComponent<SimpleActivator>().EnableObjects();
		EventSystem.current.sendNavigationEvents = false;
		FindObjectOfType<GameManagerClunky>().PreventPause = false;
		FindObjectOfType<ClunkyHeroSaveManager>().LoadSavedScene();
	}

	public void SaveProgress()
	{
		FindObjectOfType<ClunkyHeroSaveManager>().SaveProgress();
	}
	
	public void SaveStats()
	{
		FindObjectOfType<ClunkyHeroSaveStats>().SaveStats();
	}
}
