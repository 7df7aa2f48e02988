/*
 * Freezes and unfreezes player control through delayed coroutines. After 0.1 seconds, disabling
 * turns off global input detection, forbids horizontal movement and zeroes the move and controller
 * force. After 0.2 seconds, enabling restores input and movement.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class ClunkyHeroDisableInputDetection : MonoBehaviour
{

    protected CharacterHorizontalMovement _chm;
    protected CorgiController _cc;


    public void DisableInputDetection()
    {

        StartCoroutine(Disabling());


    }

    public void EnableInputDetection()
    {

        StartCoroutine(Enabling());


    }





    IEnumerator Disabling()
    {

        yield return new WaitForSeconds(0.1f);

        InputManager.Instance.InputDetectionActive = false;
        _chm = LevelManager.Instance.Players[0].GetComponent<CharacterHorizontalMovement>();
        _chm.MovementForbidden = true;
        _chm.SetHorizontalMove(0f);

        _cc = LevelManager.Instance.Players[0].GetComponent<CorgiController>();
        _cc.SetForce(new Vector2(0, 0));



    }

    IEnumerator Enabling()
    {
        // The longer delay decides overlapping calls: Disable at 0 and Enable at 0.05 apply at 0.1
        // and 0.25, leaving control enabled.
        yield return new WaitForSeconds(0.2f);
        InputManager.Instance.InputDetectionActive = true;
        _chm = LevelManager.Instance.Players[0].GetComponent<CharacterHorizontalMovement>();
        _chm.MovementForbidden = false;


    }



}
