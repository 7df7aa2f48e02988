using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine;

/// <summary>
/// Refreshes the quest list when a conversation ends, so quest changes made in dialogue show at
/// once.
/// </summary>
public class ClunkyHeroQuestsRefresher : MonoBehaviour
{
    /// <summary>
    /// Called by name as a Dialogue System message on this object, so the name must stay as
    /// written.
    /// </summary>
    private void OnConversationEnd(Transform actor)
    {
        // A hidden journal is not found; it refreshes itself when shown.
        ClunkyHeroQuestManager questManager = FindObjectOfType<ClunkyHeroQuestManager>();
        if (questManager != null) questManager.RefreshQuestsUI();

    }
}
