/*
 * Virtual input buttons, with Suu placed after Start as the final member.
 */
using UnityEngine;

public enum VKeyCode
{
    Left,
    Right,
    Up,
    Down,
    A,
    B,
    Start,
	Suu,
}
