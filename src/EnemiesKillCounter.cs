/*
 * Increments a kill count kept in a Dialogue System Lua variable and, through GogGalaxyManager,
 * unlocks an achievement on the first kill for a boss or the tenth otherwise.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class EnemiesKillCounter : MonoBehaviour
{
    public bool BossEnemy;
    public string AchievementVar;
    public string AchievementID;


    public void KillCounter()
    {
        int AchievementProgress = DialogueLua.GetVariable(AchievementVar).asInt;
        DialogueLua.SetVariable(AchievementVar, ++AchievementProgress);

        if (BossEnemy)
        {
            if (AchievementProgress == 1)
            {
                SetAchievement();
            }
        }
        else
        {
            // Equality means the unlock fires only on the kill that makes the count exactly 10.
            if (AchievementProgress == 10)
                SetAchievement();
        }
    }

    private void SetAchievement()
    {
        if (AchievementID != string.Empty)
        {
            try
            {
                GogGalaxyManager.Instance.StatsAndAchievements.SetAchievement(AchievementID);
            }
            catch (System.Exception e)
            {
                Debug.LogWarning($"Achievement {AchievementID} could not be unlocked for reason: {e}");
            }
        }
    }

}
