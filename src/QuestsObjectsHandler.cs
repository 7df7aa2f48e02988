/*
 * At start, hides ObjectToDisable if the Lua variable is true or the quest state's text is
 * "success" or "done".
 */
using UnityEngine;

using PixelCrushers.DialogueSystem;

public class QuestsObjectsHandler : MonoBehaviour
{
    public string QuestVariableToCheck;
    public string QuestToCheck;
    public GameObject ObjectToDisable;


    void Start()
    {
        if (DialogueLua.GetVariable(QuestVariableToCheck).asBool 
            || QuestLog.CurrentQuestState(QuestToCheck).ToString() == "success"
            || QuestLog.CurrentQuestState(QuestToCheck).ToString() == "done")
        {
            ObjectToDisable.SetActive(false);
        }
    }
}
