/*
 * Debug keys are read each frame: 0 toggles the first player's invulnerability, 9 adds 100 money
 * through the scene's GameManagerClunky, 8 restores 50 health and 7 restores 50 mana, with the
 * player as the source.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class ClunkyHeroDebugger : MonoBehaviour
{

    /// <summary>
    /// Tracks the value this script last set; the toggle flips this flag rather than reading
    /// Health.
    /// </summary>
    private bool IsInvincible;

    void Update()
    {

        if(Input.GetKeyDown("0"))
        {

            if(!IsInvincible)
            {

                LevelManager.Instance.Players[0].GetComponent<Health>().Invulnerable = true;
                IsInvincible = true;
            }
            else
            {
                LevelManager.Instance.Players[0].GetComponent<Health>().Invulnerable = false;
                IsInvincible = false;

            }


        }

        if(Input.GetKeyDown("9"))
        {

            FindObjectOfType<GameManagerClunky>().AddMoney(100);

        }

        //HP Potion
        if (Input.GetKeyDown("8"))
        {
            GameObject player = LevelManager.Instance.Players[0].gameObject;
            LevelManager.Instance.Players[0].GetComponent<Health>().GetHealth(50, player);

        }

        //MP Potion
        if (Input.GetKeyDown("7"))
        {
            GameObject player = LevelManager.Instance.Players[0].gameObject;
            LevelManager.Instance.Players[0].GetComponent<Mana>().GetMana(50, player);

        }

    }
}
