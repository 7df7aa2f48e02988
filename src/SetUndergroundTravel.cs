/*
 * Runs paid fast travel from the underground map. ConfirmTravel reads the name of the UI object
 * currently selected in the EventSystem and handles the destination whose button name matches.
 * Picking the scene that is already active shows an "already here" warning. Otherwise the price is
 * checked against the GameManagerClunky balance: a shortfall shows a "no money" warning, while a
 * purchase deducts the price, redraws the coins through the handler, starts the travel animation
 * and hands off to DefaultAnimation. DefaultAnimation closes the map, waits, and then calls the
 * destination's launcher object to change level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using MoreMountains.CorgiEngine;

public class SetUndergroundTravel : MonoBehaviour
{
	/// <summary>
	/// These are the coin costs per destination. They are compared with &gt;=, so a balance equal
	/// to the price is enough and a price of 0 always passes.
	/// </summary>
	[Header("Stats")]
	public int VillagePrice;
	public int PrettyForestPrice;
	public int DarkForestPrice;
	public int FoggyLakePrice;
	public int StinkyDungeonPrice;
	public int WastelandPrice;
	public int EvilCastlePrice;
	/// <summary>
	/// soundNoReply plays for both refusals, already here and not enough money, while soundBuySell
	/// plays only on a completed purchase.
	/// </summary>
	[Header("Sounds")]
	public AudioSource soundNoReply;
	public AudioSource soundBuySell;
	/// <summary>
	/// Each warning is shown with MenuOn and hidden one second later by its own coroutine.
	/// </summary>
	[Header("Sounds")]
	public MenuFade warningNoMoney;
	public MenuFade warningAlreadyHere;
	/// <summary>
	/// Seconds between the map closing and the fade-in in DefaultAnimation. With 0.4 s before and
	/// 0.4 s after it, a value of 2 puts the level change about 2.8 s after the purchase.
	/// </summary>
	public float animDuration;
	/// <summary>
	/// handler.RefreshCoins is called right after the deduction to redraw the balance.
	/// </summary>
	[Header("Handle")]
	public HandleUndergroundMapButtons handler;
	/// <summary>
	/// The object that SelectVillage makes the current EventSystem selection.
	/// </summary>
	public GameObject VillageButton;
	/// <summary>
	/// Looked up by name each time DefaultAnimation runs, not assigned in the inspector.
	/// </summary>
	GameObject UndergroundMapUI;

	/// <summary>
	/// Expects a selected object in the current EventSystem. Its name is read again for each of the
	/// seven checks, and each check compares against a different name, so at most one branch does
	/// anything per call. A name that matches none of them leaves the call with no effect.
	/// </summary>
	public void ConfirmTravel()
	{
		// Village
		if (EventSystem.current.currentSelectedGameObject.name == "ButtonVillage"){
			// Only this exact scene name counts as already here; any other active scene lets the
			// purchase proceed.
			if (SceneManager.GetActiveScene().name == "Village"){
				soundNoReply.Play();
				warningAlreadyHere.MenuOn();
				StartCoroutine(ButtonHelpDisappear());
				return;
			}
			// A GameManagerClunky must exist in a loaded scene, because its balance is read
			// straight away.
			GameManagerClunky GMClunky = GameObject.FindObjectOfType<GameManagerClunky>(); 
			// With a balance of 50 and a price of 30, the balance becomes 20. With 20 and a price
			// of 30, nothing is deducted and the no-money warning appears.
			if (GMClunky.GetMoney() >= VillagePrice){
				// Money
				// Money is set before RefreshCoins so the display shows the new balance.
				GMClunky.SetMoney(GMClunky.GetMoney()-VillagePrice);
				// Play sub sound
				soundBuySell.Play();
				// Remove coins
				handler.RefreshCoins();
				// Level Launch
				MenuFade tempFade;
				// GameObject.Find only returns active objects, so UndergroundMapAnim must be
				// active at purchase time. Its MenuFade, Animator and AudioSource children show
				// the CharactersRun animation and its sound.
				tempFade = GameObject.Find("UndergroundMapAnim").GetComponentInChildren<MenuFade>();
				tempFade.MenuOn();
				tempFade.GetComponentInChildren<Animator>().SetTrigger("CharactersRun");
				tempFade.GetComponent<AudioSource>().Play();
				// The launcher name must match a scene object carrying GoToLevelThroughMap, which
				// DefaultAnimation looks up at the end of its waits.
				StartCoroutine(DefaultAnimation("VillageLauncher"));
			}
			else{
				// Sound
				soundNoReply.Play();
				// MenuFade
				warningNoMoney.MenuOn();
				// Each refusal starts a separate one-second timer, so pressing again within a
				// second leaves the earlier timer to hide the newer warning.
				StartCoroutine(ButtonErrorDisappear());
			}
		}
		// PrettyForest
		if (EventSystem.current.currentSelectedGameObject.name == "ButtonPrettyForest"){
			// The remaining destinations repeat the Village steps, each with its own scene name,
			// price field and launcher name.
			if (SceneManager.GetActiveScene().name == "PrettyForest_02"){
				soundNoReply.Play();
				warningAlreadyHere.MenuOn();
				StartCoroutine(ButtonHelpDisappear());
				return;
			}
			GameManagerClunky GMClunky = GameObject.FindObjectOfType<GameManagerClunky>(); 
			if (GMClunky.GetMoney() >= PrettyForestPrice){
				// Money
				GMClunky.SetMoney(GMClunky.GetMoney()-PrettyForestPrice);
				// Play sub sound
				soundBuySell.Play();
				// Remove coins
				handler.RefreshCoins();
				// Level Launch
				MenuFade tempFade;
				tempFade = GameObject.Find("UndergroundMapAnim").GetComponentInChildren<MenuFade>();
				tempFade.MenuOn();
				tempFade.GetComponentInChildren<Animator>().SetTrigger("CharactersRun");
				tempFade.GetComponent<AudioSource>().Play();
				StartCoroutine(DefaultAnimation("PrettyForestLauncher"));
			}
			else{
				// Sound
				soundNoReply.Play();
				// MenuFade
				warningNoMoney.MenuOn();
				StartCoroutine(ButtonErrorDisappear());
			}
		}
		// DarkForest
		if (EventSystem.current.currentSelectedGameObject.name == "ButtonDarkForest"){
			if (SceneManager.GetActiveScene().name == "DarkForest_02"){
				soundNoReply.Play();
				warningAlreadyHere.MenuOn();
				StartCoroutine(ButtonHelpDisappear());
				return;
			}
			GameManagerClunky GMClunky = GameObject.FindObjectOfType<GameManagerClunky>(); 
			if (GMClunky.GetMoney() >= DarkForestPrice){
				// Money
				GMClunky.SetMoney(GMClunky.GetMoney()-DarkForestPrice);
				// Play sub sound
				soundBuySell.Play();
				// Remove coins
				handler.RefreshCoins();
				// Level Launch
				MenuFade tempFade;
				tempFade = GameObject.Find("UndergroundMapAnim").GetComponentInChildren<MenuFade>();
				tempFade.MenuOn();
				tempFade.GetComponentInChildren<Animator>().SetTrigger("CharactersRun");
				tempFade.GetComponent<AudioSource>().Play();
				StartCoroutine(DefaultAnimation("DarkForestLauncher"));
			}
			else{
				// Sound
				soundNoReply.Play();
				// MenuFade
				warningNoMoney.MenuOn();
				StartCoroutine(ButtonErrorDisappear());
			}
		}
		// FoggyLake
		if (EventSystem.current.currentSelectedGameObject.name == "ButtonFoggyLake"){
			if (SceneManager.GetActiveScene().name == "FoggyLake_02"){
				soundNoReply.Play();
				warningAlreadyHere.MenuOn();
				StartCoroutine(ButtonHelpDisappear());
				return;
			}
			GameManagerClunky GMClunky = GameObject.FindObjectOfType<GameManagerClunky>(); 
			if (GMClunky.GetMoney() >= FoggyLakePrice){
				// Money
				GMClunky.SetMoney(GMClunky.GetMoney()-FoggyLakePrice);
				// Play sub sound
				soundBuySell.Play();
				// Remove coins
				handler.RefreshCoins();
				// Level Launch
				MenuFade tempFade;
				tempFade = GameObject.Find("UndergroundMapAnim").GetComponentInChildren<MenuFade>();
				tempFade.MenuOn();
				tempFade.GetComponentInChildren<Animator>().SetTrigger("CharactersRun");
				tempFade.GetComponent<AudioSource>().Play();
				StartCoroutine(DefaultAnimation("FoggyLakeLauncher"));
			}
			else{
				// Sound
				soundNoReply.Play();
				// MenuFade
				warningNoMoney.MenuOn();
				StartCoroutine(ButtonErrorDisappear());
			}
		}
		// StinkyDungeon
		if (EventSystem.current.currentSelectedGameObject.name == "ButtonStinkyDungeon"){
			if (SceneManager.GetActiveScene().name == "StinkyDungeon_03"){
				soundNoReply.Play();
				warningAlreadyHere.MenuOn();
				StartCoroutine(ButtonHelpDisappear());
				return;
			}
			GameManagerClunky GMClunky = GameObject.FindObjectOfType<GameManagerClunky>(); 
			if (GMClunky.GetMoney() >= StinkyDungeonPrice){
				// Money
				GMClunky.SetMoney(GMClunky.GetMoney()-StinkyDungeonPrice);
				// Play sub sound
				soundBuySell.Play();
				// Remove coins
				handler.RefreshCoins();
				// Level Launch
				MenuFade tempFade;
				tempFade = GameObject.Find("UndergroundMapAnim").GetComponentInChildren<MenuFade>();
				tempFade.MenuOn();
				tempFade.GetComponentInChildren<Animator>().SetTrigger("CharactersRun");
				tempFade.GetComponent<AudioSource>().Play();
				StartCoroutine(DefaultAnimation("StinkyDungeonLauncher"));
			}
			else{
				// Sound
				soundNoReply.Play();
				// MenuFade
				warningNoMoney.MenuOn();
				StartCoroutine(ButtonErrorDisappear());
			}
		}
		// Wasteland
		if (EventSystem.current.currentSelectedGameObject.name == "ButtonWasteland"){
			if (SceneManager.GetActiveScene().name == "Wasteland_03"){
				soundNoReply.Play();
				warningAlreadyHere.MenuOn();
				StartCoroutine(ButtonHelpDisappear());
				return;
			}
			GameManagerClunky GMClunky = GameObject.FindObjectOfType<GameManagerClunky>(); 
			if (GMClunky.GetMoney() >= WastelandPrice){
				// Money
				GMClunky.SetMoney(GMClunky.GetMoney()-WastelandPrice);
				// Play sub sound
				soundBuySell.Play();
				// Remove coins
				handler.RefreshCoins();
				// Level Launch
				MenuFade tempFade;
				tempFade = GameObject.Find("UndergroundMapAnim").GetComponentInChildren<MenuFade>();
				tempFade.MenuOn();
				tempFade.GetComponentInChildren<Animator>().SetTrigger("CharactersRun");
				tempFade.GetComponent<AudioSource>().Play();
				StartCoroutine(DefaultAnimation("WastelandLauncher"));
			}
			else{
				// Sound
				soundNoReply.Play();
				// MenuFade
				warningNoMoney.MenuOn();
				StartCoroutine(ButtonErrorDisappear());
			}
		}
		// EvilCastle
		if (EventSystem.current.currentSelectedGameObject.name == "ButtonEvilCastle"){
			if (SceneManager.GetActiveScene().name == "EvilCastle_02"){
				soundNoReply.Play();
				warningAlreadyHere.MenuOn();
				StartCoroutine(ButtonHelpDisappear());
				return;
			}
			GameManagerClunky GMClunky = GameObject.FindObjectOfType<GameManagerClunky>(); 
			if (GMClunky.GetMoney() >= EvilCastlePrice){
				// Money
				GMClunky.SetMoney(GMClunky.GetMoney()-EvilCastlePrice);
				// Play sub sound
				soundBuySell.Play();
				// Remove coins
				handler.RefreshCoins();
				// Level Launch
				MenuFade tempFade;
				tempFade = GameObject.Find("UndergroundMapAnim").GetComponentInChildren<MenuFade>();
				tempFade.MenuOn();
				tempFade.GetComponentInChildren<Animator>().SetTrigger("CharactersRun");
				tempFade.GetComponent<AudioSource>().Play();
				StartCoroutine(DefaultAnimation("EvilCastleLauncher"));
			}
			else{
				// Sound
				soundNoReply.Play();
				// MenuFade
				warningNoMoney.MenuOn();
				StartCoroutine(ButtonErrorDisappear());
			}
		}
	}

	/// <summary>
	/// Moves the EventSystem selection to VillageButton, so ConfirmTravel then reads that object's
	/// name.
	/// </summary>
	public void SelectVillage(){
		EventSystem.current.SetSelectedGameObject(VillageButton);
	}

	/// <summary>
	/// The first 0.4 s wait lets the purchase animation start before the map UI is closed through
	/// SimpleActivator.EnableObjects and MenuFade.MenuOff. WaitForSeconds uses scaled time, so
	/// every wait here only advances while Time.timeScale is above zero.
	/// </summary>
	IEnumerator DefaultAnimation(string Launcher)
	{
		yield return new WaitForSeconds(0.4f);
		UndergroundMapUI = GameObject.Find("UndergroundMap");
		UndergroundMapUI.GetComponent<SimpleActivator>().EnableObjects();
		UndergroundMapUI.GetComponent<MenuFade>().MenuOff();
		// Stops input from moving the UI selection during the transition; nothing in this class
		// turns navigation back on.
		EventSystem.current.sendNavigationEvents = false;
		yield return new WaitForSeconds(animDuration);
		// Fades in the CanvasFadeNoPause under UndergroundMapAnim, and the level change follows
		// 0.4 s later.
		GameObject.Find("UndergroundMapAnim").GetComponentInChildren<CanvasFadeNoPause>().FadeIn();
		yield return new WaitForSeconds(0.4f);
		// The level change itself is done by GoToLevelThroughMap on the named launcher object.
		GameObject.Find(Launcher).GetComponent<GoToLevelThroughMap>().ChangeLevelThroughMap();
	}

	/// <summary>
	/// Hides the no-money warning after one second.
	/// </summary>
	IEnumerator ButtonErrorDisappear(){
		yield return new WaitForSeconds(1);
		warningNoMoney.MenuOff();
	}
	/// <summary>
	/// Hides the already-here warning after one second.
	/// </summary>
	IEnumerator ButtonHelpDisappear(){
		yield return new WaitForSeconds(1);
		warningAlreadyHere.MenuOff();
	}

}
