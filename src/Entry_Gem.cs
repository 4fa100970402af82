/*
 * Registers itself with ObjectManager in Start and caches the Gem and GridSize components on the
 * same object, so code walking m_Gem can read both directly. OnDestroy unregisters it.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------
// ■ObjectManager用の各オブジェクトのEntryクラス。
//--------------------------------------------------
public class Entry_Gem : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	[HideInInspector]
	public Gem m_Gem;                                 // Gemクラスのインスタンス。

	[HideInInspector]
	public GridSize m_GridSize;                       // GridSizeクラスのインスタンス。

	//--------------------
	// ●関数（ライフサイクル）
	//--------------------
	void Start () {
        ObjectManager.Instance.Add(this);
		m_Gem      = GetComponent<Gem>();
		m_GridSize = GetComponent<GridSize>();
	}

    void OnDestroy()
    {
        // A destroyed or missing manager compares false here, so teardown order between this
        // object and the manager does not matter.
        if (ObjectManager.Instance)
        {
            ObjectManager.Instance.Remove(this);
        }
    }
}
