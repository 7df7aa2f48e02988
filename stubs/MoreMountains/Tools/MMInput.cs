// Stand-in for MoreMountains.Tools (MMInput, MMStateMachine), not that library.
using System;
using UnityEngine;

namespace MoreMountains.Tools
{
    public static class MMInput
    {
        public enum ButtonStates { Off, ButtonDown, ButtonPressed, ButtonUp }
        public enum AxisTypes { Positive }

        // Reads an axis as a button: crossing the threshold gives ButtonDown, then ButtonPressed while held, ButtonUp on release, then Off.
        public static ButtonStates ProcessAxisAsButton(string axisName, float threshold, ButtonStates currentState, AxisTypes AxisType = AxisTypes.Positive)
        {
            float axisValue = Input.GetAxis(axisName);
            bool pressed = AxisType == AxisTypes.Positive ? axisValue > threshold : axisValue < -threshold;
            if (pressed)
            {
                return (currentState == ButtonStates.Off || currentState == ButtonStates.ButtonUp) ? ButtonStates.ButtonDown : ButtonStates.ButtonPressed;
            }
            return (currentState == ButtonStates.ButtonPressed || currentState == ButtonStates.ButtonDown) ? ButtonStates.ButtonUp : ButtonStates.Off;
        }

        public class IMButton
        {
            public MMStateMachine<ButtonStates> State { get; protected set; }
            public string ButtonID;

            public delegate void ButtonDownMethodDelegate();
            public delegate void ButtonPressedMethodDelegate();
            public delegate void ButtonUpMethodDelegate();

            public ButtonDownMethodDelegate ButtonDownMethod;
            public ButtonPressedMethodDelegate ButtonPressedMethod;
            public ButtonUpMethodDelegate ButtonUpMethod;

            public IMButton(string playerID, string buttonID, ButtonDownMethodDelegate btnDown = null, ButtonPressedMethodDelegate btnPressed = null, ButtonUpMethodDelegate btnUp = null)
            {
                ButtonID = playerID + "_" + buttonID;
                ButtonDownMethod = btnDown;
                ButtonPressedMethod = btnPressed;
                ButtonUpMethod = btnUp;
                State = new MMStateMachine<ButtonStates>(null, false);
                State.ChangeState(ButtonStates.Off);
            }

            public virtual void TriggerButtonDown()
            {
                if (ButtonDownMethod == null) State.ChangeState(ButtonStates.ButtonDown);
                else ButtonDownMethod();
            }

            public virtual void TriggerButtonUp()
            {
                if (ButtonUpMethod == null) State.ChangeState(ButtonStates.ButtonUp);
                else ButtonUpMethod();
            }
        }
    }

    public struct MMStateChangeEvent<T> where T : struct, IComparable, IConvertible, IFormattable
    {
        public GameObject Target;
        public MMStateMachine<T> TargetStateMachine;
        public T NewState;
        public T PreviousState;

        public MMStateChangeEvent(MMStateMachine<T> stateMachine)
        {
            Target = stateMachine.Target;
            TargetStateMachine = stateMachine;
            NewState = stateMachine.CurrentState;
            PreviousState = stateMachine.PreviousState;
        }
    }

    public class MMStateMachine<T> where T : struct, IComparable, IConvertible, IFormattable
    {
        public bool TriggerEvents { get; set; }
        public GameObject Target;
        public T CurrentState { get; protected set; }
        public T PreviousState { get; protected set; }

        public delegate void OnStateChangeDelegate();
        public OnStateChangeDelegate OnStateChange;

        public MMStateMachine(GameObject target, bool triggerEvents)
        {
            Target = target;
            TriggerEvents = triggerEvents;
        }

        // Changing to the state already current does nothing.
        public virtual void ChangeState(T newState)
        {
            if (newState.Equals(CurrentState)) return;
            PreviousState = CurrentState;
            CurrentState = newState;
            OnStateChange?.Invoke();
            if (TriggerEvents) MMEventManager.TriggerEvent(new MMStateChangeEvent<T>(this));
        }

        public virtual void RestorePreviousState()
        {
            CurrentState = PreviousState;
            OnStateChange?.Invoke();
            if (TriggerEvents) MMEventManager.TriggerEvent(new MMStateChangeEvent<T>(this));
        }
    }
}
