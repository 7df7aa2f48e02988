/*
 * Fills a stats panel's text fields from saved data, but only when a progress save file exists in
 * one of two locations; otherwise the panel's object is hidden. Start checks for the file and
 * starts a coroutine. The coroutine loads the stats file, waits briefly, applies the saved
 * dialogue data and then writes the play time and several Lua counters into the labels.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class ClunkyHeroStats : MonoBehaviour
{	
	public Text TimePlayedData;
	public Text GameCompletionData;	
	public Text SideQuestsCompletedData;
	public Text SecretRoomsDiscoveredData;
	public Text SecretWeaponsDiscoveredData;
	public Text BonusItemsUnlockedData;

	protected const string _saveFolderStats = "ClunkyHeroStats";
	protected const string _saveFileNameStats = "ClunkyStats.data";

	public void Start()
	{
		// Either the per-user data path or the second fixed absolute path counts as having a
		// progress save.
		string savePath = Application.persistentDataPath + "/ClunkyData/ClunkyAdventureProgressData/ClunkyProgress.data";
		string savePath2 = "I:/CLUNKY HERO/Unity/ClunkyHero_v1/ClunkyHero/Assets/ClunkyData/ClunkyAdventureProgressData/ClunkyProgress.data";
		if (File.Exists(savePath) || File.Exists(savePath2))
		{
			gameObject.SetActive(true);
			StartCoroutine(DisplayStatsWithDelay());
		}
		else
		{
			gameObject.SetActive(false);
		}


	}
	IEnumerator DisplayStatsWithDelay()
	{
		ClunkyStats _mystats = (ClunkyStats)MMSaveLoadManager.Load(typeof(ClunkyStats), _saveFileNameStats, _saveFolderStats);
		ClunkyStats _stat = (ClunkyStats)MMSaveLoadManager.Load (typeof(ClunkyProgress), _saveFileNameStats, _saveFolderStats);
		// Both loads happen before the 0.3 s wait; only the dialogue restore and text updates come
		// after it.
		yield return new WaitForSeconds(.3f);
		if (_mystats != null)
		{
			// Dialogue data is applied first so the DialogueLua reads below return the saved
			// values rather than whatever is currently loaded.
			PersistentDataManager.ApplySaveData(_stat.DialogueSystemData);
			TimePlayedData.text = ClunkyTimePlayed.FormatDuration(_mystats.tS);
			GameCompletionData.text = DialogueLua.GetVariable("percentage.completion").asInt + "%";
			// Each denominator is a fixed total written into the text; e.g. a stored value of 3
			// shows as "3/14".
			SideQuestsCompletedData.text = DialogueLua.GetVariable("achievement.sidequests").asInt + "/14";
			SecretRoomsDiscoveredData.text = DialogueLua.GetVariable("achievement.secretrooms").asInt + "/26";
			SecretWeaponsDiscoveredData.text = DialogueLua.GetVariable("achievement.secretweapons").asInt + "/4";
			BonusItemsUnlockedData.text = DialogueLua.GetVariable("achievement.bonusitems").asInt + "/8";
		}
	}
}
