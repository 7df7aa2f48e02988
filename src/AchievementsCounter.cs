/*
 * When the player enters this object's 2D trigger while IsColliding is set, a Dialogue System Lua
 * flag makes sure it is counted only once. That first entry adds AmountToAdd to a counter held in
 * a Lua variable. Reaching a threshold unlocks the half or full achievement through the GOG Galaxy
 * manager. SetCounter is public, so calling it directly skips the flag check.
 */
using UnityEngine;
using GalaxyCSharp;
using UnityEngine.SceneManagement;
using PixelCrushers.DialogueSystem;

public class AchievementsCounter : MonoBehaviour
{
    public bool HasHalfWayAchievement = false;
    public bool IsColliding = false;
    public int AmountToFullAchievement;
    public int AmountToHalfAchievement;
    public int AmountToAdd;

    public string AchievementVar;
    public string OptionalAchievementBool;

    public string AchievementFullID;
    public string AchievementHalfID;
   

	private void OnTriggerEnter2D(Collider2D other)
	{
        if (IsColliding)
		{
            if (other.tag == "Player")
            {
                // The flag is set before counting, so any later entry into a trigger that uses the
                // same flag name does not add again.
                if (!DialogueLua.GetVariable(OptionalAchievementBool).asBool)
                {
                    DialogueLua.SetVariable(OptionalAchievementBool, true);
                    SetCounter();
                }
               
            }
        }
    }

    public void SetCounter()
	{
        // Counters sharing one AchievementVar add to a single total; e.g. three pickups each
        // adding 1, with the full achievement at 3.
        int CountNow = DialogueLua.GetVariable(AchievementVar).asInt;

        CountNow = CountNow + AmountToAdd;
        DialogueLua.SetVariable(AchievementVar,CountNow);

        if (HasHalfWayAchievement)
		{
            // At-least, so an AmountToAdd that skips past the threshold still unlocks it; e.g.
            // count 4, add 2, half at 5.
            if (CountNow >= AmountToHalfAchievement)
            {
                SetAchievement(AchievementHalfID);
            }
        }

        // This check runs on every call, so the unlock is requested again each time while the
        // count stays at or above the threshold.
        if (CountNow >= AmountToFullAchievement)
        {
            SetAchievement(AchievementFullID);
        }

    }

    void SetAchievement(string AchievementID)
	{
        // A failed unlock only logs a warning; the Lua count is already stored.
        try
        {
            if (AchievementID != string.Empty)
            {
                GogGalaxyManager.Instance.StatsAndAchievements.SetAchievement(AchievementID);
            }      
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Achievement " + AchievementID + " could not be unlocked for reason: " + e);
        }
    }

}
