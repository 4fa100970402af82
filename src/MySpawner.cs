/*
 * Repeatedly instantiates Prefab at the spawner's position under AddDist, one object every
 * Interval seconds. It stops adding while AddDist holds SpawnMaxSuu or more children. Each spawned
 * object is renamed to SpawnName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------
// ■オブジェクトを生成するクラス。
// 　突然現れる床等に使う。
//--------------------------------------------------
public class MySpawner : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	[Header("生成するプレハブ")]
	[SerializeField] private GameObject Prefab;		// 生成するプレハブ。

	[SerializeField]
	[Header("追加先")]
	private GameObject AddDist;						// 追加先。

	[Header("最大出現数")]
	[SerializeField] private int  SpawnMaxSuu = 100;			// 最大出現数。

	[Header("出現間隔（秒）")]
	[SerializeField] private float  Interval  = 0.5f;			// 出現間隔（秒）。

	[Header("出現したオブジェクトにつける名前")]
	[SerializeField] private string SpawnName = "オブジェクト";// 出現したオブジェクトにつける名前。


	// Use this for initialization
	void Start () {
		StartCoroutine("Spawn");
	}

	// Update is called once per frame
	void Update () {
		
	}

	//--------------------
	// ●関数
	//--------------------
	private IEnumerator Spawn()
	{
		// The loop runs until the coroutine stops, for example when this object is deactivated or
		// destroyed.
		while( true )
		{
			// 待ち時間経過後にGameObject生成
			yield return new WaitForSeconds(Interval);

			// 追加先に子オブジェクトがSpawnMaxSuu以上居たらリスポーンしない
			if( AddDist.transform.childCount >= SpawnMaxSuu ) continue;

			// 生成子GameObject
			GameObject go = Instantiate(Prefab);
			// The cap counts every direct child of AddDist, including ones not made here. With the
			// default 100, a full parent skips that tick, and a slot frees only when a child is
			// destroyed or moved away.
			go.transform.parent   = AddDist.transform;
			go.transform.position = transform.position;
			go.name               = SpawnName;
		}
	}
}
