/*
 * Does nothing until SteamManager reports it is initialized, then advances nextActionTime by
 * period whenever Time.time passes it.
 */
using UnityEngine;
using UnityEngine.UI;

using MoreMountains.CorgiEngine;

public class PauseOnSteamOverlay : MonoBehaviour
{
    public float period = 1.5f;
    private float nextActionTime;

    void Update()
    {
        if (!SteamManager.Initialized) {
            return;
        }

        if (Time.time > nextActionTime)
        {
            nextActionTime += period;
        }
    }
}
