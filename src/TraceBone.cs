/*
 * Makes this object follow a named bone. Start searches the parent's hierarchy for the first
 * transform named m_TargetName, and Update copies that transform's position each frame.
 */
using UnityEngine;

public class TraceBone : MonoBehaviour
{
    [Header("デバッグ表示用。インスペクタからセットしないこと。ターゲットの参照。")]
    public Transform m_Target;

    [Header("ターゲットボーンのオブジェクト名。")]
    public string m_TargetName = string.Empty;



	void Start()
    {
        // The search includes the parent itself. Only position is followed, not rotation.
        Transform[] bones = transform.parent.GetComponentsInChildren<Transform>();
        foreach( Transform bone in bones )
        {
            if( bone.gameObject.name == m_TargetName )
            {
                m_Target = bone;
                break;
            }
        }
	}



	void Update()
    {
        transform.position = m_Target.transform.position;
	}
}
