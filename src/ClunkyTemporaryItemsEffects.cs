/*
 * Runs the player's timed item effects. Each start method applies its item's change, switches that
 * item's HUD entry on through TemporaryEffectsSwitcher, and restarts a matching coroutine that
 * waits the item's duration and then ends the effect. Update only keeps the HUD bars moving: it
 * advances one timer per item and maps it to that item's fill bar. While the cider or shroom
 * effect is active, Update also launches the repeating fart and healing coroutines. Update does
 * nothing outside gameplay scenes, or when the first player is dead or disabled.
 */
using System.Collections;
using UnityEngine;
using MoreMountains.CorgiEngine;
using UnityEngine.Rendering.PostProcessing;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;
using UnityEngine.SceneManagement;
using Cinemachine;
using UnityEngine.Audio;
using MoreMountains.InventoryEngine;

public class ClunkyTemporaryItemsEffects : MonoBehaviour

{
    /// <summary>
    /// Seconds the cider effect lasts. StoppingFarts waits this long, and Update divides the cider
    /// timer by it to empty the cider bar.
    /// </summary>
    public float fartsDuration = 60f;
    /// <summary>
    /// Bounds in seconds for the random pause EmitFart takes before each fart. With 3 and 10, farts
    /// come 3 to 10 seconds apart, plus the frame it takes Update to start the next emitter.
    /// </summary>
    public float fartsMinRandomTime = 3f;
    public float fartsMaxRandomTime = 10f;
    private bool fartsPlaying = false;
    private bool audioPlaying = false;
    /// <summary>
    /// Each item timer counts seconds since that item last started: its start method sets it to 0,
    /// and Update adds Time.deltaTime during play. The timers only feed the HUD bars. The effect
    /// itself ends when its WaitForSeconds coroutine finishes, and that wait keeps running in
    /// frames where Update returns early.
    /// </summary>
    private float fartsTimer = 0f;
    private float pretzelTimer = 0f;
    private float baguetteTimer = 0f;
    private float shroomTimer = 0f;
    private float potionTimer = 0f;
    private float featherTimer = 0f;
    private float lanternTimer = 0f;
    private float spoonTimer = 0f;
    private float spellTimer = 0f;
    private float knifeTimer = 0f;
    /// <summary>
    /// Seconds the pretzel's doubled hand damage lasts. StopPretzelEffect waits this long, and
    /// Update scales the pretzel bar by it.
    /// </summary>
    [Header("Salty Pretzel")]
    public float preztelDuration = 30f;
    /// <summary>
    /// A Started flag marks an effect as active: its start method sets it, and its stop coroutine
    /// clears it. For cider and shroom, the matching Enabled flag is a separate gate that lets only
    /// one emitter or healing coroutine wait at a time.
    /// </summary>
    public bool fartsStarted = false;
    public bool fartsEnabled = false;
    public bool pretzelStarted = false;
    public bool baguetteStarted = false;
    public bool shroomStarted = false;
    public bool shroomEnabled = false;
    public bool potionStarted = false;
    public bool featherStarted = false;
    public bool lanternStarted = false;
    public bool spoonStarted = false;
    public bool spellStarted = false;
    public bool knifeStarted = false;
    public bool ArmpitMultiplier = false;
    [Header("Magic Baguette")]
    public float baguetteDuration = 30f;
    /// <summary>
    /// Also sets how long shroom healing keeps ticking, since ShroomHP stops once StopShroomEffect
    /// clears shroomStarted.
    /// </summary>
    public float shroomDuration = 30f;
    [Header("Unauthorized Potion")]
    public float potionDuration = 20f;
    [Header("Blue Feather")]
    public float featherDuration = 30f;
    /// <summary>
    /// Walk speed applied during the feather effect. StopFeatherEffect writes back a fixed 4.5, not
    /// the speed that was set before.
    /// </summary>
    public float walkSpeed = 7f;
    [Header("Wicked Lantern")]
    public float lanternDuration = 15f;
    public float spoonDuration = 10f;
    [Header("Spell Book")]
    public float newGravity = -10f;
    public float spellDuration = 20f;
    [Header("Bloody Knife")]
    public int knifeDamageMultiplier = 2;
    public float knifeDuration = 30f;

