/*
 * Destroys its own GameObject LiveTime seconds after Start, using a coroutine started by name.
 */
using System.Collections;
using UnityEngine;

//--------------------------------------------------
// ■生存時間制限を設けるクラス。
// 　インタラクトフェーズ中に落としたアイテムを回収する為に使う。
//--------------------------------------------------
public class LiveTimer : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	[Header("消えるまでの時間（秒）")]
	[SerializeField] public float LiveTime = 3;

	//--------------------
	// ●関数（ライフサイクル）
	//--------------------
	private void Start()
	{
		// WaitForSeconds runs on scaled time, so a Time.timeScale of 0 also halts this countdown.
		StartCoroutine("CheckLive");
	}

	// Update is called once per frame
	void Update () {
	
	}

	//--------------------
	// ●関数
	//--------------------

	private IEnumerator CheckLive()
	{
		// 寿命まで生存
		yield return new WaitForSeconds( LiveTime );
		// 寿命がきたので消去
		Destroy( this.gameObject );
	}
}
