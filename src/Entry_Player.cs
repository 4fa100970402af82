/*
 * Registers the player in the ObjectManager m_Player list in Start and caches its Player and
 * GridSize components. OnDestroy unregisters it. The manager stores a list, so a second player
 * would simply be a second entry.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------
// ■ObjectManager用で唯一となるプレイヤーのEntryクラス。
//--------------------------------------------------
public class Entry_Player : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	[HideInInspector]
	public Player   m_Player;                               // Playerクラスのインスタンス。

	[HideInInspector]
	public GridSize m_GridSize;                             // GridSizeクラスのインスタンス。

	//--------------------
	// ●関数（ライフサイクル）
	//--------------------
	void Start () {
        ObjectManager.Instance.Add(this);
		m_Player   = GetComponent<Player>();
		m_GridSize = GetComponent<GridSize>();
	}

    void OnDestroy()
    {
        // If the manager is already destroyed during scene teardown, Instance compares false and
        // removal is skipped.
        if (ObjectManager.Instance)
        {
            ObjectManager.Instance.Remove(this);
        }
    }
}
