/*
 * Turns Unity input axes and buttons into seven virtual keys, each with a held state and a
 * just-pressed state. Update copies the current states into the old ones, then samples each key
 * again. Directions come from the Horizontal and Vertical axes with a 0.3 threshold. The other
 * keys come from the buttons A, B and Start. GetKeyDown is true only on the frame a key goes from
 * up to down. Readers see whatever the last Update sampled.
 */
using UnityEngine;
using System.Collections.Generic;

public class VKey
{
	Dictionary<VKeyCode,string> m_KeyMap = new Dictionary<VKeyCode, string>();
	Dictionary<VKeyCode,bool> m_KeyOld = new Dictionary<VKeyCode, bool>();
	Dictionary<VKeyCode,bool> m_KeyNow = new Dictionary<VKeyCode, bool>();
	public VKey()
	{
		m_KeyMap[VKeyCode.Left] = "Horizontal";
		m_KeyMap[VKeyCode.Right] = "Horizontal";
		m_KeyMap[VKeyCode.Up] = "Vertical";
		m_KeyMap[VKeyCode.Down] = "Vertical";
		m_KeyMap[VKeyCode.A] = "A";
		m_KeyMap[VKeyCode.B] = "B";
		m_KeyMap[VKeyCode.Start] = "Start";

		m_KeyOld[VKeyCode.Left] = true;
		m_KeyOld[VKeyCode.Right] = true;
		m_KeyOld[VKeyCode.Up] = true;
		m_KeyOld[VKeyCode.Down] = true;
		m_KeyOld[VKeyCode.A] = true;
		m_KeyOld[VKeyCode.B] = true;
		m_KeyOld[VKeyCode.Start] = true;

		m_KeyNow[VKeyCode.Left] = false;
		m_KeyNow[VKeyCode.Right] = false;
		m_KeyNow[VKeyCode.Up] = false;
		m_KeyNow[VKeyCode.Down] = false;
		m_KeyNow[VKeyCode.A] = false;
		m_KeyNow[VKeyCode.B] = false;
		m_KeyNow[VKeyCode.Start] = false;
	}

	public static readonly VKey Instance = new VKey();

	public void Update()
	{
		{
			// Relies on VKeyCode values 0 up to Suu being exactly the mapped keys. An unmapped
			// value would throw KeyNotFoundException.
			for(int iKey=0;iKey<(int)VKeyCode.Suu;++iKey) {
				m_KeyOld[(VKeyCode)iKey] = m_KeyNow[(VKeyCode)iKey];
			}
		}
		{
			for(int iKey=0;iKey<(int)VKeyCode.Suu;++iKey) {
				m_KeyNow[(VKeyCode)iKey] = UpdateKey((VKeyCode)iKey);
			}
		}
	}

	bool UpdateKey(VKeyCode key)
	{
		switch(key) {
		case VKeyCode.Left:
		case VKeyCode.Down:
			// 軸補正。
			return Input.GetAxis( m_KeyMap[key] ) < -0.3f;
		case VKeyCode.Right:
		case VKeyCode.Up:
			// 軸補正。
			return Input.GetAxis( m_KeyMap[key] ) > +0.3f;
		default:
			return Input.GetButton( m_KeyMap[key] );
		}
	}

	bool Impl_GetKey(VKeyCode key)
	{
		return m_KeyNow[key];
	}
	bool Impl_GetKeyDown(VKeyCode key)
	{
		// Pressed now but not at the previous Update, so holding the key reports true for one
		// frame only.
		return (m_KeyOld[key]==false) && (m_KeyNow[key]==true);
	}
	public static bool GetKey(VKeyCode key)
	{
		return Instance.Impl_GetKey(key);
	}
	public static bool GetKeyDown(VKeyCode key)
	{
		return Instance.Impl_GetKeyDown(key);
	}
}
