/*
 * Collects every Tween under the sibling object named Target once in Start, then each frame sets
 * their active flags to whether smoke currently touches this switch.
 */
using System.Collections.Generic;
using UnityEngine;

public class SmokeSwitch : MonoBehaviour {

    [Header("デバッグ表示用。けむりと衝突しているか。")]
    public bool m_IsHitSmoke;

    [Header("デバッグ表示用。インスペクタからこの変数をセットしないこと。")]
    public List<Tween> m_Tween = new List<Tween>();

	// Use this for initialization
	void Start () {
	    foreach( var e in transform.parent.FindChild( "Target" ).GetComponentsInChildren<Tween>() ) {
            m_Tween.Add( e );
        }
	}
	
	// Update is called once per frame
	void Update () {
        foreach( var t in m_Tween ) {
            t.m_IsActive = m_IsHitSmoke;
        }
	}
}
