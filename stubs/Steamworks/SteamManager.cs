// Stand-in for Steamworks.NET's SteamManager, not that library. Steam is never running here:
// Initialized is false unless a test sets it.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get; set; }
}
