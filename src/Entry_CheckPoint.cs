/*
 * Adds the object's entry to the ObjectManager checkpoint list when the object is created and
 * removes it when destroyed. While registered, other code can reach this CheckPoint component
 * through the list.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------
// ■ObjectManager用の各オブジェクトのEntryクラス。
//--------------------------------------------------
public class Entry_CheckPoint : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	[HideInInspector]
	public CheckPoint m_CheckPoint;                    // CheckPointクラスのインスタンス。

	//--------------------
	// ●関数（ライフサイクル）
	//--------------------
	void Awake () {
		// This entry registers in Awake, which runs before the Start used by the other Entry
		// components.
		ObjectManager.Instance.Add(this);
		m_CheckPoint = GetComponent<CheckPoint>();
	}

    void OnDestroy()
    {
        // While a scene unloads the manager may already be destroyed; Instance then compares false
        // and removal is skipped.
        if (ObjectManager.Instance)
        {
            ObjectManager.Instance.Remove(this);
        }
    }
}
