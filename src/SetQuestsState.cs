/*
 * Sets the named quest to Success, the state QuestsDisabler checks.
 */
using PixelCrushers.DialogueSystem;

using UnityEngine;

public class SetQuestsState : MonoBehaviour
{

    public string questName;

    public void SetQuestSuccess()
    {
        QuestLog.SetQuestState(questName, QuestState.Success);
    }



}
