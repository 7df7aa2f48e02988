/*
 * Writes VariableState into the named Dialogue System Lua variable each time SetTheVariable is
 * called.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class SetLuaVariable : MonoBehaviour
{
    public string LuaVariableToSet;
    public bool VariableState;

    public void SetTheVariable()
    {
        DialogueLua.SetVariable(LuaVariableToSet, VariableState);
    }
}
