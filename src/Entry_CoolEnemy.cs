/*
 * Registers itself with ObjectManager in Start and caches its CoolEnemy and GridSize components,
 * so code walking m_CoolEnemy reaches both without lookups. OnDestroy unregisters it again.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------
// ■ObjectManager用の各オブジェクトのEntryクラス。
//--------------------------------------------------
public class Entry_CoolEnemy : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	[HideInInspector]
	public CoolEnemy m_CoolEnemy;                                   // CoolEnemyクラスのインスタンス。

	[HideInInspector]
	public GridSize m_GridSize;                                     // GridSizeクラスのインスタンス。

	//--------------------
	// ●関数（ライフサイクル）
	//--------------------
	void Start () {
        ObjectManager.Instance.Add(this);
		m_CoolEnemy = GetComponent<CoolEnemy>();
		m_GridSize  = GetComponent<GridSize>();
	}

    void OnDestroy()
    {
        // If the manager is already destroyed, as can happen while a scene unloads, Instance
        // compares false and removal is skipped.
        if (ObjectManager.Instance)
        {
            ObjectManager.Instance.Remove(this);
        }
    }
}
