// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using System.Collections;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Health : MonoBehaviour
    {
        public float CurrentHealth;
        public int InitialHealth = 10;
        public int MaximumHealth = 10;
        public bool Invulnerable;
        // set for a while after each hit (the invincibility duration of that hit)
        public bool TemporaryInvulnerable;
        public bool ImmuneToKnockback;
        public bool FlickerSpriteOnHit = true;
        public Color FlickerColor = new Color(1f, 20f / 255f, 20f / 255f, 1f);
        // the project's own: every damage taken is multiplied by it (0.8 takes a fifth less)
        public float damageMultiplier = 1f;
        public bool DestroyOnDeath = true;

        public delegate void OnDeathDelegate();
        public OnDeathDelegate OnDeath;

        protected Character _character;
        protected CorgiController _controller;
        protected Animator _animator;
        protected Coroutine _invincibility, _flicker;

        protected virtual void Start()
        {
            Initialization();
        }

        protected virtual void Initialization()
        {
            _character = GetComponent<Character>();
            _controller = GetComponent<CorgiController>();
            _animator = _character != null && _character.CharacterAnimator != null ? _character.CharacterAnimator : GetComponentInChildren<Animator>();
            CurrentHealth = InitialHealth;
            UpdateHealthBar(false);
        }

        // Takes damage × damageMultiplier unless invulnerable or already dead; the character then
        // can't be hurt again for invincibilityDuration seconds, and dies at 0.
        public virtual void Damage(float damage, GameObject instigator, float flickerDuration, float invincibilityDuration)
        {
            if (!enabled || Invulnerable || TemporaryInvulnerable || CurrentHealth <= 0f) return;
            damage *= damageMultiplier;
            CurrentHealth = Mathf.Max(CurrentHealth - damage, 0f);
            if (_animator != null) _animator.SetTrigger("Damage");
            if (invincibilityDuration > 0f && isActiveAndEnabled)
            {
                DamageDisabled();
                if (_invincibility != null) StopCoroutine(_invincibility);
                _invincibility = StartCoroutine(DamageEnabled(invincibilityDuration));
            }
            if (FlickerSpriteOnHit && flickerDuration > 0f && isActiveAndEnabled)
            {
                if (_flicker != null) StopCoroutine(_flicker);
                _flicker = StartCoroutine(Flicker(flickerDuration));
            }
            // No damage feedbacks play and no damage event is sent in this stub; the Corgi
            // Engine's Health plays its damage feedbacks and triggers an MMDamageTakenEvent on
            // each hit.
            UpdateHealthBar(true);
            if (CurrentHealth <= 0f) Kill();
        }

        public virtual void GetHealth(int health, GameObject instigator)
        {
            CurrentHealth = Mathf.Min(CurrentHealth + health, MaximumHealth);
            UpdateHealthBar(true);
        }

        // A dead player is handed to the LevelManager (lives, game over); anything else is removed.
        public virtual void Kill()
        {
            CurrentHealth = 0f;
            DamageDisabled();
            OnDeath?.Invoke();
            if (_animator != null)
            {
                _animator.SetTrigger("Death");
                _animator.SetBool("Alive", false);
            }
            UpdateHealthBar(false);
            AIBrain brain = GetComponent<AIBrain>();
            if (brain != null) brain.BrainActive = false;
            if (_controller != null) _controller.SetForce(Vector2.zero);
            if (_character != null)
            {
                _character.ConditionState.ChangeState(CharacterStates.CharacterConditions.Dead);
                if (_character.CharacterType == Character.CharacterTypes.Player)
                {
                    CorgiEngineEvent.Trigger(CorgiEngineEventTypes.PlayerDeath);
                    LevelManager levelManager = FindObjectOfType<LevelManager>();
                    if (levelManager != null) levelManager.PlayerDead(_character);
                    return;
                }
            }
            if (DestroyOnDeath) gameObject.SetActive(false);
        }

        public virtual void DamageDisabled() { TemporaryInvulnerable = true; }

        public virtual IEnumerator DamageEnabled(float delay)
        {
            yield return new WaitForSeconds(delay);
            TemporaryInvulnerable = false;
            _invincibility = null;
        }

        protected virtual IEnumerator Flicker(float duration)
        {
            SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
            Color[] colors = new Color[renderers.Length];
            for (int i = 0; i < renderers.Length; i++) colors[i] = renderers[i].color;
            float end = Time.time + duration;
            bool tinted = false;
            while (Time.time < end)
            {
                tinted = !tinted;
                for (int i = 0; i < renderers.Length; i++) if (renderers[i] != null) renderers[i].color = tinted ? FlickerColor : colors[i];
                yield return new WaitForSeconds(0.05f);
            }
            for (int i = 0; i < renderers.Length; i++) if (renderers[i] != null) renderers[i].color = colors[i];
            _flicker = null;
        }

        // Only a player's health drives the HUD, the bar of its PlayerID.
        public virtual void UpdateHealthBar(bool show)
        {
            if (_character == null || _character.CharacterType != Character.CharacterTypes.Player) return;
            GUIManager gui = FindObjectOfType<GUIManager>();
            if (gui != null) gui.UpdateHealthBar(CurrentHealth, 0f, MaximumHealth, _character.PlayerID);
        }
    }
}
