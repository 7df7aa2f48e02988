/*
 * Deactivates this object at Start when the named quest is already in the Success state.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class QuestsDisabler : MonoBehaviour
{

    public string questName;

    private void Start()
    {
        if (QuestLog.GetQuestState(questName) == QuestState.Success)
        {
            gameObject.SetActive(false);
        }
    }
}
