/*
 * Sequencer command that shows the quests reward canvas for a few seconds. It finds the canvas and
 * its feedback object by name in the scene, turns on the blur background, fades the menu in and
 * plays the feedbacks. It then activates the child whose name matches the first parameter. After a
 * three-second wait it fades the menu out and calls Stop, which lets the sequence continue.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System.Collections;
using MoreMountains.Feedbacks;


namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandShowRewardUI : SequencerCommand
    {
        public IEnumerator Start()
        {
            // Both lookups go by scene object name, so renaming QuestsRewardsCanvas or
            // QuestsCanvasFeedback in the scene breaks this command.
            MenuFade QuestsCanvas = GameObject.Find("QuestsRewardsCanvas").GetComponent<MenuFade>();
            MMFeedbacks QuestCanvasFeedback = GameObject.Find("QuestsCanvasFeedback").GetComponent<MMFeedbacks>();

            QuestsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
            QuestsCanvas.MenuOn();
            QuestCanvasFeedback.PlayFeedbacks();

            // Each check compares the first parameter, case-sensitively, with one child name; a
            // parameter matching none of them shows the canvas with no reward child turned on.
            if (GetParameter(0) == "RewardKmer")
            {
                QuestsCanvas.transform.Find("RewardKmer").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardPriscilla")
            {
                QuestsCanvas.transform.Find("RewardPriscilla").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardDonpiero1")
            {
                QuestsCanvas.transform.Find("RewardDonpiero1").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardDonpiero2")
            {
                QuestsCanvas.transform.Find("RewardDonpiero2").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardLuna")
            {
                QuestsCanvas.transform.Find("RewardLuna").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardMcBeahrd")
            {
                QuestsCanvas.transform.Find("RewardMcBeahrd").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardTruido")
            {
                QuestsCanvas.transform.Find("RewardTruido").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardDhabbie")
            {
                QuestsCanvas.transform.Find("RewardDhabbie").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardZurly")
            {
                QuestsCanvas.transform.Find("RewardZurly").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardSalem")
            {
                QuestsCanvas.transform.Find("RewardSalem").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardIssa")
            {
                QuestsCanvas.transform.Find("RewardIssa").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardTetsuya")
            {
                QuestsCanvas.transform.Find("RewardTetsuya").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardTomToad")
            {
                QuestsCanvas.transform.Find("RewardTomToad").gameObject.SetActive(true);
            }

            if (GetParameter(0) == "RewardLonyBot")
            {
                QuestsCanvas.transform.Find("RewardLonyBot").gameObject.SetActive(true);
            }

            // The reward child and blur background stay active after this; only the menu is faded
            // out.
            yield return new WaitForSeconds(3f);
            QuestsCanvas.MenuOff();

            // Stop comes after the wait, so the sequence is held for those three seconds.
            Stop();
        }
    }
}
