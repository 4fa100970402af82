/*
 * Each frame, shows the selected texture while the pause menu's selected command equals this one,
 * and the normal texture otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tex_PauseMenuCommand : MonoBehaviour
{
    public PauseMenu.Command m_Command;

    public Texture m_Normal;
    public Texture m_Selected;

    RawImage m_RawImage;

    void Start()
    {
        m_RawImage = GetComponent<RawImage>();
    }

    void Update()
    {
        m_RawImage.texture = PauseMenu.Instance.m_SelectedCommand == m_Command ? m_Selected : m_Normal;
    }
}
