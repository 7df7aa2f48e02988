using System;
using UnityEngine;
using GalaxyCSharp;

/// <summary>
/// Keeps the GOG Galaxy session for the whole game: initialises Galaxy and signs the user in on
/// Awake, and gives the game its StatsAndAchievements. One instance survives scene loads; later
/// copies destroy themselves.
/// </summary>
public class GogGalaxyManager : MonoBehaviour
{
    public static GogGalaxyManager Instance { get; private set; }

    public string ClientID;
    public string ClientSecret;

    public StatsAndAchievements StatsAndAchievements { get; private set; }

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        try
        {
            GalaxyInstance.Init(new InitParams(ClientID, ClientSecret));
            GalaxyInstance.User().SignInGalaxy();
        }
        catch (Exception e)
        {
            Debug.LogWarning("Galaxy could not be initialised: " + e.Message);
        }

        StatsAndAchievements = GetComponent<StatsAndAchievements>();
        if (StatsAndAchievements == null)
            StatsAndAchievements = gameObject.AddComponent<StatsAndAchievements>();
    }

    void OnDestroy()
    {
        if (Instance != this)
            return;
        Instance = null;
        GalaxyInstance.Shutdown();
    }
}

/// <summary>
/// Unlocks achievements by their Galaxy API key and stores them at once. Errors from Galaxy are
/// thrown to the caller.
/// </summary>
public class StatsAndAchievements : MonoBehaviour
{
    public void SetAchievement(string apiKey)
    {
        GalaxyInstance.Stats().SetAchievement(apiKey);
        GalaxyInstance.Stats().StoreStatsAndAchievements();
    }
}
