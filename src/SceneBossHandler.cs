/*
 * Sets up a boss encounter's scene state from a Lua variable. When the variable is true, SetBoss
 * hides the objects meant for a living boss. It disables the boss's controller, AI brain and box
 * collider, sets its death animation and shows the objects meant for a defeated boss. When it is
 * false, SetBoss sets both object groups the other way round. SetLuaVariableOnDefeating writes
 * true to the variable, so the next SetBoss call takes the defeated branch.
 */
using UnityEngine;

using PixelCrushers.DialogueSystem;

using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class SceneBossHandler : MonoBehaviour
{
    public string LuaVariableToCheck;
    public GameObject BossGameObject;
    public GameObject[] GameObjectsActiveIfBossAlive;
    public GameObject[] GameObjectsInactiveIfBossAlive;

    public void SetBoss()
    {
        Lua.Result defeatedVariable = DialogueLua.GetVariable(LuaVariableToCheck);
        if (defeatedVariable.AsBool)
        {
            foreach (GameObject shownWhileAlive in GameObjectsActiveIfBossAlive)
            {
                shownWhileAlive.SetActive(false);
            }
            BossGameObject.GetComponent<CorgiController>().enabled = false;
            BossGameObject.GetComponent<AIBrain>().BrainActive = false;
            BossGameObject.GetComponent<BoxCollider2D>().enabled = false;
            // Both animator calls use the first Animator found on the boss or its children.
            BossGameObject.GetComponentInChildren<Animator>().SetTrigger("Death");
            BossGameObject.GetComponentInChildren<Animator>().SetBool("Alive", false);
            foreach (GameObject shownWhenDefeated in GameObjectsInactiveIfBossAlive)
            {
                shownWhenDefeated.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject shownWhileAlive in GameObjectsActiveIfBossAlive)
            {
                shownWhileAlive.SetActive(true);
            }
            foreach (GameObject shownWhenDefeated in GameObjectsInactiveIfBossAlive)
            {
                shownWhenDefeated.SetActive(false);
            }
        }
    }

    public void SetLuaVariableOnDefeating()
    {
        DialogueLua.SetVariable(LuaVariableToCheck, true);
    }

}
