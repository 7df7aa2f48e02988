// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    // Reads the Unity inputs named PlayerID + "_" + name (buttons "Player1_Jump", axes "Player1_Horizontal", "Player1_ShootAxis"...).
    // The state is refreshed once per frame, on first use, so every reader sees the same ButtonDown/ButtonUp that frame.
    public class InputManager : MMSingleton<InputManager>
    {
        public bool InputDetectionActive = true;
        public string PlayerID = "Player1";
        public Vector2 Threshold = new Vector2(0.1f, 0.4f);

        public MMInput.IMButton JumpButton { get { Refresh(); return _jump; } }
        public MMInput.IMButton DashButton { get { Refresh(); return _dash; } }
        public MMInput.IMButton ShootButton { get { Refresh(); return _shoot; } }
        public MMInput.IMButton SecondaryShootButton { get { Refresh(); return _secondaryShoot; } }
        // the project's own third attack input
        public MMInput.IMButton TertiaryShootButton { get { Refresh(); return _tertiaryShoot; } }
        public MMInput.IMButton ReloadButton { get { Refresh(); return _reload; } }
        public MMInput.IMButton InteractButton { get { Refresh(); return _interact; } }
        public MMInput.IMButton PauseButton { get { Refresh(); return _pause; } }
        public MMInput.ButtonStates ShootAxis { get { Refresh(); return _shootAxis; } }
        public MMInput.ButtonStates SecondaryShootAxis { get { Refresh(); return _secondaryShootAxis; } }
        public MMInput.ButtonStates TertiaryShootAxis { get { Refresh(); return _tertiaryShootAxis; } }
        public Vector2 PrimaryMovement { get { Refresh(); return _primaryMovement; } }

        protected MMInput.IMButton _jump, _run, _dash, _shoot, _secondaryShoot, _tertiaryShoot, _reload, _interact, _pause;
        protected List<MMInput.IMButton> _buttons;
        protected MMInput.ButtonStates _shootAxis, _secondaryShootAxis, _tertiaryShootAxis;
        protected Vector2 _primaryMovement;
        protected int _lastFrame = -1;

        protected override void Awake()
        {
            base.Awake();
            _buttons = new List<MMInput.IMButton>
            {
                (_jump = new MMInput.IMButton(PlayerID, "Jump")),
                (_run = new MMInput.IMButton(PlayerID, "Run")),
                (_dash = new MMInput.IMButton(PlayerID, "Dash")),
                (_shoot = new MMInput.IMButton(PlayerID, "Shoot")),
                (_secondaryShoot = new MMInput.IMButton(PlayerID, "SecondaryShoot")),
                (_tertiaryShoot = new MMInput.IMButton(PlayerID, "TertiaryShoot")),
                (_reload = new MMInput.IMButton(PlayerID, "Reload")),
                (_interact = new MMInput.IMButton(PlayerID, "Interact")),
                (_pause = new MMInput.IMButton(PlayerID, "Pause")),
            };
        }

        protected virtual void Update()
        {
            Refresh();
        }

        // Down becomes Pressed and Up becomes Off, then this frame's input applies (none while detection is off).
        protected virtual void Refresh()
        {
            if (_lastFrame == Time.frameCount) return;
            _lastFrame = Time.frameCount;
            foreach (MMInput.IMButton button in _buttons)
            {
                if (button.State.CurrentState == MMInput.ButtonStates.ButtonDown) button.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
                else if (button.State.CurrentState == MMInput.ButtonStates.ButtonUp) button.State.ChangeState(MMInput.ButtonStates.Off);
            }
            foreach (MMInput.IMButton button in _buttons)
            {
                bool held = InputDetectionActive && Input.GetButton(button.ButtonID);
                bool wasHeld = button.State.CurrentState == MMInput.ButtonStates.ButtonPressed;
                if (InputDetectionActive && Input.GetButtonDown(button.ButtonID)) button.TriggerButtonDown();
                else if (held && !wasHeld) button.TriggerButtonDown();
                else if (!held && wasHeld) button.TriggerButtonUp();
            }
            _primaryMovement = InputDetectionActive
                ? new Vector2(Input.GetAxis(PlayerID + "_Horizontal"), Input.GetAxis(PlayerID + "_Vertical"))
                : Vector2.zero;
            _shootAxis = Axis("_ShootAxis", _shootAxis);
            _secondaryShootAxis = Axis("_SecondaryShootAxis", _secondaryShootAxis);
            _tertiaryShootAxis = Axis("_TertiaryShootAxis", _tertiaryShootAxis);
        }

        protected MMInput.ButtonStates Axis(string name, MMInput.ButtonStates current)
        {
            if (InputDetectionActive) return MMInput.ProcessAxisAsButton(PlayerID + name, Threshold.y, current);
            return (current == MMInput.ButtonStates.ButtonDown || current == MMInput.ButtonStates.ButtonPressed) ? MMInput.ButtonStates.ButtonUp : MMInput.ButtonStates.Off;
        }

        // Presses / releases the Run button from code.
        public virtual void RunButtonDown()
        {
            Refresh();
            _run.State.ChangeState(MMInput.ButtonStates.ButtonDown);
        }

        public virtual void RunButtonUp()
        {
            Refresh();
            _run.State.ChangeState(MMInput.ButtonStates.ButtonUp);
        }
    }
}
