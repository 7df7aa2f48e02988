/*
 * A set of small Unity components for gameplay and menus. A trigger dims a sprite while the player
 * or enemies overlap it, and another component makes a sprite's opacity flicker at random.
 * Listeners react to Corgi pause events, and a tutorial sequencer freezes play and records
 * progress in Dialogue System Lua variables. The rest handles timed return from the credits,
 * delayed button selection, a blur overlay that follows a canvas alpha, bonus-slot buttons that
 * feed an enhancement inventory, and canvas fades. None of these classes calls another one
 * declared here; each finds its collaborators through inspector fields, FindObjectOfType or
 * LevelManager.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PixelCrushers;
using PixelCrushers.DialogueSystem;
using UnityEngine.Assertions;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;
using UnityEngine.EventSystems;


// ------------------------------------------------------------------------------------------------- Gameplay -------------------------------------------------------------------------------------------------





public class SpriteFader : TagMaskEvent
{
    /// <summary>
    /// Length of one fade in seconds: each frame adds Time.deltaTime / FadeDuration to t, so at 0.2
    /// s and 60 fps t grows by about 0.083 per frame and a fade takes about 12 frames.
    /// </summary>
    public float FadeDuration = 0.2f;
    /// <summary>
    /// Alpha the sprite fades toward while the player or an enemy overlaps the trigger.
    /// </summary>
    public float OpacityIntensity = 0.5f;
    public int EnemiesLayerInt = 12;
    public int ProjectilesLayerInt = 13;

    /// <summary>
    /// Captured once in Start; every fade rebuilds the color from these RGB values, so a tint set
    /// elsewhere is replaced while a fade runs.
    /// </summary>
    private float InitialAlpha;
    private float InitialRed;
    private float InitialGreen;
    private float InitialBlue;

    /// <summary>
    /// Each flag is set by its own source's fade coroutine and checked by the other source's, so
    /// the sprite stays dimmed as long as either the player or an enemy is still inside.
    /// </summary>
    private bool PlayerIsThere = false;
    private bool EnemyIsThere = false;
    /// <summary>
    /// Count of layer 12 or 13 objects inside the trigger; each one that enters restarts the enemy
    /// fade-out, which lerps from the already dimmed alpha when another enemy is present.
    /// </summary>
    private int EnemiesThere = 0;


    void Start()
    {
        InitialAlpha = GetComponent<SpriteRenderer>().color.a;
        InitialRed = GetComponent<SpriteRenderer>().color.r;
        InitialGreen = GetComponent<SpriteRenderer>().color.g;
        InitialBlue = GetComponent<SpriteRenderer>().color.b;
    }


    /// <summary>
    /// The tag test and the layer test are independent, so an object that passes both starts both a
    /// player fade and an enemy fade.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (IsInTagMask(other.tag)){ StartCoroutine(FadeSpriteOutPlayer()); }
        // Objects on layer 12 or 13 share the single enemy flag, which is cleared only when the
        // last of them has left.
        if (other.gameObject.layer == 12 || other.gameObject.layer == 13){ EnemiesThere++; StartCoroutine(FadeSpriteOutEnemy()); }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (IsInTagMask(other.tag)){ StartCoroutine(FadeSpriteInPlayer()); }
        // Because of the &&, only layer 12 or 13 objects decrement the count. Two enemies entering
        // raise it to 2; the first to leave brings it to 1 with no fade, the second brings it to 0
        // and starts the fade-in.
        if ((other.gameObject.layer == 12 || other.gameObject.layer == 13) && --EnemiesThere == 0){ StartCoroutine(FadeSpriteInEnemy()); }
    }


    /// <summary>
    /// Each fade starts from the current alpha, so an interrupted fade continues from where it
    /// stopped. Earlier fades are not cancelled, so when two run in the same frame the later write
    /// sets the color.
    /// </summary>
    IEnumerator FadeSpriteOutPlayer()
    {
        PlayerIsThere = true;
        if (EnemyIsThere) { yield break; }

        float alpha = GetComponent<SpriteRenderer>().color.a;
        // The loop exits once t reaches 1 and writes nothing at t = 1. If t goes from 0.96 to
        // 1.04, the last alpha written is the lerp at 0.96, close to the target but not exactly on
        // it.
        for (float t = 0f; t < 1f; t += Time.deltaTime / FadeDuration)
        {
            Color newColorAlpha = new Color(InitialRed,
                                            InitialGreen,
                                            InitialBlue,
                                            Mathf.Lerp(alpha, OpacityIntensity, t));

            GetComponent<SpriteRenderer>().color = newColorAlpha;
            yield return null;
        }
    }

    /// <summary>
    /// Restores InitialAlpha when the player leaves, unless an enemy still holds the sprite dimmed.
    /// </summary>
    IEnumerator FadeSpriteInPlayer()
    {
        PlayerIsThere = false;
        if (EnemyIsThere) { yield break; }

        float alpha = GetComponent<SpriteRenderer>().color.a;
        for (float t = 0f; t < 1f; t += Time.deltaTime / FadeDuration)
        {
            Color newColorAlpha = new Color(InitialRed,
                                            InitialGreen,
                                            InitialBlue,
                                            Mathf.Lerp(alpha, InitialAlpha, t));

            GetComponent<SpriteRenderer>().color = newColorAlpha;
            yield return null;
        }
    }

    /// <summary>
    /// Enemy counterpart of the player fade-out; it is skipped while the player is inside because
    /// the sprite is already dimmed.
    /// </summary>
    IEnumerator FadeSpriteOutEnemy()
    {
        EnemyIsThere = true;
        if (PlayerIsThere) { yield break; }

        float alpha = GetComponent<SpriteRenderer>().color.a;
        for (float t = 0f; t < 1f; t += Time.deltaTime / FadeDuration)
        {
            Color newColorAlpha = new Color(InitialRed,
                                            InitialGreen,
                                            InitialBlue,
                                            Mathf.Lerp(alpha, OpacityIntensity, t));

            GetComponent<SpriteRenderer>().color = newColorAlpha;
            yield return null;
        }
    }

    /// <summary>
    /// Runs only when the enemy count reaches zero, and leaves the sprite dimmed if the player is
    /// still inside.
    /// </summary>
    IEnumerator FadeSpriteInEnemy()
    {
        EnemyIsThere = false;
        if (PlayerIsThere) { yield break; }

        float alpha = GetComponent<SpriteRenderer>().color.a;
        for (float t = 0f; t < 1f; t += Time.deltaTime / FadeDuration)
        {
            Color newColorAlpha = new Color(InitialRed,
                                            InitialGreen,
                                            InitialBlue,
                                            Mathf.Lerp(alpha, InitialAlpha, t));

            GetComponent<SpriteRenderer>().color = newColorAlpha;
            yield return null;
        }
    }

}


public class SpriteFlickerer : MonoBehaviour
{
    [SerializeField] private SpriteRenderer spriteRendererToFlicker;
    /// <summary>
    /// Base duration of one flicker step; speedMultiplier shortens a step when its opacity change
    /// is small.
    /// </summary>
    [SerializeField, Range(0.01f, 1f)] private float maxFlickerTime;

    /// <summary>
    /// Largest offset above or below baseOpacity that a flicker target can reach.
    /// </summary>
    [SerializeField, Range(0f, 1f)] private float flickerAmplitude;
    [SerializeField, Range(0f, 1f)] private float baseOpacity;
    [SerializeField] private AnimationCurve flickerEase;

    private Coroutine flickerRoutine;

    void Start()
    {
        StartFlickering();
    }

    /// <summary>
    /// Alpha is set to baseOpacity before the coroutine starts, so the first step begins from the
    /// base. A second call starts another coroutine, and only the newest one is kept in
    /// flickerRoutine.
    /// </summary>
    public void StartFlickering()
    {
        Color col = spriteRendererToFlicker.color;
        col.a = baseOpacity;
        spriteRendererToFlicker.color = col;

        flickerRoutine = StartCoroutine(Flicker());
    }

    public void StopFlickering()
    {
        // Stops only the stored routine and leaves the alpha where it was at that moment.
        if (flickerRoutine != null) StopCoroutine(flickerRoutine);
    }

    IEnumerator Flicker()
    {
        float currentTimer = 0f;

        // Repeats step after step while maxFlickerTime stays positive; only StopFlickering or
        // disabling the object ends it.
        while (maxFlickerTime > 0f)
        {
            float amount = Random.Range(-flickerAmplitude, flickerAmplitude);
            float startOpacity = spriteRendererToFlicker.color.a;
            // amount already lies within plus or minus flickerAmplitude, so the clamp keeps the
            // target between baseOpacity - flickerAmplitude and baseOpacity + flickerAmplitude.
            float targetOpacity = Mathf.Clamp(baseOpacity + amount,  baseOpacity - flickerAmplitude, baseOpacity + flickerAmplitude);

            float opacityDifference = Mathf.Abs(startOpacity - targetOpacity);
            // Small moves run proportionally faster, so opacity changes at roughly the same rate.
            // With amplitude 0.2 and a difference of 0.05 the multiplier is 4 and the step takes a
            // quarter of maxFlickerTime. A zero difference gives infinity, and that step ends
            // after one frame.
            float speedMultiplier = flickerAmplitude / opacityDifference;
            while (currentTimer < maxFlickerTime)
            {
                currentTimer += Time.deltaTime * speedMultiplier;

                Color col = spriteRendererToFlicker.color;
                // The timer fraction, clamped to 0..1, is shaped by flickerEase before it is used
                // as the interpolation factor.
                col.a = Mathf.Lerp(startOpacity, targetOpacity, flickerEase.Evaluate(Mathf.Clamp01(currentTimer / maxFlickerTime)));
                spriteRendererToFlicker.color = col;
                yield return null;
            }
            // Reset so that the next step starts its timer from zero.
            currentTimer = 0f;
        }
    }
}


/// <summary>
/// Declares no members, so adding it to an object adds no behaviour.
/// </summary>
public class SteamScript : MonoBehaviour
{
}


public class TestPause : MonoBehaviour, MMEventListener<CorgiEngineEvent>
{
    /// <summary>
    /// Only logs when the game pauses or unpauses; other Corgi event types are ignored.
    /// </summary>
    public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
    {
        switch (engineEvent.EventType)
        {
            case CorgiEngineEventTypes.Pause:
                MMDebug.DebugLogTime("Pause!");
                break;
            case CorgiEngineEventTypes.UnPause:
                MMDebug.DebugLogTime("Unpause!");
                break;
        }
    }

    protected virtual void OnEnable()
    {
        // The subscription lasts from enable to disable, so the listener does not stay registered
        // on an inactive or destroyed object.
        this.MMEventStartListening<CorgiEngineEvent>();
    }

    protected virtual void OnDisable()
    {
        this.MMEventStopListening<CorgiEngineEvent>();
    }
}


public class TestScript : MonoBehaviour
{

    protected GameObject selectedObject;


    private void Update()
    {
        // Check for clicks
        if (Input.GetMouseButtonDown(0))
        {
            // Read on the frame the left button goes down; it is null when the EventSystem has
            // nothing selected, and in that case nothing is logged.
            selectedObject = EventSystem.current.currentSelectedGameObject;

            if (selectedObject != null)
                Debug.Log(selectedObject.name);
        }
    }
}


public class TutorialLauncher : MonoBehaviour
{
    /// <summary>
    /// When true, Start checks the first tutorial flag and schedules the first tutorial if needed.
    /// </summary>
    public bool StartAtStartingScene;
    public float WaitingTimeAtStart = 2f;

    public AudioSource audioSource;

    /// <summary>
    /// Clips are reused in turn: the first to fourth tutorials play clips 1 to 4, the fifth starts
    /// again with clip 1, and so on.
    /// </summary>
    public AudioClip BrunildeClip1;
    public AudioClip BrunildeClip2;
    public AudioClip BrunildeClip3;
    public AudioClip BrunildeClip4;


    /// <summary>
    /// Panels are matched to launch methods by code, not by number; for example the ninth tutorial
    /// opens Tutorial17 and the tenth opens Tutorial21.
    /// </summary>
    public MenuFade Tutorial01;
    public MenuFade Tutorial08;
    public MenuFade Tutorial10;
    public MenuFade Tutorial13;
    public MenuFade Tutorial15;
    public MenuFade Tutorial16;
    public MenuFade Tutorial18;
    public MenuFade Tutorial19;
    public MenuFade Tutorial17;
    public MenuFade Tutorial21;




    void Start()
    {
        if (StartAtStartingScene)
        {
            // The first tutorial launches only while the tutorial.part1 Lua variable is not true,
            // and LaunchFirstTutorial sets it, so with the same Lua state it plays once.
            if (!DialogueLua.GetVariable("tutorial.part1").asBool) StartCoroutine(LaunchFirstTutorial());
        }
    }

    IEnumerator LaunchFirstTutorial()
    {
        // WaitForSeconds uses scaled time, so this delay runs before Pause stops time.
        yield return new WaitForSeconds(WaitingTimeAtStart);
        Pause();
        audioSource.clip = BrunildeClip1;
        audioSource.Play();
        Tutorial01.MenuOn();
        // Each launch method records its part as a Dialogue System Lua variable, tutorial.part1 to
        // tutorial.part10.
        DialogueLua.SetVariable("tutorial.part1", true);
    }


    public void LaunchSecondTutorial()
    {
        Pause();
        audioSource.clip = BrunildeClip2;
        audioSource.Play();
        Tutorial08.MenuOn();
        DialogueLua.SetVariable("tutorial.part2", true);
    }

    /// <summary>
    /// Plays its clip and shows its panel without calling Pause, so the character and time keep
    /// running during this one.
    /// </summary>
    public void LaunchThirdTutorial()
    {
        audioSource.clip = BrunildeClip3;
        audioSource.Play();
        Tutorial10.MenuOn();
        DialogueLua.SetVariable("tutorial.part3", true);
    }

    public void LaunchFourthTutorial()
    {
        Pause();
        audioSource.clip = BrunildeClip4;
        audioSource.Play();
        Tutorial13.MenuOn();
        DialogueLua.SetVariable("tutorial.part4", true);
    }


    public void LaunchFifthTutorial()
    {
        Pause();
        audioSource.clip = BrunildeClip1;
        audioSource.Play();
        Tutorial15.MenuOn();
        DialogueLua.SetVariable("tutorial.part5", true);
    }

    public void LaunchSixthTutorial()
    {
        Pause();
        audioSource.clip = BrunildeClip2;
        audioSource.Play();
        Tutorial16.MenuOn();
        DialogueLua.SetVariable("tutorial.part6", true);
    }

    public void LaunchSeventhTutorial()
    {
        Pause();
        audioSource.clip = BrunildeClip3;
        audioSource.Play();
        Tutorial18.MenuOn();
        DialogueLua.SetVariable("tutorial.part7", true);
    }

    public void LaunchEighthTutorial()
    {
        Pause();
        audioSource.clip = BrunildeClip4;
        audioSource.Play();
        Tutorial19.MenuOn();
        DialogueLua.SetVariable("tutorial.part8", true);
    }


    public void LaunchNinethTutorial()
    {
        Pause();
        audioSource.clip = BrunildeClip1;
        audioSource.Play();
        Tutorial17.MenuOn();
        DialogueLua.SetVariable("tutorial.part9", true);
    }

    public void LaunchTenthTutorial()
    {
        Pause();
        audioSource.clip = BrunildeClip2;
        audioSource.Play();
        Tutorial21.MenuOn();
        DialogueLua.SetVariable("tutorial.part10", true);
    }




    /// <summary>
    /// Expects a GameManagerClunky in the scene and at least one player in LevelManager;
    /// FindObjectOfType returns null without the manager, and the PreventPause line then throws.
    /// </summary>
    public void Pause()
    {
        // The time-scale event is sent only while time is running, so calling Pause again does not
        // send a second freeze.
        if (Time.timeScale > 0.0f)
        {
            MMTimeScaleEvent.Trigger(MMTimeScaleMethods.For, 0f, 0f, false, 0f, true);
        }

        GameManagerClunky game = FindObjectOfType<GameManagerClunky>();
        // ToggleCharacterPause flips state instead of setting it, so each Pause must be followed
        // by one Resume; two Pause calls in a row would toggle it back.
        LevelManager.Instance.ToggleCharacterPause();
        LevelManager.Instance.Players[0].Freeze();
        LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
        // Disabling button activation together with Freeze and a zero animator speed keeps the
        // first player still and unable to interact while the panel is open.
        LevelManager.Instance.Players[0].GetComponent<CharacterButtonActivation>().enabled = false;
        game.PreventPause = true;
    }

    public void Resume()
    {
        // Unfreezes without checking the current time scale, then undoes each step of Pause on the
        // first player.
        MMTimeScaleEvent.Trigger(MMTimeScaleMethods.Unfreeze, 1f, 0f, false, 0f, false);

        GameManagerClunky game = FindObjectOfType<GameManagerClunky>();
        LevelManager.Instance.ToggleCharacterPause();
        LevelManager.Instance.Players[0].UnFreeze();
        LevelManager.Instance.Players[0].CharacterAnimator.speed = 1;
        LevelManager.Instance.Players[0].GetComponent<CharacterButtonActivation>().enabled = true;
        game.PreventPause = false;
    }
}


// ------------------------------------------------------------------------------------------------- MENU -------------------------------------------------------------------------------------------------


public class WaitForCredits : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(ReturnToMainMenu());
    }

    IEnumerator ReturnToMainMenu()
    {
        // Waits 85 seconds of scaled time, then loads the scene named MainMenu, which must be
        // included in the build for LoadScene to find it.
        yield return new WaitForSeconds(85f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
    }
}


public class AutoSelectButton : MonoBehaviour
{
    /// <summary>
    /// Delay in seconds before this object becomes the selected UI element.
    /// </summary>
    public float _delay = 0.6f;

    private void OnEnable()
    {
        // Each time the object is enabled the delay starts again, so reopening a menu selects the
        // button again.
        StartCoroutine(SelectButtonWithDelay());
    }

    IEnumerator SelectButtonWithDelay()
    {
        // Scaled time: while Time.timeScale is 0 the wait does not complete, and selection happens
        // only after time resumes.
        yield return new WaitForSeconds(_delay);
        EventSystem.current.SetSelectedGameObject(this.gameObject);
    }
}


/// <summary>
/// ExecuteInEditMode makes Update run in the editor as well, so the material follows the canvas
/// alpha outside Play mode.
/// </summary>
[ExecuteInEditMode]
public class BlurFade : MonoBehaviour
{
    public Material BlurryBackground;
    public CanvasGroup canvasGroup;

    void Update()
    {
        // Writes a mid-grey _OverlayColor every frame, with its alpha copied from the canvas
        // group, so the overlay fades with the UI.
        BlurryBackground.SetColor("_OverlayColor", new Color(0.5f, 0.5f, 0.5f, canvasGroup.alpha));
    }
}


public class BonusStuffButtonSelect : MonoBehaviour, ISelectHandler, ISubmitHandler, IPointerDownHandler
{
    /// <summary>
    /// Picks which unlock flag and which item key this button uses in OnSelect and Clicking.
    /// </summary>
    public BonusSlots BonusSlot;
    public enum BonusSlots
    {
        BrunildePanties,
        RottenSoap,
        ExpiredBeer,
        GrandmaBeans,
        FriedFrog,
        HeavyMetalTalisman,
        EauDeLaMerde,
        HoboCrusts
    }

    public InventoryItem _inventoryItem;


    /// <summary>
    /// Shows the item's description when its unlock flag is set, and clears the description for a
    /// locked slot by passing null. An EnhancementInventorySystem must exist in the scene.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {
        EnhancementInventorySystem _inventorySystem = FindObjectOfType<EnhancementInventorySystem>();
        if (BonusSlot == BonusSlots.BrunildePanties)
        {
            if (_inventorySystem.PantiesUnlocked) _inventorySystem.SetBonusDescription(_inventoryItem);
            else _inventorySystem.SetBonusDescription(null);
        }
        if (BonusSlot == BonusSlots.RottenSoap)
        {
            if (_inventorySystem.SoapUnlocked) _inventorySystem.SetBonusDescription(_inventoryItem);
            else _inventorySystem.SetBonusDescription(null);
        }
        if (BonusSlot == BonusSlots.ExpiredBeer)
        {
            if (_inventorySystem.BeerUnlocked) _inventorySystem.SetBonusDescription(_inventoryItem);
            else _inventorySystem.SetBonusDescription(null);
        }
        if (BonusSlot == BonusSlots.GrandmaBeans)
        {
            if (_inventorySystem.BeansUnlocked) _inventorySystem.SetBonusDescription(_inventoryItem);
            else _inventorySystem.SetBonusDescription(null);
        }
        if (BonusSlot == BonusSlots.FriedFrog)
        {
            if (_inventorySystem.FrogUnlocked) _inventorySystem.SetBonusDescription(_inventoryItem);
            else _inventorySystem.SetBonusDescription(null);
        }
        if (BonusSlot == BonusSlots.HeavyMetalTalisman)
        {
            if (_inventorySystem.TalismanUnlocked) _inventorySystem.SetBonusDescription(_inventoryItem);
            else _inventorySystem.SetBonusDescription(null);
        }
        if (BonusSlot == BonusSlots.EauDeLaMerde)
        {
            if (_inventorySystem.MerdeUnlocked) _inventorySystem.SetBonusDescription(_inventoryItem);
            else _inventorySystem.SetBonusDescription(null);
        }
        if (BonusSlot == BonusSlots.HoboCrusts)
        {
            if (_inventorySystem.CrustsUnlocked) _inventorySystem.SetBonusDescription(_inventoryItem);
            else _inventorySystem.SetBonusDescription(null);
        }
    }




    public void OnSubmit(BaseEventData data)
    {
        // Submit and pointer-down share the same path, so keyboard or gamepad and mouse equip the
        // item in the same way.
        Clicking();
    }

    public void OnPointerDown(PointerEventData data) //Facilite le feedback
    {
        Clicking();
    }




    /// <summary>
    /// An item already equipped in any of the three slots is not added again; otherwise it is added
    /// only when unlocked. The string keys equal the enum names, so HoboCrusts is checked and added
    /// as "HoboCrusts".
    /// </summary>
    private void Clicking()
    {
        EnhancementInventorySystem _inventorySystem = FindObjectOfType<EnhancementInventorySystem>();

        if (BonusSlot == BonusSlots.BrunildePanties)
        {
            if (_inventorySystem.slot1Item == "BrunildePanties" || _inventorySystem.slot2Item == "BrunildePanties" || _inventorySystem.slot3Item == "BrunildePanties") return;
            else if (_inventorySystem.PantiesUnlocked) _inventorySystem.AddItem("BrunildePanties", _inventoryItem);
        }
        if (BonusSlot == BonusSlots.RottenSoap)
        {
            if (_inventorySystem.slot1Item == "RottenSoap" || _inventorySystem.slot2Item == "RottenSoap" || _inventorySystem.slot3Item == "RottenSoap") return;
            else if (_inventorySystem.SoapUnlocked) _inventorySystem.AddItem("RottenSoap", _inventoryItem);
        }
        if (BonusSlot == BonusSlots.ExpiredBeer)
        {
            if (_inventorySystem.slot1Item == "ExpiredBeer" || _inventorySystem.slot2Item == "ExpiredBeer" || _inventorySystem.slot3Item == "ExpiredBeer") return;
            else if (_inventorySystem.BeerUnlocked) _inventorySystem.AddItem("ExpiredBeer", _inventoryItem);
        }
        if (BonusSlot == BonusSlots.GrandmaBeans)
        {
            if (_inventorySystem.slot1Item == "GrandmaBeans" || _inventorySystem.slot2Item == "GrandmaBeans" || _inventorySystem.slot3Item == "GrandmaBeans") return;
            else if (_inventorySystem.BeansUnlocked) _inventorySystem.AddItem("GrandmaBeans", _inventoryItem);
        }
        if (BonusSlot == BonusSlots.FriedFrog)
        {
            if (_inventorySystem.slot1Item == "FriedFrog" || _inventorySystem.slot2Item == "FriedFrog" || _inventorySystem.slot3Item == "FriedFrog") return;
            else if (_inventorySystem.FrogUnlocked) _inventorySystem.AddItem("FriedFrog", _inventoryItem);
        }
        if (BonusSlot == BonusSlots.HeavyMetalTalisman)
        {
            if (_inventorySystem.slot1Item == "HeavyMetalTalisman" || _inventorySystem.slot2Item == "HeavyMetalTalisman" || _inventorySystem.slot3Item == "HeavyMetalTalisman") return;
            else if (_inventorySystem.TalismanUnlocked) _inventorySystem.AddItem("HeavyMetalTalisman", _inventoryItem);
        }
        if (BonusSlot == BonusSlots.EauDeLaMerde)
        {
            if (_inventorySystem.slot1Item == "EauDeLaMerde" || _inventorySystem.slot2Item == "EauDeLaMerde" || _inventorySystem.slot3Item == "EauDeLaMerde") return;
            else if (_inventorySystem.MerdeUnlocked) _inventorySystem.AddItem("EauDeLaMerde", _inventoryItem);
        }
        if (BonusSlot == BonusSlots.HoboCrusts)
        {
            if (_inventorySystem.slot1Item == "HoboCrusts" || _inventorySystem.slot2Item == "HoboCrusts" || _inventorySystem.slot3Item == "HoboCrusts") return;
            else if (_inventorySystem.CrustsUnlocked) _inventorySystem.AddItem("HoboCrusts", _inventoryItem);
        }
    }
}


public class CanvasFade : MonoBehaviour, MMEventListener<CorgiEngineEvent>
{
    public float Duration = 0.4f;
    public CanvasGroup canvGroup;


    public void FadeIn()
    {
        // Fades the group to fully visible over Duration seconds.
        StartCoroutine(MMFade.FadeCanvasGroup(canvGroup, Duration, 1f, true));
    }

    public void FadeOut()
    {
        StartCoroutine(MMFade.FadeCanvasGroup(canvGroup, Duration, 0f, true));
    }

    /// <summary>
    /// Shows the group when the game pauses and hides it on unpause; other event types leave it as
    /// it is.
    /// </summary>
    public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
    {
        switch (engineEvent.EventType)
        {
            case CorgiEngineEventTypes.Pause:
                FadeIn();
                break;
            case CorgiEngineEventTypes.UnPause:
                FadeOut();
                break;
        }
    }

    protected virtual void OnEnable()
    {
        // Listening only while enabled, so a disabled canvas does not react to pause events.
        this.MMEventStartListening<CorgiEngineEvent>();
    }

    protected virtual void OnDisable()
    {
        this.MMEventStopListening<CorgiEngineEvent>();
    }
}


/// <summary>
/// Offers the same fades as CanvasFade but listens to no events; FadeIn and FadeOut must be called
/// from elsewhere.
/// </summary>
public class CanvasFadeNoPause : MonoBehaviour
{
    public float Duration = 0.4f;
    public CanvasGroup canvGroup;

    public void FadeIn()
    {
        StartCoroutine(MMFade.FadeCanvasGroup(canvGroup, Duration, 1f, true));
    }

    public void FadeOut()
    {
        // Fades the group to fully transparent over Duration seconds.
        StartCoroutine(MMFade.FadeCanvasGroup(canvGroup, Duration, 0f, true));
    }
}