    /// <summary>
    /// HUD controller found on the TemporaryEffects object in Start and again in every start
    /// method. Update and every stop coroutine use this stored reference without looking it up, so
    /// TemporaryEffects must carry a TemporaryEffectsSwitcher.
    /// </summary>
    private TemporaryEffectsSwitcher _temporaryEffectsSwitcher;

    private GameObject _temporaryEffects;

    [Header ("Farting Cider")]
    public AudioSource myFartsAudio;
    /// <summary>
    /// Needs at least one clip: EmitFart picks an index from 0 to Length-1, so an empty array has
    /// no valid index.
    /// </summary>
    public AudioClip[] fartsArray;
    /// <summary>
    /// The baguette puts the invulnerable texture on every RufusMainGeo renderer, while the lantern
    /// puts it only on the one tagged object FindGameObjectWithTag returns. Both stops put the
    /// standard texture back.
    /// </summary>
    public Texture standardRufusTexture;
    public Texture invulnerableRufusTexture;

    [Header("Psylo Shroom")]
    public MMFeedbacks shroomEffect;
    /// <summary>
    /// Mixer whose exposed reverbMixer parameter the shroom effect sets on start and resets on
    /// stop.
    /// </summary>
    public AudioMixer audioMixer;

    /// <summary>
    /// Unlike the texture swaps, assignments of these replace a renderer's whole material. The
    /// potion effect uses them.
    /// </summary>
    public Material standardRufusMaterial;
    public Material invisibleMaterial;

    [Header("Bronze Spoon")]
    public MMFeedbacks spoonEffect;

    /// <summary>
    /// Finds the HUD switcher and the audio source, so an active TemporaryEffects object must exist
    /// when this Start runs.
    /// </summary>
    void Start()
    {
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        myFartsAudio = GetComponent<AudioSource>();
    }

    public void Update()
    {
        // Menu, intro, disclaimer and credits scenes skip all of Update, so timers neither advance
        // nor drive the HUD there.
        if (SceneManager.GetActiveScene().name == "MainMenu" ||
            SceneManager.GetActiveScene().name == "Intro" ||
            SceneManager.GetActiveScene().name == "Disclaimer" ||
            SceneManager.GetActiveScene().name == "Credits") { return; }
        // Update also returns early when there is no active LevelManager object, when the first
        // player's health equals 0, or when that player is disabled. The item timers then hold
        // their values and resume once play resumes.
        if (GameObject.Find("LevelManager") != null)
        {
            if (LevelManager.Instance.Players[0].GetComponent<Health>().CurrentHealth == 0) { return; }
            if (!LevelManager.Instance.Players[0].enabled) { return; }
        }
        else { return; }

        fartsTimer += Time.deltaTime;
        pretzelTimer += Time.deltaTime;
        baguetteTimer += Time.deltaTime;
        shroomTimer += Time.deltaTime;
        potionTimer += Time.deltaTime;
        featherTimer += Time.deltaTime;
        lanternTimer += Time.deltaTime;
        spoonTimer += Time.deltaTime;
        spellTimer += Time.deltaTime;
        knifeTimer += Time.deltaTime;

        // Mathf.Lerp clamps its third argument to 0..1, so each bar runs from full to empty over
        // its duration and stays empty afterwards. With fartsDuration 60 and 45 seconds elapsed,
        // 45/60 = 0.75 gives a fill of 0.25.
        float fartsLerp = fartsTimer / fartsDuration;
        _temporaryEffectsSwitcher.FartingCiderTimer.fillAmount = Mathf.Lerp(1, 0, fartsLerp);
        // A new EmitFart is started every frame while cider is active. All but one return at once
        // on the fartsEnabled gate, so farts come one at a time.
        if (fartsStarted)
        {
            StartCoroutine(EmitFart());
        }

        float baguetteLerp = baguetteTimer / baguetteDuration;
        _temporaryEffectsSwitcher.MagicBaguetteTimer.fillAmount = Mathf.Lerp(1, 0, baguetteLerp);

        float pretzelLerp = pretzelTimer / preztelDuration;
        _temporaryEffectsSwitcher.SaltyPretzelTimer.fillAmount = Mathf.Lerp(1, 0, pretzelLerp);

        float shroomLerp = shroomTimer / shroomDuration;
        _temporaryEffectsSwitcher.PsyloShroomTimer.fillAmount = Mathf.Lerp(1, 0, shroomLerp);
        // Same gate pattern as the cider: each frame starts ShroomHP, and only the instance that
        // finds shroomEnabled set goes on to wait and heal.
        if (shroomStarted)
        {
            StartCoroutine(ShroomHP());
        }

        float potionLerp = potionTimer / potionDuration;
        _temporaryEffectsSwitcher.UnauthorizedPotionTimer.fillAmount = Mathf.Lerp(1, 0, potionLerp);

        float featherLerp = featherTimer / featherDuration;
        _temporaryEffectsSwitcher.BlueFeatherTimer.fillAmount = Mathf.Lerp(1, 0, featherLerp);

        float lanternLerp = lanternTimer / lanternDuration;
        _temporaryEffectsSwitcher.WickedLanternTimer.fillAmount = Mathf.Lerp(1, 0, lanternLerp);

        float spoonLerp = spoonTimer / spoonDuration;
        _temporaryEffectsSwitcher.BronzeSpoonTimer.fillAmount = Mathf.Lerp(1, 0, spoonLerp);

        float spellLerp = spellTimer / spellDuration;
        _temporaryEffectsSwitcher.SpellBookTimer.fillAmount = Mathf.Lerp(1, 0, spellLerp);

        float knifeLerp = knifeTimer / knifeDuration;
        _temporaryEffectsSwitcher.BloodyKnifeTimer.fillAmount = Mathf.Lerp(1, 0, knifeLerp);
    }

