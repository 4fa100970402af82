/*
 * Each frame moves this listener object to the main camera during stage select and otherwise to
 * the first player, leaving it where it is when no player exists.
 */
using UnityEngine;

//オーディオリスナーをマネージャ下で管理するために生成する。
public class Listener_InGame : MonoBehaviour {

    GameObject m_MainCamera;

    void Start() {
        m_MainCamera = GameObject.FindGameObjectWithTag( "MainCamera" );
    }

	void Update () {

        //位置を一致させる（ゲーム外はメインカメラ、ゲーム内ではプレイヤー）
        if( InGame.Instance.m_State == InGame.State.StageSelect ){
            transform.position = m_MainCamera.transform.position;
        }else {
            if( ObjectManager.Instance.m_Player.Count > 0 ) {
                transform.position = ObjectManager.Instance.m_Player[0].transform.position;
            }
        }
    }
}
