using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// The hero's mana pool, kept beside Health: skills and items spend and refill it, and the HUD mana bar
    /// follows it through GUIManager.UpdateManaBar.
    /// </summary>
    [AddComponentMenu("Corgi Engine/Character/Core/Mana")]
    public class Mana : MonoBehaviour
    {
        /// the current mana of the character
        public float CurrentMana;
        /// the mana the character starts with
        public int InitialMana = 100;
        /// the most mana the character can hold
        public int MaximumMana = 100;

        protected Character _character;

        protected virtual void Awake()
        {
            _character = GetComponent<Character>();
            CurrentMana = InitialMana;
        }

        protected virtual void Start()
        {
            UpdateManaBar();
        }

        /// <summary>
        /// Adds mana, never above MaximumMana.
        /// </summary>
        public virtual void GetMana(int mana, GameObject instigator)
        {
            CurrentMana = Mathf.Min(CurrentMana + mana, MaximumMana);
            UpdateManaBar();
        }

        /// <summary>
        /// Spends mana, never below zero.
        /// </summary>
        public virtual void ManaConsumed(float mana)
        {
            CurrentMana = Mathf.Max(CurrentMana - mana, 0f);
            UpdateManaBar();
        }

        /// <summary>
        /// Only a player character drives the HUD bar, the one of its PlayerID.
        /// </summary>
        public virtual void UpdateManaBar()
        {
            if (_character == null || _character.CharacterType != Character.CharacterTypes.Player) return;
            GUIManager gui = FindObjectOfType<GUIManager>();
            if (gui != null)
            {
                gui.UpdateManaBar(CurrentMana, 0f, MaximumMana, _character.PlayerID);
            }
        }
    }
}