    public void StartingFarts()
    {
        fartsTimer = 0f;
        fartsStarted = true;
        // Opens the emitter gate so the next Update can start the first EmitFart.
        fartsEnabled = true;
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.FartingCiderOn();
        // StopCoroutine by name only affects coroutines started with that same name, which is why
        // the start also passes a string. Together the two calls cancel a pending stop, so a
        // repeat pickup runs the full duration again from now. Every start method below uses the
        // same pair.
        StopCoroutine("StoppingFarts");
        StartCoroutine("StoppingFarts");
    }

    /// <summary>
    /// Clearing fartsStarted also makes any EmitFart still in its random wait exit without playing.
    /// </summary>
    IEnumerator StoppingFarts()
    {
        yield return new WaitForSeconds(fartsDuration);
        _temporaryEffectsSwitcher.FartingCiderOff();
        fartsStarted = false;
        fartsEnabled = false;
    }

    /// <summary>
    /// Closes its gate before waiting, so the per-frame calls from Update return at once until this
    /// one reopens the gate after playing. If cider ended during the wait, it exits without
    /// reopening, because StoppingFarts has already closed the gate.
    /// </summary>
    IEnumerator EmitFart()
    {
        if (!fartsEnabled) { yield break; }
        fartsEnabled = false;
        yield return new WaitForSeconds(Random.Range(fartsMinRandomTime, fartsMaxRandomTime));
        if (!fartsStarted) { yield break; }
        // Random.Range with int arguments excludes the upper bound, so any clip in the array can
        // be chosen and Length itself never is.
        myFartsAudio.clip = fartsArray[Random.Range(0, fartsArray.Length)];
        myFartsAudio.Play();
        // The spawner is looked up under the first player on each fart, so the fart appears at
        // that spawner's current position.
        LevelManager.Instance.Players[0].GetComponentInChildren<FartingSpawner>().SpawnFart();
        fartsEnabled = true;
    }

    public void StartPretzelEffect()
    {
        pretzelTimer = 0f;
        pretzelStarted = true;
        // Hand damage is doubled on all ClunkyDamageOnTouch components under the main weapon, but
        // only on the first one found under the up and down weapons. Each of the three handlers
        // needs a CurrentWeapon at this point.
        var playerHandsA = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponClunky>().CurrentWeapon.GetComponentsInChildren<ClunkyDamageOnTouch>();
        var playerHandsB = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponUp>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>();
        var playerHandsC = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponDown>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>();

        foreach (ClunkyDamageOnTouch playerHands in playerHandsA)
        {
            if (playerHands != null)
            {
                playerHands.DamageMultiplier = 2;
            }
        }
        if (playerHandsB != null)
        {
            playerHandsB.DamageMultiplier = 2;
        }
        if (playerHandsC != null)
        {
            playerHandsC.DamageMultiplier = 2;
        }
        // The lantern effect plays and stops the same HandsParticles system.
        GameObject.FindGameObjectWithTag("HandsParticles").GetComponent<ParticleSystem>().Play();
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.SaltyPretzelOn();
        StopCoroutine("StopPretzelEffect");
        StartCoroutine("StopPretzelEffect");
    }

