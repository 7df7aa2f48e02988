/*
 * Restores, shortly after a scene starts, the temporary item effects whose flags are set on the
 * scene's ClunkyTemporaryItemsEffects object, acting on the first player in LevelManager.
 * OnSceneLoadedDelay waits 0.15 s and then checks each flag on its own, so any mix of effects can
 * come back in one pass. The texture, material, walk speed and gravity values come from that same
 * object. The melee and secondary-weapon boosts run as separate coroutines with a further 0.3 s
 * wait. The lantern branch pauses the main coroutine itself, which delays the spell and knife
 * checks that follow it.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class ContinueTemporaryEffects : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(OnSceneLoadedDelay());
    }

    IEnumerator OnSceneLoadedDelay()
    {
        yield return new WaitForSeconds(0.15f);
        // The object is looked up once, after the wait, and every branch below reads its flags and
        // values from it.
        var cache = FindObjectOfType<ClunkyTemporaryItemsEffects>();
        if (cache.pretzelStarted)
        {
            StartCoroutine(ApplyMeleeDamageBoost());
        }

        if (cache.baguetteStarted)
        {
            // The baguette and lantern branches both make the player's Health invulnerable and
            // swap in the same texture, so either flag alone gives the same look.
            var rufus = LevelManager.Instance.Players[0].GetComponent<Health>();
            rufus.Invulnerable = true;
            GameObject.FindGameObjectWithTag("RufusMainGeo").GetComponent<Renderer>().material.mainTexture =
                cache.invulnerableRufusTexture;
        }

        if (cache.potionStarted)
        {
            var rufus = LevelManager.Instance.Players[0].GetComponent<Health>();
            // This branch runs after the baguette branch and replaces the whole material. A
            // baguette texture set just before ends up on the replaced material. The lantern
            // branch runs later and writes its texture onto the invisible material.
            GameObject.FindGameObjectWithTag("RufusMainGeo").GetComponent<Renderer>().material =
                cache.invisibleMaterial;
            // Every line and radius detector in the scene gets the mask of the layer named
            // "Nothing", so from then on they detect only objects on that layer.
            foreach (AIDecisionDetectTargetLine line in FindObjectsOfType(typeof(AIDecisionDetectTargetLine))
                as AIDecisionDetectTargetLine[])
            {
                line.TargetLayer = LayerMask.GetMask("Nothing");
            }

            foreach (AIDecisionDetectTargetRadius radius in FindObjectsOfType(typeof(AIDecisionDetectTargetRadius))
                as AIDecisionDetectTargetRadius[])
            {
                radius.TargetLayer = LayerMask.GetMask("Nothing");
            }

            rufus.FlickerSpriteOnHit = false;
        }

        if (cache.featherStarted)
        {
            var rufus = LevelManager.Instance.Players[0].GetComponent<CharacterHorizontalMovement>();
            rufus.WalkSpeed = cache.walkSpeed;
            // ResetHorizontalSpeed follows the WalkSpeed change so that the movement speed in use
            // picks up the new walk speed.
            rufus.ResetHorizontalSpeed();
            GameObject.FindGameObjectWithTag("BlueFeatherTrail").GetComponent<ParticleSystem>().Play();
        }

        if (cache.lanternStarted)
        {
            var rufus = LevelManager.Instance.Players[0].GetComponent<Health>();
            rufus.Invulnerable = true;
            GameObject.FindGameObjectWithTag("RufusMainGeo").GetComponent<Renderer>().material.mainTexture =
                cache.invulnerableRufusTexture;
            // Triples the damage on the current main weapon, once the weapons are equipped (0.3 s in
            // all, as for the melee boost below).
            yield return new WaitForSeconds(0.15f);
            // Each ClunkyDamageOnTouch under the current weapon of the first CharacterHandleWeapon
            // found on the player gets a multiplier of 3.
            foreach (ClunkyDamageOnTouch damageOnTouch in LevelManager.Instance.Players[0]
                .GetComponent<CharacterHandleWeapon>().CurrentWeapon.GetComponentsInChildren<ClunkyDamageOnTouch>())
            {
                damageOnTouch.DamageMultiplier = 3;
            }

            GameObject.FindGameObjectWithTag("HandsParticles").GetComponent<ParticleSystem>().Play();
        }

        if (cache.spellStarted)
        {
            var rufus = LevelManager.Instance.Players[0].GetComponent<CorgiController>();
            // This overwrites gravity in the controller's Parameters with the stored value.
            // Nothing here restores the old one.
            rufus.Parameters.Gravity = cache.newGravity;
        }

        if (cache.knifeStarted)
        {
            StartCoroutine(ApplySecondaryWeaponDamageBoost());
        }
    }

    IEnumerator ApplyMeleeDamageBoost()
    {
        // This coroutine starts after the 0.15 s wait, so the multiplier lands about 0.45 s after
        // Start.
        yield return new WaitForSeconds(0.3f);
        ClunkyDamageOnTouch[] dot =
            LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponClunky>().CurrentWeapon
                .GetComponentsInChildren<ClunkyDamageOnTouch>();
        ClunkyDamageOnTouch dotup = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponUp>()
            .CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>();
        ClunkyDamageOnTouch dotdown = LevelManager.Instance.Players[0]
            .GetComponent<CharacterHandleWeaponDown>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>();
        // The normal, up and down weapons each get a multiplier of 2. For the normal weapon, that
        // applies to every ClunkyDamageOnTouch under it.
        foreach (ClunkyDamageOnTouch damageOnTouch in dot)
        {
            if (damageOnTouch != null)
            {
                damageOnTouch.DamageMultiplier = 2f;
            }
        }

        if (dotup != null)
        {
            dotup.DamageMultiplier = 2f;
        }

        if (dotdown != null)
        {
            dotdown.DamageMultiplier = 2f;
        }

        GameObject.FindGameObjectWithTag("HandsParticles").GetComponent<ParticleSystem>().Play();
    }

    IEnumerator ApplySecondaryWeaponDamageBoost()
    {
        // The 0.3 s wait follows the 0.15 s wait in OnSceneLoadedDelay, so the new damage applies
        // about 0.45 s after Start.
        yield return new WaitForSeconds(0.3f);
        var manaWeapon = LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>()
            .CurrentWeapon.GetComponentInChildren<ProjectileManaWeapon>();
        // Sets a fixed value of 20, which requires the secondary handler to have a current weapon
        // with a ProjectileManaWeapon below it.
        manaWeapon._damage = 20;
    }
}
