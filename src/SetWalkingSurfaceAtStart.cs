/*
 * Sets the scene's GameManagerClunky.WalkingSurface to this object's chosen surface name once, 0.1
 * s after Start, with no collision needed.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using UnityEngine;

public class SetWalkingSurfaceAtStart : MonoBehaviour
{
    public enum KindOfSurfaces
    {
        Dirt,
        Concrete,
        Wet
    }

    public KindOfSurfaces KindOfSurface;

    public void Start()
    {
        StartCoroutine(LateStart());
    }

    IEnumerator LateStart()
    {
        // FindObjectOfType runs only after this wait, so a GameManagerClunky that appears during
        // those 0.1 s is still found.
        yield return new WaitForSeconds(0.1f);
        var gameManager = FindObjectOfType<GameManagerClunky>();
        // Only one of these comparisons matches, so exactly one name is written, such as
        // "Concrete" for Concrete.
        if (KindOfSurface == KindOfSurfaces.Dirt)
        {
            gameManager.WalkingSurface = "Dirt";
        }

        if (KindOfSurface == KindOfSurfaces.Concrete)
        {
            gameManager.WalkingSurface = "Concrete";
        }

        if (KindOfSurface == KindOfSurfaces.Wet)
        {
            gameManager.WalkingSurface = "Wet";
        }
    }
}
