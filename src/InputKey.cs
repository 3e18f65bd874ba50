/*
 * Names input actions; trailing MAX_NUMBER equals 8, the count of actions before it.
 */
using UnityEngine;

public enum InputKey {
    Left,
    Right,
    Up,
    Down,
    Jump,
    Shot,
    Accel,
    Eject,
    MAX_NUMBER,
}
