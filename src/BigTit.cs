/*
 * Heals the first player by its maximum health and restores mana by its maximum mana, with this
 * object as the source, then triggers the message on the scene object named HPandMPrestored.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class BigTit : MonoBehaviour
{

    public void BigTitEffect()
    {

        Health HeroHealth = LevelManager.Instance.Players[0].GetComponent<Health>();
        Mana HeroMana = LevelManager.Instance.Players[0].GetComponent<Mana>();

        HeroHealth.GetHealth(HeroHealth.MaximumHealth, gameObject);
        HeroMana.GetMana(HeroMana.MaximumMana, gameObject);

        GameObject.Find("HPandMPrestored").GetComponent<ShowAndHideMessage>().ShowAndHide();

    }

}
