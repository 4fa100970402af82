/*
 * Shows the renderer of the child named Back only while InGame is in stage select.
 */
using UnityEngine;

public class Tex_GemUI_CheckPoint_Back : MonoBehaviour {

    Renderer m_Renderer;

	void Start () {
        m_Renderer = transform.FindChild("Back").gameObject.GetComponent<Renderer>();
    }
	void Update () {
	
        // ステージセレクト中のみ有効に。
        m_Renderer.enabled = (InGame.Instance.m_State == InGame.State.StageSelect);
	}
}
