/*
 * Each public method sets one fixed-name Dialogue System Lua boolean to true, marking a quest as
 * halfway; nothing here clears them.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class ClunkyHeroQuestsState : MonoBehaviour
{


    public void SetDonpieroQuestHalfWay()
    {


        DialogueLua.SetVariable("QuestDonpieroHalfway", true);

    }

    public void SetDhabbieQuestHalfWay()
    {


        DialogueLua.SetVariable("QuestDhabbieHalfway", true);

    }


    public void SetLonybotQuestHalfway()
    {
        DialogueLua.SetVariable("QuestLonybotHalfway", true);


    }







}
