// Stand-in for MoreMountains.Tools (MMTouchButton), not that library.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace MoreMountains.Tools
{
    // Off -> ButtonDown (ButtonPressedFirstTime) -> ButtonPressed -> ButtonUp -> Off.
    public class MMTouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum ButtonStates { Off, ButtonDown, ButtonPressed, ButtonUp }

        public UnityEvent ButtonPressedFirstTime = new UnityEvent();

        public ButtonStates CurrentState { get; protected set; }

        /// <summary>
        /// Empty in this stub. The library's Update raises its held-button event each frame, and
        /// the library's button also has release events and an Interactable switch, which this stub
        /// lacks.
        /// </summary>
        protected virtual void Update() { }

        protected virtual void LateUpdate()
        {
            if (CurrentState == ButtonStates.ButtonDown) CurrentState = ButtonStates.ButtonPressed;
            else if (CurrentState == ButtonStates.ButtonUp) CurrentState = ButtonStates.Off;
        }

        public virtual void OnPointerDown(PointerEventData data)
        {
            if (CurrentState != ButtonStates.Off) return;
            CurrentState = ButtonStates.ButtonDown;
            ButtonPressedFirstTime.Invoke();
        }

        public virtual void OnPointerUp(PointerEventData data)
        {
            if (CurrentState != ButtonStates.ButtonDown && CurrentState != ButtonStates.ButtonPressed) return;
            CurrentState = ButtonStates.ButtonUp;
        }

        // A disabled button drops any press in progress.
        protected virtual void OnDisable()
        {
            CurrentState = ButtonStates.Off;
        }
    }
}
