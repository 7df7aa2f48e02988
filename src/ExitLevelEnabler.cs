/*
 * Waits 0.2 seconds after Start, then reads a Dialogue System Lua variable as a boolean and shows
 * either the exit point or the covering sprites, so exactly one of the two is active.
 */
using System.Collections;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class ExitLevelEnabler : MonoBehaviour
{
    public GameObject ExitPoint;
    public GameObject CoveringSprites;
    public string LuaVariableToCheck;

    void Start()
    {
        StartCoroutine(LateStart());
    }

    private IEnumerator LateStart()
    {
        // WaitForSeconds uses scaled time, so the check runs 0.2 scaled seconds after Start rather
        // than in Start itself, and sees values set in the first frames.
        yield return new WaitForSeconds(0.2f);

        if (DialogueLua.GetVariable(LuaVariableToCheck).AsBool)
        {
            this.CoveringSprites.SetActive(false);
            this.ExitPoint.SetActive(true);
        }
        else
        {
            this.CoveringSprites.SetActive(true);
            this.ExitPoint.SetActive(false);
        }
    }
}
