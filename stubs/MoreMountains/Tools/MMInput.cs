// Stand-in for MoreMountains.Tools (MMInput, MMStateMachine), not that library.
using System;
using UnityEngine;

namespace MoreMountains.Tools
{
    public static class MMInput
    {
        public enum ButtonStates { Off, ButtonDown, ButtonPressed, ButtonUp }

        // Reads an axis as a button: crossing the threshold gives ButtonDown, then ButtonPressed while held, ButtonUp on release, then Off.
        public static ButtonStates ProcessAxisAsButton(string axisName, float threshold, ButtonStates currentState)
        {
            if (Input.GetAxis(axisName) > threshold)
            {
                return (currentState == ButtonStates.Off || currentState == ButtonStates.ButtonUp) ? ButtonStates.ButtonDown : ButtonStates.ButtonPressed;
            }
            return (currentState == ButtonStates.ButtonPressed || currentState == ButtonStates.ButtonDown) ? ButtonStates.ButtonUp : ButtonStates.Off;
        }

        public class IMButton
        {
            public MMStateMachine<ButtonStates> State { get; protected set; }
            public string ButtonID;

            public IMButton(string playerID, string buttonID)
            {
                ButtonID = playerID + "_" + buttonID;
                State = new MMStateMachine<ButtonStates>(null, false);
            }

            public virtual void TriggerButtonDown()
            {
                State.ChangeState(ButtonStates.ButtonDown);
            }

            public virtual void TriggerButtonUp()
            {
                State.ChangeState(ButtonStates.ButtonUp);
            }
        }
    }

    public class MMStateMachine<T> where T : struct, IComparable, IConvertible, IFormattable
    {
        public T CurrentState { get; protected set; }
        public T PreviousState { get; protected set; }

        // target and triggerEvents are taken as the library's constructor takes them; nothing here uses them.
        public MMStateMachine(GameObject target, bool triggerEvents)
        {
        }

        // Changing to the state already current does nothing.
        public virtual void ChangeState(T newState)
        {
            if (newState.Equals(CurrentState)) return;
            PreviousState = CurrentState;
            CurrentState = newState;
        }

        public virtual void RestorePreviousState()
        {
            CurrentState = PreviousState;
        }
    }
}
