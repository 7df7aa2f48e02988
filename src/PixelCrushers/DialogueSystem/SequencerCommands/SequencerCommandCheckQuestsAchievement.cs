/*
 * Sequencer command that unlocks a GOG Galaxy achievement when the Lua variable
 * achievement.sidequests equals 14, then ends at once.
 */
using System;
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandCheckQuestsAchievement : SequencerCommand
    {
        public void Start()
        {
            if (DialogueLua.GetVariable("achievement.sidequests").asInt == 14)
            {
                SetAchievement();
            }
            // Stop runs in either case, so the sequence does not wait on this command.
            Stop();
        }

        void SetAchievement()
        {
            string achievementId = "Achievement46";
            if (achievementId != string.Empty)
            {
                // Failures are logged as warnings, not rethrown, so Start still reaches Stop.
                try
                {
                    GogGalaxyManager.Instance.StatsAndAchievements.SetAchievement(achievementId);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Achievement " + achievementId + " could not be unlocked for reason: " + e);
                }
            }
        }
    }
}
