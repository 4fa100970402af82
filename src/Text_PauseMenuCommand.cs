/*
 * Colors this label red while its command is the pause menu selection and white otherwise, every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_PauseMenuCommand : MonoBehaviour
{
    public PauseMenu.Command m_Command;

    Text m_Text;

    void Start()
    {
        m_Text = GetComponent<Text>();
    }

    void Update()
    {
        m_Text.color = PauseMenu.Instance.m_SelectedCommand == m_Command ? Color.red : Color.white;
    }
}
