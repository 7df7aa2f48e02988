/*
 * Defines the two input sources, mouse and keyboard or joystick, with fixed integer values.
 */
using UnityEngine;

[HideInInspector]
public enum InputDevice
{
    MouseKeyboard = 0,
    Joystick = 1,
}
