/*
 * Calls VKey.Instance.Update once per frame while this component is enabled.
 */
using UnityEngine;

// -----------------------------------------------------------------------
// キーの状態保存。
public class VKeyUpdater : MonoBehaviour
{
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () 
	{
		VKey.Instance.Update();
	}
}
