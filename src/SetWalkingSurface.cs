/*
 * When a collider tagged "Player" enters this trigger, writes the chosen surface into the scene's
 * GameManagerClunky.WalkingSurface as a string. The string matches the enum member's name.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

public class SetWalkingSurface : MonoBehaviour
{
    public enum KindOfSurfaces
    {
        Dirt,
        Concrete,
        Wet
    }

    public KindOfSurfaces KindOfSurface;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The manager is searched for on every entry, before the tag check, so other colliders
        // also cause a scene search.
        var gameManager = FindObjectOfType<GameManagerClunky>();
        if (other.tag == "Player")
        {
            // The checks are exclusive, so exactly one string is written; for example, Wet writes
            // "Wet".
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
}
