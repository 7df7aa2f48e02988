using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class ClunkyTriggerPlayerAnimParameter : MonoBehaviour
{
    /// <summary>
    /// Fires or clears the trigger on the first player's animator.
    /// </summary>
    public void SetAnimatorParameterTrue(string AnimatorParameter)
    {
        LevelManager.Instance.Players[0].GetComponentInChildren<Animator>().SetTrigger(AnimatorParameter);
    }

    public void SetAnimatorParameterFalse(string AnimatorParameter)
    {
        LevelManager.Instance.Players[0].GetComponentInChildren<Animator>().ResetTrigger(AnimatorParameter);
    }
}
