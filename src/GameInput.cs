/*
 * Maps gameplay actions onto virtual keys and gates them. Update runs once per frame, via
 * GameInputUpdater. It resets a countdown to 3 whenever input is not allowed and counts it down
 * otherwise. GetKey and GetKeyDown return false until the countdown reaches zero. Input is not
 * allowed without a pause menu, while the pause menu is open, or while the single player is dead.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInput
{
	public enum Key
	{
		Left,
		Right,
		Jump,
		Hand,
	}

	const int c_EnableTimerMax = 3;
	Dictionary<Key,VKeyCode> m_KeyMap = new Dictionary<Key, VKeyCode>();
	int m_EnableTimer = c_EnableTimerMax;

	public GameInput()
	{
		m_KeyMap[Key.Left] = VKeyCode.Left;
		m_KeyMap[Key.Right] = VKeyCode.Right;
		m_KeyMap[Key.Jump] = VKeyCode.A;
		m_KeyMap[Key.Hand] = VKeyCode.B;
	}

	public static readonly GameInput Instance = new GameInput();


	bool IsEnable_Pred()
	{
		if( PauseMenu.Instance == null ) {	// ゲーム開始不可。
			return false;
		}
		if( PauseMenu.Instance.m_State == PauseMenu.State.Open ) {	// ポーズメニュー開いてる時は不可。
			return false;
		}
		// Only checked when exactly one player exists.
		if( ObjectManager.Instance.m_Player.Count == 1 && ObjectManager.Instance.m_Player[0].m_Player.m_HP == PlayerHP.Die ) {	// リスポーン待ち中は不可。
			return false;
		}
		return true;
	}
	public void Update()
	{
		if( IsEnable_Pred() ) {
			// 遷移直後、入力を禁止する。間違ってジャンプしたりしないように。
			m_EnableTimer = Mathf.Max(0,m_EnableTimer-1);
		}
		else {
			// 移行中は入力禁止。
			m_EnableTimer = c_EnableTimerMax;
		}
	}

	bool IsEnable()
	{
		return m_EnableTimer == 0;
	}
	bool Impl_GetKey(Key key)
	{
		if( !IsEnable() ) {
			return false;
		}
		return VKey.GetKey( m_KeyMap[key] );
	}
	bool Impl_GetKeyDown(Key key)
	{
		if( !IsEnable() ) {
			return false;
		}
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
