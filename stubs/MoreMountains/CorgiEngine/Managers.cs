// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using System.Collections;
using System.Collections.Generic;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{
    public enum PauseMethods { PauseMenu, NoPauseMenu }

    [System.Serializable]
    public class PointsOfEntryStorage
    {
        public string LevelName;
        public int PointOfEntryIndex;
        public Character.FacingDirections FacingDirection;
    }

    // Lives, pause, and the entry points chosen for the next levels; kept across scenes.
    public class GameManager : MMPersistentSingleton<GameManager>, MMEventListener<MMGameEvent>, MMEventListener<CorgiEngineEvent>
    {
        public int MaximumLives = 0;
        public int CurrentLives = 0;
        public bool Paused { get; set; }
        public List<PointsOfEntryStorage> PointsOfEntry = new List<PointsOfEntryStorage>();

        protected bool _inventoryOpen;
        protected bool _pauseMenuOpen;

        protected virtual void Start()
        {
            if (CurrentLives <= 0) CurrentLives = MaximumLives;
        }

        public virtual void LoseLife() { CurrentLives--; }

        // Pausing and resuming are GameManagerClunky's (the base does nothing).
        public virtual void Pause(PauseMethods pauseMethod = PauseMethods.PauseMenu) { }

        public virtual void UnPause(PauseMethods pauseMethod = PauseMethods.PauseMenu) { }

        protected virtual void SetActiveInventoryInputManager(bool status)
        {
            foreach (InventoryInputManager manager in FindObjectsOfType<InventoryInputManager>()) manager.enabled = status;
        }

        // Remembers where (which entry point, facing which way) the player arrives in levelName.
        public virtual void StorePointsOfEntry(string levelName, int entryIndex, Character.FacingDirections facingDirection)
        {
            PointsOfEntry.RemoveAll(p => p.LevelName == levelName);
            PointsOfEntry.Add(new PointsOfEntryStorage { LevelName = levelName, PointOfEntryIndex = entryIndex, FacingDirection = facingDirection });
        }

        public virtual PointsOfEntryStorage GetPointsOfEntry(string levelName)
        {
            return PointsOfEntry.Find(p => p.LevelName == levelName);
        }

        public virtual void OnMMEvent(MMGameEvent gameEvent) { }

        public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
        {
            switch (engineEvent.EventType)
            {
                case CorgiEngineEventTypes.TogglePause:
                    CorgiEngineEvent.Trigger(Paused ? CorgiEngineEventTypes.UnPause : CorgiEngineEventTypes.Pause);
                    break;
                case CorgiEngineEventTypes.PauseMenu:
                    if (!Paused) CorgiEngineEvent.Trigger(CorgiEngineEventTypes.Pause);
                    break;
                case CorgiEngineEventTypes.Pause:
                    if (!Paused) Pause();
                    break;
                case CorgiEngineEventTypes.UnPause:
                    if (Paused) UnPause();
                    break;
            }
        }

        protected virtual void OnEnable()
        {
            this.MMEventStartListening<MMGameEvent>();
            this.MMEventStartListening<CorgiEngineEvent>();
        }

        protected virtual void OnDisable()
        {
            this.MMEventStopListening<MMGameEvent>();
            this.MMEventStopListening<CorgiEngineEvent>();
        }
    }

    // The level's players (SceneCharacters, else the objects tagged "Player"), their entry point, and their death
    // (what follows it is ClunkyHeroLevelManager's).
    public class LevelManager : MMSingleton<LevelManager>
    {
        public Character[] PlayerPrefabs = new Character[0];
        public List<Character> SceneCharacters = new List<Character>();
        public Transform[] PointsOfEntry = new Transform[0];
        public float OutroFadeDuration = 1f;
        public int FaderID = 0;
        public MMTweenType FadeTween = new MMTweenType(new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));

        protected readonly List<Character> _players = new List<Character>();

        public List<Character> Players
        {
            get
            {
                _players.RemoveAll(p => p == null);
                if (_players.Count == 0) CollectSceneCharacters();
                return _players;
            }
        }

        protected virtual void CollectSceneCharacters()
        {
            SceneCharacters.RemoveAll(c => c == null);
            if (SceneCharacters.Count == 0)
            {
                foreach (GameObject tagged in GameObject.FindGameObjectsWithTag("Player"))
                {
                    Character character = tagged.GetComponent<Character>();
                    if (character != null && character.CharacterType == Character.CharacterTypes.Player) SceneCharacters.Add(character);
                }
            }
            _players.AddRange(SceneCharacters);
        }

        // Puts the first player at the entry point stored for this scene (if any).
        protected virtual void Start()
        {
            if (Players.Count == 0) return;
            Character player = Players[0];
            GameManager gameManager = FindObjectOfType<GameManager>();
            PointsOfEntryStorage entry = gameManager != null ? gameManager.GetPointsOfEntry(SceneManager.GetActiveScene().name) : null;
            if (entry != null && entry.PointOfEntryIndex >= 0 && entry.PointOfEntryIndex < PointsOfEntry.Length && PointsOfEntry[entry.PointOfEntryIndex] != null)
            {
                player.transform.position = PointsOfEntry[entry.PointOfEntryIndex].position;
                player.Face(entry.FacingDirection);
            }
        }

        // Nothing reads it: the exits load their LevelName themselves.
        public virtual void SetNextLevel(string levelName) { }

        public virtual void PlayerDead(Character player)
        {
            if (Players.Count < 2) StartCoroutine(SoloModeRestart());
        }

        // Lives and game over are ClunkyHeroLevelManager's (the base does nothing).
        protected virtual IEnumerator SoloModeRestart()
        {
            yield break;
        }

        // Brings the players in line with the GameManager: paused while it is paused (abilities off), else
        // back to their condition from before the pause. Calling it twice changes nothing more.
        public virtual void ToggleCharacterPause()
        {
            GameManager gameManager = FindObjectOfType<GameManager>();
            bool paused = gameManager != null && gameManager.Paused;
            foreach (Character player in Players)
            {
                bool isPaused = player.ConditionState.CurrentState == CharacterStates.CharacterConditions.Paused;
                if (paused && !isPaused) player.ConditionState.ChangeState(CharacterStates.CharacterConditions.Paused);
                else if (!paused && isPaused) player.ConditionState.RestorePreviousState();
            }
        }
    }

    // The HUD: per-player health and mana bars (index 0 for "Player1"...), the pause screen.
    public class GUIManager : MMSingleton<GUIManager>
    {
        public GameObject HUD;
        public GameObject PauseScreen;
        public Image[] HealthBars = new Image[0];
        // the project's own mana bars, beside the health bars
        public Image[] ManaBars = new Image[0];

        protected virtual void Start()
        {
            if (PauseScreen != null) PauseScreen.SetActive(false);
        }

        // Showing the pause screen and the HUD is GUIManagerClunkyHero's (the base does nothing).
        public virtual void SetPause(bool state) { }

        public virtual void SetHUDActive(bool state) { }

        public virtual void UpdateHealthBar(float currentHealth, float minHealth, float maxHealth, string playerID)
        {
            UpdateBar(HealthBars, currentHealth, minHealth, maxHealth, playerID);
        }

        // the project's own: fills the mana bar of that player like its health bar
        public virtual void UpdateManaBar(float currentMana, float minMana, float maxMana, string playerID)
        {
            UpdateBar(ManaBars, currentMana, minMana, maxMana, playerID);
        }

        protected virtual void UpdateBar(Image[] bars, float current, float min, float max, string playerID)
        {
            int index = PlayerIndex(playerID);
            if (bars == null || index >= bars.Length || bars[index] == null) return;
            bars[index].fillAmount = Mathf.InverseLerp(min, max, current);
        }

        // "Player1" is 0, "Player2" is 1...; an ID without a number is 0.
        protected static int PlayerIndex(string playerID)
        {
            int end = playerID == null ? 0 : playerID.Length, start = end;
            while (start > 0 && char.IsDigit(playerID[start - 1])) start--;
            return start < end && int.TryParse(playerID.Substring(start, end - start), out int n) && n > 0 ? n - 1 : 0;
        }
    }
}
