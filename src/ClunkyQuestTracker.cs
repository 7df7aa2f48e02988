/*
 * A behaviour whose Start and Update both do nothing.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using PixelCrushers;
using MoreMountains.Tools;

public class ClunkyQuestTracker : MonoBehaviour
{
	void Start()
    {
    }

    void Update()
    {
    }
}
