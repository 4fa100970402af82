/*
 * Maps menu actions onto virtual keys and reads VKey directly. It has no enable countdown, unlike
 * GameInput, so menus respond while gameplay input is blocked. Decide and Cancel use A and B, the
 * same keys as Jump and Hand, and Pause uses Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuInput
{
	public enum Key
	{
		Left,
		Right,
		Up,
		Down,
		Decide,
		Cancel,
		Pause,
	}

	Dictionary<Key,VKeyCode> m_KeyMap = new Dictionary<Key, VKeyCode>();
	public MenuInput()
	{
		m_KeyMap[Key.Left] = VKeyCode.Left;
		m_KeyMap[Key.Right] = VKeyCode.Right;
		m_KeyMap[Key.Up] = VKeyCode.Up;
		m_KeyMap[Key.Down] = VKeyCode.Down;
		m_KeyMap[Key.Decide] = VKeyCode.A;
		m_KeyMap[Key.Cancel] = VKeyCode.B;
		m_KeyMap[Key.Pause] = VKeyCode.Start;
	}

	public static readonly MenuInput Instance = new MenuInput();

	bool Impl_GetKey(Key key)
	{
		return VKey.GetKey( m_KeyMap[key] );
	}
	bool Impl_GetKeyDown(Key key)
	{
		return VKey.GetKeyDown( m_KeyMap[key] );
	}
	public static bool GetKey(Key key)
	{
		return Instance.Impl_GetKey(key);
	}
	public static bool GetKeyDown(Key key)
	{
		return Instance.Impl_GetKeyDown(key);
	}
}
