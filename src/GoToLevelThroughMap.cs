/*
 * Sends the player to another level from the map. ChangeLevelThroughMap starts the MixerFader
 * fade-out, unfreezes the first player and resets its animator speed, then triggers saves. It then
 * records the destination level and entry point and starts a screen fade. When a LevelManager
 * exists, GotoLevelCo disables all players and waits out the fade before it loads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToLevelThroughMap : MonoBehaviour
{
	public string LevelName;
	public int PointOfEntryIndex;
	public Character.FacingDirections FacingDirection;
	private GameObject _mixerFader;


    public void ChangeLevelThroughMap()
	{
		GameObject.Find("MixerFader").GetComponent<MixerFader>().StartFadeOut();

		// The player is unfrozen and its animator speed set back to 1 before saving, so the saved
		// state and the next scene start from a playable player.
		LevelManager.Instance.Players[0].UnFreeze();
		LevelManager.Instance.Players[0].CharacterAnimator.speed = 1f;
		FindObjectOfType<GameManagerClunky>().PreventPause = false;

		// The secondary weapon ability is re-enabled only when the SkillArmpitShot Lua variable
		// reads true.
		if (DialogueLua.GetVariable("SkillArmpitShot").AsBool)
        {
			LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>().AbilityPermitted = true;
        }

		CorgiEngineEvent.Trigger(CorgiEngineEventTypes.Save);
		MMGameEvent.Trigger("Save");

		
		LevelManager.Instance.SetNextLevel(LevelName);
		GameManager.Instance.StorePointsOfEntry(LevelName, PointOfEntryIndex, FacingDirection);
		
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
			SceneManager.LoadScene(LevelName);
		}
	}

	protected virtual IEnumerator GotoLevelCo()
	{
		if ((LevelManager.Instance.Players != null) && (LevelManager.Instance.Players.Count > 0))
		{
			foreach (Character player in LevelManager.Instance.Players)
			{
				player.Disable();
			}
		}
		// While time is paused (timeScale 0), a scaled WaitForSeconds would never finish, so the
		// wait uses real time instead.
		if (Time.timeScale > 0.0f)
		{
			yield return new WaitForSeconds(LevelManager.Instance.OutroFadeDuration);
		}
		else
		{
			yield return new WaitForSecondsRealtime(LevelManager.Instance.OutroFadeDuration);
		}			
		SceneManager.LoadScene(LevelName);
	}
}
