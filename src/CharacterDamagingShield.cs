/*
 * Shows or hides the DamagingShield object according to AbilityPermitted, once in Awake and again
 * on each StartDamagingShield call. A later change to the flag only takes effect at the next such
 * call.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class CharacterDamagingShield : MonoBehaviour
{
    public bool AbilityPermitted;
    public GameObject DamagingShield;

    private void Awake()
    {
        if (AbilityPermitted)
        {
            DamagingShield.SetActive(true);
        }
        else
        {
            DamagingShield.SetActive(false);
        }
    }

    public void StartDamagingShield()
    {
        if (AbilityPermitted)
        {
            DamagingShield.SetActive(true);
        }
        else
        {
            DamagingShield.SetActive(false);
        }
    }
}
