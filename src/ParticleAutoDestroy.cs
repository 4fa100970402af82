using UnityEngine;

//--------------------------------------------------
// ■生存時間を設定して、自動で消すクラス。
// 　主に全てのパーティクルに付ける。
// 　システム側でDestroyするオブジェクトが一定数以下であることを
// 　保証する為。
//--------------------------------------------------
public class ParticleAutoDestroy : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	[Header("生存時間（秒）")]
	public int m_Duration = 10;				// 生存時間。


	// Use this for initialization
	void Start () {
		// Time is in whole seconds because the field is an int.
		Destroy( gameObject, m_Duration );
	}
}
