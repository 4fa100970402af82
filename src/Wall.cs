/*
 * Shows its Mesh child only during game play and drives the Tween on the same object.
 * OnCheckPointEnter restarts the tween from zero. CloseImm jumps it to its end time.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
	Tween	m_Tween;
	GameObject	m_Mesh;

	void Awake()
	{
		m_Tween = GetComponent<Tween>();
		// Requires a child named Mesh. Without one, .gameObject throws.
		m_Mesh = transform.FindChild("Mesh").gameObject;
	}

	void Update()
	{
		m_Mesh.SetActive( InGame.Instance.m_State == InGame.State.GamePlay );
	}

	public void OnCheckPointEnter()
	{
		m_Tween.m_TimeNow = 0f;
		m_Tween.m_IsActive = true;
	}

	//ゲームプレイ開始時に使う。
	public void CloseImm()
	{
		m_Tween.m_TimeNow = m_Tween.m_TimeMax;
	}
}
