/*
 * Shows or hides this object 0.2 seconds after Start, based on a Dialogue System Lua boolean.
 */
using System.Collections;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class ActivateObjectBasedOnLua : MonoBehaviour
{
    public string LuaVariableToCheck;
    public bool DisableIfFalse;


    public void Start()
    {
        StartCoroutine(LateStart());
    }

    IEnumerator LateStart()
    {
        yield return new WaitForSeconds(0.2f);
        if (DialogueLua.GetVariable(LuaVariableToCheck).asBool)
        {

            // With DisableIfFalse set, the object's active state follows the variable; without it
            // the state is inverted, so true hides the object and false shows it.
            if (DisableIfFalse)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);

            }


        }
        else
        {
            if(DisableIfFalse)
            gameObject.SetActive(false);
            else
            {
                gameObject.SetActive(true);
            }


        }



    }


}
