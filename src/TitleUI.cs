/*
 * Activates the title menu while it is open and the press-A prompt otherwise, so exactly one is
 * shown each frame.
 */
using UnityEngine;

public class TitleUI : MonoBehaviour
{
    GameObject m_TitleMenuUI;
    GameObject m_PressA_UI;

	void Start()
    {
        // Child names must match exactly, because they are looked up only once.
        m_TitleMenuUI = transform.FindChild("TitleMenuUI").gameObject;
        m_PressA_UI = transform.FindChild("PressA_UI").gameObject;
	}

	void Update()
    {
        m_TitleMenuUI.SetActive( TitleMenu.Instance.m_State == TitleMenu.State.Open );
        m_PressA_UI.SetActive( TitleMenu.Instance.m_State != TitleMenu.State.Open );
	}
}
