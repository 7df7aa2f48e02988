// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using System.Collections.Generic;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.Events;

namespace MoreMountains.CorgiEngine
{
    // A trigger zone a player activates by pressing Interact inside it (CharacterButtonActivation),
    // or just by entering it with AutoActivation. Activating invokes OnActivation.
    public class ButtonActivated : MonoBehaviour
    {
        public bool Activable = true;
        public bool AutoActivation = false;
        public bool RequiresPlayerType = true;
        public bool UnlimitedActivations = true;
        public int MaxNumberOfActivations = 0;
        public UnityEvent OnActivation;
        public UnityEvent OnExit;

        protected bool _staying;
        protected int _numberOfActivationsLeft;

        protected virtual void OnEnable()
        {
            _numberOfActivationsLeft = MaxNumberOfActivations;
        }

        public virtual void TriggerButtonAction()
        {
            if (!CheckNumberOfUses())
            {
                PromptError();
                return;
            }
            _staying = true;
            ActivateZone();
        }

        protected virtual void ActivateZone()
        {
            if (OnActivation != null) OnActivation.Invoke();
            if (!UnlimitedActivations) _numberOfActivationsLeft--;
        }

        public virtual bool CheckNumberOfUses()
        {
            return Activable && (UnlimitedActivations || _numberOfActivationsLeft > 0);
        }

        // The zone refused to activate; there is no button prompt here to show it on.
        public virtual void PromptError() { }

        protected virtual bool CheckConditions(Collider2D collider)
        {
            if (collider == null) return false;
            if (!RequiresPlayerType) return true;
            Character character = collider.GetComponent<Character>();
            return (character != null && character.CharacterType == Character.CharacterTypes.Player) || collider.CompareTag("Player");
        }

        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            if (!CheckConditions(collider)) return;
            CharacterButtonActivation activation = collider.GetComponent<CharacterButtonActivation>();
            if (activation != null)
            {
                activation.InButtonActivatedZone = true;
                activation.ButtonActivatedZone = this;
            }
            if (AutoActivation) TriggerButtonAction();
        }

        protected virtual void OnTriggerExit2D(Collider2D collider)
        {
            if (!CheckConditions(collider)) return;
            _staying = false;
            CharacterButtonActivation activation = collider.GetComponent<CharacterButtonActivation>();
            if (activation != null && activation.ButtonActivatedZone == this)
            {
                activation.InButtonActivatedZone = false;
                activation.ButtonActivatedZone = null;
            }
            if (OnExit != null) OnExit.Invoke();
        }
    }

    // An exit to LevelName (arriving at PointOfEntryIndex): activating it calls GoToNextLevel, which the
    // project's subclasses (GoToLevelEntryPointWithDelay) implement; the base does nothing.
    public class GoToLevelEntryPoint : ButtonActivated
    {
        public string LevelName;
        public int PointOfEntryIndex;
        public Character.FacingDirections FacingDirection = Character.FacingDirections.Right;

        public override void TriggerButtonAction()
        {
            if (!CheckNumberOfUses())
            {
                PromptError();
                return;
            }
            _staying = true;
            GoToNextLevel();
        }

        public virtual void GoToNextLevel() { }
    }

    // A zone that needs the item KeyID from the "MainInventory" (one is used up); it then runs KeyAction.
    public class KeyOperatedZone : ButtonActivated
    {
        public bool RequiresKey = true;
        public string KeyID;
        public UnityEvent KeyAction;

        public override void TriggerButtonAction()
        {
            if (!CheckNumberOfUses())
            {
                PromptError();
                return;
            }
            if (RequiresKey)
            {
                Inventory inventory = Inventory.FindInventory("MainInventory");
                List<int> slots = inventory != null ? inventory.InventoryContains(KeyID) : null;
                if (slots == null || slots.Count == 0)
                {
                    PromptError();
                    return;
                }
                inventory.RemoveItem(slots[0], 1);
            }
            _staying = true;
            ActivateZone();
            if (KeyAction != null) KeyAction.Invoke();
        }
    }

    // A platform that moves once authorized; no scene holds one, so only the call DoorsOpener makes is here.
    public class MovingPlatform : MonoBehaviour
    {
        public virtual void AuthorizeMovement() { }
    }

    // On a virtual camera, sets that camera's Follow to the first player's camera target at Start while
    // FollowsPlayer (Cinemachine then does the following).
    public class CinemachineCameraController : MonoBehaviour
    {
        public bool FollowsPlayer = true;
        public Character TargetCharacter;

        protected virtual void Start()
        {
            var vcam = GetComponent<Cinemachine.CinemachineVirtualCamera>();
            if (vcam != null && FollowsPlayer && Target() != null) vcam.m_Follow = Target();
        }

        protected Transform Target()
        {
            if (TargetCharacter == null)
            {
                LevelManager levelManager = FindObjectOfType<LevelManager>();
                if (levelManager != null && levelManager.Players.Count > 0) TargetCharacter = levelManager.Players[0];
                if (TargetCharacter == null) return null;
            }
            return TargetCharacter.CameraTarget != null ? TargetCharacter.CameraTarget.transform : TargetCharacter.transform;
        }
    }

    // Put on the main camera: parallax elements move while MoveParallax is on.
    public class ParallaxCamera : MonoBehaviour
    {
        public bool MoveParallax = true;
    }
}