    IEnumerator StopPretzelEffect()
    {

        yield return new WaitForSeconds(preztelDuration);
        {
            pretzelStarted = false;

            // Looks up the weapons again at stop time, so the reset to 1 reaches whatever weapons
            // are current then.
            var playerHandsA = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponClunky>().CurrentWeapon.GetComponentsInChildren<ClunkyDamageOnTouch>();
            var playerHandsB = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponUp>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>();
            var playerHandsC = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponDown>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>();

            foreach (ClunkyDamageOnTouch playerHands in playerHandsA)
            {
                if (playerHands != null)
                {
                    playerHands.DamageMultiplier = 1;
                }
            }
            if (playerHandsB != null)
            {
                playerHandsB.DamageMultiplier = 1;
            }
            if (playerHandsC != null)
            {
                playerHandsC.DamageMultiplier = 1;
            }
            // SetBonusEffects runs only after every multiplier is back at 1.
            FindObjectOfType<EnhancementInventorySystem>().SetBonusEffects();
            GameObject.FindGameObjectWithTag("HandsParticles").GetComponent<ParticleSystem>().Stop();
            _temporaryEffectsSwitcher.SaltyPretzelOff();
        }
    }

    public void StartBaguetteEffect()
    {
        baguetteTimer = 0f;
        baguetteStarted = true;
        // The lantern also writes Health.Invulnerable, and whichever stop coroutine runs sets it
        // back to false.
        LevelManager.Instance.Players[0].GetComponent<Health>().Invulnerable = true;
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("RufusMainGeo"))
        {
            // Renderer.material gives each renderer its own material instance, so only the tagged
            // renderers change, not the shared material asset.
            item.GetComponent<Renderer>().material.mainTexture = invulnerableRufusTexture;
        }
        
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.MagicBaguetteOn();
        StopCoroutine("StopBaguetteEffect");
        StartCoroutine("StopBaguetteEffect");
    }

    IEnumerator StopBaguetteEffect()
    {
        yield return new WaitForSeconds(baguetteDuration);
        {
            baguetteStarted = false;
            LevelManager.Instance.Players[0].GetComponent<Health>().Invulnerable = false;
            foreach (GameObject item in GameObject.FindGameObjectsWithTag("RufusMainGeo"))
            {
                item.GetComponent<Renderer>().material.mainTexture = standardRufusTexture;
            }
            
            _temporaryEffectsSwitcher.MagicBaguetteOff();
        }
    }

    public void StartShroomEffect()
    {
        shroomTimer = 0f;
        shroomStarted = true;
        shroomEnabled = true;
        shroomEffect.PlayFeedbacks();
        // Writes 0 to the exposed reverbMixer parameter, and StopShroomEffect writes -10000 back.
        // SetFloat only has an effect if the mixer exposes a parameter with that name.
        audioMixer.SetFloat("reverbMixer", 0);
        
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.PsyloShroomOn();
        StopCoroutine("StopShroomEffect");
        StartCoroutine("StopShroomEffect");
    }

    /// <summary>
    /// Clearing both shroom flags stops ShroomHP from healing again after its current wait.
    /// </summary>
    IEnumerator StopShroomEffect()
    {
        yield return new WaitForSeconds(shroomDuration);
        {
            shroomStarted = false;
            shroomEnabled = false;
            audioMixer.SetFloat("reverbMixer", -10000);
             _temporaryEffectsSwitcher.PsyloShroomOff();
        }
    }

    /// <summary>
    /// Heals every 2 seconds for as long as the shroom is active. Over the default 30 seconds, the
    /// gate reopens about every 2 seconds plus a frame, giving about 14 calls of GetHealth(2,
    /// null).
    /// </summary>
    IEnumerator ShroomHP()
    {
        if (!shroomEnabled) { yield break; }
        shroomEnabled = false;
        yield return new WaitForSeconds(2f);
        if (!shroomStarted) { yield break; }
        {
            LevelManager.Instance.Players[0].GetComponent<Health>().GetHealth(2, null);
            shroomEnabled = true;
        }
    }

    public void StartPotionEffect()
    {
        potionTimer = 0f;
        potionStarted = true;
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("RufusMainGeo"))
        {
            // Replaces the whole material on each tagged renderer. StopPotionEffect puts
            // standardRufusMaterial back, not whatever material was there before.
            item.GetComponent<Renderer>().material = invisibleMaterial;
        }
        object[] lineDecisions;

        // Only AI decisions present now get the "Nothing" mask, so enemies spawned later keep
        // their own mask. The stop coroutine sets "Player" on every decision present at that later
        // time.
        lineDecisions = FindObjectsOfType(typeof(AIDecisionDetectTargetLine)) as AIDecisionDetectTargetLine[];

        foreach (AIDecisionDetectTargetLine lineDecision in lineDecisions)
        {
            lineDecision.TargetLayer = LayerMask.GetMask("Nothing");
        }

        object[] radiusDecisions;

        radiusDecisions = FindObjectsOfType(typeof(AIDecisionDetectTargetRadius)) as AIDecisionDetectTargetRadius[];

        foreach (AIDecisionDetectTargetRadius radiusDecision in radiusDecisions)
        {
            radiusDecision.TargetLayer = LayerMask.GetMask("Nothing");
        }

        // Hit flicker is off while the potion is active and is switched back on by the stop.
        LevelManager.Instance.Players[0].GetComponent<Health>().FlickerSpriteOnHit = false;
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.UnauthorizedPotionOn();
        StopCoroutine("StopPotionEffect");
        StartCoroutine("StopPotionEffect");
    }

    IEnumerator StopPotionEffect()
    {
        yield return new WaitForSeconds(potionDuration);
        {
            potionStarted = false;
            foreach (GameObject item in GameObject.FindGameObjectsWithTag("RufusMainGeo"))
            {
                item.GetComponent<Renderer>().material = standardRufusMaterial;
            }
            object[] lineDecisions;

            lineDecisions = FindObjectsOfType(typeof(AIDecisionDetectTargetLine)) as AIDecisionDetectTargetLine[];
            foreach (AIDecisionDetectTargetLine lineDecision in lineDecisions)
            {
                lineDecision.TargetLayer = LayerMask.GetMask("Player");
            }

            object[] radiusDecisions;

            radiusDecisions = FindObjectsOfType(typeof(AIDecisionDetectTargetRadius)) as AIDecisionDetectTargetRadius[];
            foreach (AIDecisionDetectTargetRadius radiusDecision in radiusDecisions)
            {
                radiusDecision.TargetLayer = LayerMask.GetMask("Player");
            }

            LevelManager.Instance.Players[0].GetComponent<Health>().FlickerSpriteOnHit = true;
            _temporaryEffectsSwitcher.UnauthorizedPotionOff();
        }
    }

    public void StartFeatherEffect()
    {
        featherTimer = 0f;
        featherStarted = true;
        var player = LevelManager.Instance.Players[0].GetComponent<CharacterHorizontalMovement>();
        player.WalkSpeed = walkSpeed;
        player.ResetHorizontalSpeed();
        GameObject.FindGameObjectWithTag("BlueFeatherTrail").GetComponent<ParticleSystem>().Play();
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.BlueFeatherOn();
        StopCoroutine("StopFeatherEffect");
        StartCoroutine("StopFeatherEffect");
    }

    IEnumerator StopFeatherEffect()
    {
        yield return new WaitForSeconds(featherDuration);
        {
            featherStarted = false;
            var player = LevelManager.Instance.Players[0].GetComponent<CharacterHorizontalMovement>();
            player.WalkSpeed = 4.5f;
            player.ResetHorizontalSpeed();
            GameObject.FindGameObjectWithTag("BlueFeatherTrail").GetComponent<ParticleSystem>().Stop();
            _temporaryEffectsSwitcher.BlueFeatherOff();
        }
    }

    public void StartLanternEffect()
    {
        lanternTimer = 0f;
        lanternStarted = true;
        var playerHealth = LevelManager.Instance.Players[0].GetComponent<Health>();
        // The damage call comes before the Invulnerable write. In the reverse order, Damage would
        // be called on a player already marked invulnerable.
        playerHealth.Damage(25, null, 0.2f, 0.1f);
        playerHealth.Invulnerable = true;
        GameObject.FindGameObjectWithTag("RufusMainGeo").GetComponent<Renderer>().material.mainTexture = invulnerableRufusTexture;
        // Uses CharacterHandleWeapon rather than the three handlers the pretzel uses, and sets
        // every hand's multiplier to 3. StopLanternEffect resets them to 1.
        var playerHands = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeapon>().CurrentWeapon.GetComponentsInChildren<ClunkyDamageOnTouch>();
        foreach (ClunkyDamageOnTouch playerHand in playerHands)
        {
            playerHand.DamageMultiplier = 3;
        }
        GameObject.FindGameObjectWithTag("HandsParticles").GetComponent<ParticleSystem>().Play();
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.WickedLanternOn();
        StopCoroutine("StopLanternEffect");
        StartCoroutine("StopLanternEffect");
    }

    IEnumerator StopLanternEffect()
    {
        yield return new WaitForSeconds(lanternDuration);
        {
            lanternStarted = false;
            LevelManager.Instance.Players[0].GetComponent<Health>().Invulnerable = false;
            GameObject.FindGameObjectWithTag("RufusMainGeo").GetComponent<Renderer>().material.mainTexture = standardRufusTexture;
            var playerHands = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeapon>().CurrentWeapon.GetComponentsInChildren<ClunkyDamageOnTouch>();
            foreach (ClunkyDamageOnTouch playerHand in playerHands)
            {
                playerHand.DamageMultiplier = 1;
            }
            GameObject.FindGameObjectWithTag("HandsParticles").GetComponent<ParticleSystem>().Stop();
            _temporaryEffectsSwitcher.WickedLanternOff();
        }
    }

    public void StartSpoonEffect()
    {
        spoonTimer = 0f;
        spoonStarted = true;
        // Plays the spoon feedbacks once. The stop coroutine only clears spoonStarted and the HUD
        // entry.
        spoonEffect.PlayFeedbacks();
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.BronzeSpoonOn();
        StopCoroutine("StopSpoonEffect");
        StartCoroutine("StopSpoonEffect");
    }

    IEnumerator StopSpoonEffect()
    {
        yield return new WaitForSeconds(spoonDuration);
        {
            spoonStarted = false;
            _temporaryEffectsSwitcher.BronzeSpoonOff();
        }
    }

    public void StartSpellEffect()
    {
        spellTimer = 0f;
        spellStarted = true;
        // With the defaults, gravity becomes -10 here, and the stop coroutine restores -20.
        LevelManager.Instance.Players[0].GetComponent<CorgiController>().Parameters.Gravity = newGravity;
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.SpellBookOn();
        StopCoroutine("StopSpellEffect");
        StartCoroutine("StopSpellEffect");
    }

    IEnumerator StopSpellEffect()
    {
        yield return new WaitForSeconds(spellDuration);
        {
            spellStarted = false;
            LevelManager.Instance.Players[0].GetComponent<CorgiController>().Parameters.Gravity = -20f;
            _temporaryEffectsSwitcher.SpellBookOff();
        }
    }

    public void StartKnifeEffect()
    {
        knifeTimer = 0f;
        knifeStarted = true;
        // Sets the damage of the ProjectileManaWeapon under the secondary weapon to 20.
        // StopKnifeEffect sets it to a fixed 15, not the value read before.
        LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>().CurrentWeapon.GetComponentInChildren<ProjectileManaWeapon>()._damage = 20;
        _temporaryEffects = GameObject.Find("TemporaryEffects");
        _temporaryEffectsSwitcher = _temporaryEffects.GetComponent<TemporaryEffectsSwitcher>();
        _temporaryEffectsSwitcher.BloodyKnifeOn();
        StopCoroutine("StopKnifeEffect");
        StartCoroutine("StopKnifeEffect");
    }

    IEnumerator StopKnifeEffect()
    {
        yield return new WaitForSeconds(knifeDuration);
        {
            knifeStarted = false;
            LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>().CurrentWeapon.GetComponentInChildren<ProjectileManaWeapon>()._damage = 15;
            _temporaryEffectsSwitcher.BloodyKnifeOff();
        }
    } 
}
