/*
 * Exposes ShowRewardUI to Dialogue System Lua while the component is enabled, so conversations can
 * open a reward screen by passing a name. Each call finds the rewards canvas and its feedback
 * object by name. If the name matches one of the known rewards, it fades the canvas in, turns on
 * the blur and the child named after the reward, then freezes the first player and stops its
 * animation. The feedback plays on every call, whether or not a name matched.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;

public class ConversationShowReward : MonoBehaviour 
{

	void OnEnable()
	{
		// Registering in OnEnable and unregistering in OnDisable keeps the Lua function bound only
		// while this component is enabled. The method is found by reflection with
		// GetMethod(string), which finds only public methods, so it must stay public and keep its
		// name.
		Lua.RegisterFunction("ShowRewardUI", this, typeof(ConversationShowReward).GetMethod("ShowRewardUI"));
	}

	void OnDisable()
	{
		Lua.UnregisterFunction("ShowRewardUI");
	}
	
	public void ShowRewardUI(string Reward)
	{
		//Store variables for Canvas
		MenuFade _QuestsRewardsCanvas = GameObject.Find("QuestsRewardsCanvas").GetComponent<MenuFade>();
		MMFeedbacks _QuestsCanvasFeedback = GameObject.Find("QuestsCanvasFeedback").GetComponent<MMFeedbacks>();
		
		//Kmer
		if (Reward == "RewardKmer")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardKmer").gameObject.SetActive(true);
			// Only the first player is frozen. Setting the animator speed to 0 holds the current
			// animation frame. Neither change is undone in this class.
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Priscilla
		if (Reward == "RewardPriscilla")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardPriscilla").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Donpiero1
		if (Reward == "RewardDonpiero1")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardDonpiero1").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Donpiero2
		if (Reward == "RewardDonpiero2")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardDonpiero2").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Luna	
		if (Reward == "RewardLuna")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardLuna").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//McBeahrd
		if (Reward == "RewardMcBeahrd")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardMcBeahrd").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Truido
		if (Reward == "RewardTruido")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardTruido").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Dhabbie
		if (Reward == "RewardDhabbie")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardDhabbie").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Zurly
		if (Reward == "RewardZurly")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardZurly").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Salem
		if (Reward == "RewardSalem")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardSalem").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Issa
		if (Reward == "RewardIssa")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardIssa").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//Tetsuya
		if (Reward == "RewardTetsuya")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardTetsuya").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//TomToad
		if (Reward == "RewardTomToad")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardTomToad").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		//LonyBot
		if (Reward == "RewardLonyBot")
		{			
			_QuestsRewardsCanvas.MenuOn();
			_QuestsRewardsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
			_QuestsRewardsCanvas.transform.Find("RewardLonyBot").gameObject.SetActive(true);
			LevelManager.Instance.Players[0].Freeze();
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
		}
		
		// This runs after all the checks, so an unknown name still plays the feedback without
		// opening the canvas.
		_QuestsCanvasFeedback.PlayFeedbacks();
	}
}
