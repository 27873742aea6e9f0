/*
 * Declares swipe detection states and bit-flag swipe directions, where Horizontal, Vertical and
 * All combine single directions.
 */
using System;
using UnityEngine;

public enum SwipeDetectionStatus
{
    Waiting,
    Failed,
    Done
}

[Flags]
public enum SwipeDirection
{
    Left = 1,
    Right = 1 << 1,
    Horizontal = Left | Right,
    Up = 1 << 2,
    Down = 1 << 4,
    Vertical = Up | Down,
    All = Horizontal | Vertical
}
