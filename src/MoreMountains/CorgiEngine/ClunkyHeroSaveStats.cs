/*
 * Collects a snapshot of play time, Dialogue System save data, quality level, resolution,
 * fullscreen, vsync and three mixer volumes, and writes it to disk through MMSaveLoadManager.
 * Saving runs when a LevelComplete, LevelEnd or GameOver CorgiEngineEvent arrives or when the
 * application quits, but not while the active scene is named MainMenu. The event listener is
 * registered on enable and removed on disable, so a disabled component does not save in response
 * to events.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Feedbacks;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using PixelCrushers.DialogueSystem;

namespace MoreMountains.CorgiEngine
{
    public class ClunkyHeroSaveStats : MMPersistentSingleton<ClunkyHeroSaveManager>, MMEventListener<CorgiEngineEvent>
    {
        public string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        protected const string _saveFolderStats = "ClunkyHeroStats";
        protected const string _saveFileNameStats = "ClunkyStats.data";

        /// <summary>
        /// Empty override: the base Awake is not called, so whatever it does is skipped for this
        /// component.
        /// </summary>
        protected override void Awake()
        {
        }

        public virtual void SaveStats()
        {
            // Each of these lookups needs a ClunkyOptions component in the loaded scenes; without
            // one, these lines throw before anything is saved.
            Toggle fullscreenToggle = FindObjectOfType<ClunkyOptions>().fullscreenToggle;
            Toggle vSyncToggle = FindObjectOfType<ClunkyOptions>().vSyncToggle;
            Dropdown resolutionDropdown = FindObjectOfType<ClunkyOptions>().resolutionDropdown;
            AudioMixer audioMixer = FindObjectOfType<ClunkyOptions>().audioMixer;

            ClunkyStats stats = new ClunkyStats();
            stats.tS = ClunkyTimePlayed.GetTimePlayed();
            stats.DialogueSystemData = PersistentDataManager.GetSaveData();
            stats._qualityIndex = QualitySettings.GetQualityLevel();
            stats._resolutionIndex = resolutionDropdown.value;
            stats._fullScreen = fullscreenToggle.isOn;
            stats._vSync = vSyncToggle.isOn;
            // GetFloat returns false when the mixer has no exposed parameter with that name, and
            // the stored value then falls back to 0; the SFX and dialogue volumes below follow the
            // same rule.
            if (audioMixer.GetFloat("volumeMusic", out float volumeMusic))
            {
                stats._musicVolume = volumeMusic;
            }
            else
            {
                stats._musicVolume = 0;
            }
            if (audioMixer.GetFloat("volumeSFX", out float volumeSFX))
            {
                stats._sfxVolume = volumeSFX;
            }
            else
            {
                stats._sfxVolume = 0;
            }
            if (audioMixer.GetFloat("volumeDialogue", out float volumeDialogue))
            {
                stats._dialogueVolume = volumeDialogue;
            }
            else
            {
                stats._dialogueVolume = 0;
            }


            // Writes the snapshot to the ClunkyStats.data file inside the ClunkyHeroStats save
            // folder.
            MMSaveLoadManager.Save(stats, _saveFileNameStats, _saveFolderStats);
        }
        
        public virtual void OnMMEvent(CorgiEngineEvent gameEvent)
        {
            // No stats are saved from the main menu, so these events leave any stored file
            // untouched there.
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                return;
            }
            switch (gameEvent.EventType)
            {
                case CorgiEngineEventTypes.LevelComplete:
                case CorgiEngineEventTypes.LevelEnd:
                case CorgiEngineEventTypes.GameOver:
                    {
                        SaveStats();
                        break;
                    }
            }
        }
        private void OnApplicationQuit()
        {
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                return;
            }
            SaveStats();
        }

        protected virtual void OnEnable()
        {
            this.MMEventStartListening<CorgiEngineEvent>();
        }

        protected virtual void OnDisable()
        {
            this.MMEventStopListening<CorgiEngineEvent>();
        }
    }
}
