/*
 * Gives the first player a double jump by setting CharacterJump.NumberOfJumps to 2.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class SkillScriptActivator : MonoBehaviour
{
    public void ActivateDoubleJump()
    {
        LevelManager.Instance.Players[0].GetComponent<CharacterJump>().NumberOfJumps = 2;
    }
}
