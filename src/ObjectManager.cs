/*
 * Keeps one list per entry kind, filled and emptied by the Entry components from their own
 * lifecycle calls. Systems can therefore iterate players, enemies, checkpoints, gems and gem hints
 * without searching the scene. A lazily found singleton gives access. Each Add overload appends
 * only when the entry is absent, and each Remove overload drops it if present.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------
// ■重要なオブジェクトをまとめて管理するクラス。
// 　システムが複数種類のオブジェクトを調べたい場合の分隔に使う。
//
// ・使い方
// 　Entry_XXXX.cs を使って、
//   ObjectManager の m_XXXX が自動的に目的の Entry_XXXX を保存する事で、
//   各オブジェクトの読み書きをする。
//
//   各オブジェクトをFind発行せずに取得する事で、処理コストを抑えられる。
// 
//   ※ObjectManager は モジュール的なクラスなので、
//   直接 ObjectManager の Add() を呼び出したり、
//   Inspector ウィンドウから中身を書き換えたり等してはいけない。
//--------------------------------------------------
public class ObjectManager : MonoBehaviour
{
	//--------------------
	// ●シングルトン
	//
	// ●注意
	// シーン上に必ず1つだけ存在している前提。
	//--------------------
	private static ObjectManager m_Instance = null;                     // インスタンス。
	/// <summary>
	/// The first access searches the scene and caches the result. A destroyed cached instance
	/// compares false, so the next access searches again and returns null once no manager remains.
	/// </summary>
	public static ObjectManager Instance
	{
		get
		{
			if(!m_Instance)
			{
				m_Instance = FindObjectOfType<ObjectManager>();
			}
			return m_Instance;
		}
	}

	//--------------------
	// ●メンバ
	//--------------------
	[Header("各オブジェクトのnew/delete時に自動で登録されるので、インスペクタから設定しないこと。")]
	public List<Entry_Player>		m_Player			= new List<Entry_Player>();			// 自動登録される値。
	/// <summary>
	/// Entries here cache an Enemy component, not a component named HotEnemy.
	/// </summary>
	public List<Entry_HotEnemy>		m_HotEnemy			= new List<Entry_HotEnemy>();		// 自動登録される値。
	public List<Entry_CoolEnemy>	m_CoolEnemy			= new List<Entry_CoolEnemy>();		// 自動登録される値。
	public List<Entry_CheckPoint>	m_CheckPoint		= new List<Entry_CheckPoint>();		// 自動登録される値。
	public List<Entry_Gem>			m_Gem				= new List<Entry_Gem>();			// 自動登録される値。
	public List<Entry_GemHint>		m_GemHint			= new List<Entry_GemHint>();		// 自動登録される値。

	//--------------------
	// ●関数
	//--------------------
	// 「Entry_XXXXX.cs」から自動で呼び出される。

	/// <summary>
	/// Add : Entry_XXX の Start() / Awake() 関数から呼び出される処理。
	/// </summary>
	public void Add( Entry_Player   obj ) { if( !m_Player.Contains( obj ) )     { m_Player.Add( obj ); } }
	/// <summary>
	/// The Contains check makes repeated registration of the same entry harmless, at the cost of a
	/// linear scan on every call.
	/// </summary>
	public void Add( Entry_HotEnemy obj ) { if( !m_HotEnemy.Contains( obj ) )   { m_HotEnemy.Add( obj ); } }
	public void Add( Entry_CoolEnemy obj ) { if( !m_CoolEnemy.Contains( obj ) )   { m_CoolEnemy.Add( obj ); } }
	public void Add( Entry_CheckPoint obj ) { if( !m_CheckPoint.Contains( obj ) ) { m_CheckPoint.Add( obj ); } }
	public void Add( Entry_Gem obj ) { if( !m_Gem.Contains( obj ) )           { m_Gem.Add( obj ); } }
	public void Add(Entry_GemHint obj) { if (!m_GemHint.Contains(obj)) { m_GemHint.Add(obj); } }

	/// <summary>
	/// List.Remove changes nothing when the entry is absent, so removing twice or removing an
	/// unregistered entry is harmless.
	/// </summary>
	public void Remove( Entry_Player obj ) { m_Player.Remove( obj ); }
	public void Remove( Entry_HotEnemy obj ) { m_HotEnemy.Remove( obj ); }
	public void Remove( Entry_CoolEnemy obj ) { m_CoolEnemy.Remove( obj ); }
	public void Remove( Entry_CheckPoint obj ) { m_CheckPoint.Remove( obj ); }
	public void Remove( Entry_Gem obj ) { m_Gem.Remove( obj ); }
	public void Remove(Entry_GemHint obj) { m_GemHint.Remove(obj); }
}
