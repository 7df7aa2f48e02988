using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class ClunkyTriggerPlayerAnimParameter : MonoBehaviour
{
    /// <summary>
    /// Both methods only fire the trigger and never clear it; acts on the first player.
    /// </summary>
    public void SetAnimatorParameterTrue(string AnimatorParameter)
    {
        MMSingleton<LevelManager>.Instance.Players[0].GetComponentInChildren<Animator>().SetTrigger(AnimatorParameter);
    }

    public void SetAnimatorParameterFalse(string AnimatorParameter)
    {
        MMSingleton<LevelManager>.Instance.Players[0].GetComponentInChildren<Animator>().SetTrigger(AnimatorParameter);
    }
}
