/*
 * Each frame, shows the stage-select panel or the gameplay panel to match InGame's state, and
 * shows the pause panel whenever PauseMenu is open.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour {

    GameObject m_StageSelectUI;
    GameObject m_GamePlayUI;
    GameObject m_PauseMenuUI;


	void Start () {
        // Children are looked up by name once, so renaming them breaks Start.
        m_StageSelectUI = transform.FindChild("StageSelectUI").gameObject;
        m_GamePlayUI = transform.FindChild("GamePlayUI").gameObject;
        m_PauseMenuUI = transform.FindChild("PauseMenuUI").gameObject;
    }
	void Update () {

        m_StageSelectUI.SetActive(InGame.Instance.m_State == InGame.State.StageSelect);
        m_GamePlayUI.SetActive(InGame.Instance.m_State == InGame.State.GamePlay);
        m_PauseMenuUI.SetActive(PauseMenu.Instance.m_State == PauseMenu.State.Open);
	}
}
