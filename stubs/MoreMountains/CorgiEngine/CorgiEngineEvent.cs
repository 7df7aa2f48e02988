// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    // Save is the project's own value (sent before a map travel saves the game).
    public enum CorgiEngineEventTypes { LevelStart, LevelComplete, LevelEnd, Pause, UnPause, TogglePause, PauseMenu, PlayerDeath, GameOver, Save }

    public struct CorgiEngineEvent
    {
        public CorgiEngineEventTypes EventType;

        static CorgiEngineEvent e;

        public static void Trigger(CorgiEngineEventTypes eventType)
        {
            e.EventType = eventType;
            MMEventManager.TriggerEvent(e);
        }
    }
}
