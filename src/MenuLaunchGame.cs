/*
 * Runs the main menu's new-game and continue flow based on whether a save file exists at either of
 * two paths. Start shows the continue button only when one exists. StartGame then either shows a
 * warning over a blurred backdrop with a delayed screen fade, or resets progress at once.
 * StartNoMatterWhat does the same reset with no check. A reset zeroes play time and money, clears
 * the progress save folder, destroys the dialogue manager object if one is found, fades audio and
 * screen, and loads the Intro scene half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class MenuLaunchGame : MonoBehaviour
{
    public GameObject ContinueButton;
    private GameObject GameManager;
    private GameObject DialogueManager;

    public MenuFade MainMenuButtons;
    public MenuFade StartWarning;
    public MenuFade BlurBackground;

    public MixerFader Mixer;
    public CanvasFade Fader;

    void Start()
    {
        if (File.Exists(Application.persistentDataPath + "/ClunkyData/ClunkyAdventureSaveData/ClunkySave.data") || File.Exists("I:/CLUNKY HERO/Unity/ClunkyHero_v1/ClunkyHero/Assets/ClunkyData/ClunkyAdventureSaveData/ClunkySave.data"))
        {
            ContinueButton.SetActive(true);
        }
        else
        {
            ContinueButton.SetActive(false);
        }
    }

    public void StartGame()
    {
        // On this branch nothing is deleted or reset; the reset happens only in the else branch or
        // through StartNoMatterWhat.
        if (File.Exists(Application.persistentDataPath + "/ClunkyData/ClunkyAdventureSaveData/ClunkySave.data") || File.Exists("I:/CLUNKY HERO/Unity/ClunkyHero_v1/ClunkyHero/Assets/ClunkyData/ClunkyAdventureSaveData/ClunkySave.data"))
        {
            MainMenuButtons.MenuOff();
            BlurBackground.MenuOn();
            StartWarning.MenuOn();
            StartCoroutine(LateFaderOut());
        }
        else
        {
            ClunkyTimePlayed.SetTimePlayed(0f);
            Mixer.StartFadeOut();
            MMSaveLoadManager.DeleteSaveFolder("ClunkyAdventureProgressData");

            FindObjectOfType<GameManagerClunky>().Money = 0;
            FindObjectOfType<GameManagerClunky>().PreventPause = false;

            DialogueManager = GameObject.Find("ClunkyHero_DialogueManager");
            if (DialogueManager != null)
                Destroy(DialogueManager);

            StartCoroutine(LoadFirstScene());
        }
    }

    public void StartNoMatterWhat()
    {
        Fader.FadeIn();
        ClunkyTimePlayed.SetTimePlayed(0f);
        Mixer.StartFadeOut();
        MMSaveLoadManager.DeleteSaveFolder("ClunkyAdventureProgressData");

        FindObjectOfType<GameManagerClunky>().Money = 0;
        FindObjectOfType<GameManagerClunky>().PreventPause = false;

        DialogueManager = GameObject.Find("ClunkyHero_DialogueManager");
        if (DialogueManager != null)
            Destroy(DialogueManager);

        StartCoroutine(LoadFirstScene());
    }

    IEnumerator LoadFirstScene()
    {
        // The half-second wait lets the audio and screen fades started before it run before
        // SceneManager.LoadScene replaces the current scene.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Intro");
    }

    IEnumerator LateFaderOut()
    {
        yield return new WaitForSeconds(0.3f);
        Fader.FadeOut();
    }
}
