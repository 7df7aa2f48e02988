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
        Lua.Result var_IsDefeated = DialogueLua.GetVariable(LuaVariableToCheck);
        if (var_IsDefeated.AsBool)
        {
            foreach (GameObject gameObject in GameObjectsActiveIfBossAlive)
            {
                gameObject.SetActive(false);
            }
            BossGameObject.GetComponent<CorgiController>().enabled = false;
            BossGameObject.GetComponent<AIBrain>().BrainActive = false;
            BossGameObject.GetComponent<BoxCollider2D>().enabled = false;
            BossGameObject.GetComponentInChildren<Animator>().SetTrigger("Death");
            BossGameObject.GetComponentInChildren<Animator>().SetBool("Alive", false);
            foreach (GameObject gameObject in GameObjectsInactiveIfBossAlive)
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject gameObject in GameObjectsActiveIfBossAlive)
            {
                gameObject.SetActive(true);
            }
            foreach (GameObject gameObject in GameObjectsInactiveIfBossAlive)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void SetLuaVariableOnDefeating()
    {
        DialogueLua.SetVariable(LuaVariableToCheck, true);
    }

}
