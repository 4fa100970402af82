/*
 * Runs the title menu. While closed, a Decide press opens it, plays the open sound and triggers
 * the player's "standUp" animation. Once open, and after a short frame delay, Up and Down move a
 * wrapping cursor and Decide runs the chosen command through Title. At start the cursor is placed
 * on ToStageSelect if a save exists, and on PlayGame otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleMenu : MonoBehaviour
{
    public enum State
    {
        Close,
        Open,
    }

    public State m_State;

    public enum Command
    {
        PlayGame,
        ToStageSelect,
        Exit,
        Suu,
    }

    public Command m_SelectedCommand;

    // コマンドづくりの最初からカーソルが動いてしまうのを防ぐ。
    public int m_NoTriggerTimer = 3;

    private static TitleMenu m_Instance = null;
    public static TitleMenu Instance { get { if (!m_Instance) m_Instance = FindObjectOfType<TitleMenu>(); return m_Instance; } }

    void Start()
    {
        // Runs once when the scene starts, so the default entry comes from whether a save exists
        // at that moment.
        m_SelectedCommand = SaveData.Instance.IsExist() ? Command.ToStageSelect : Command.PlayGame;
    }

    void Update()
    {
        if (m_State == State.Close)
        {
            if (MenuInput.GetKeyDown(MenuInput.Key.Decide))
            {
                m_State = State.Open;

                SEManager.Instance.PlayOneShot2D(SETable.Instance.m_UI_PauseEnter);

                // おじぎ。
                FindObjectOfType<Player>().GetComponentInChildren<Animator>().SetTrigger("standUp");
            }
        }

        if (m_State == State.Open)
        {
            // Time.deltaTimeはアニメーションに間に合わない…。
            m_NoTriggerTimer = Mathf.Max(0, m_NoTriggerTimer - 1);

            if (m_NoTriggerTimer != 0) return;

            SelectCommand();

            if (MenuInput.GetKeyDown(MenuInput.Key.Decide))
            {
                DoCommand();
            }
        }
    }

    private void SelectCommand()
    {
        int selectedCommand0 = (int)m_SelectedCommand;
        int selectedCommand = selectedCommand0;

        // カーソルを上下へ移動。
        if (MenuInput.GetKeyDown(MenuInput.Key.Up)) selectedCommand--;
        if (MenuInput.GetKeyDown(MenuInput.Key.Down)) selectedCommand++;

        // ループさせる。
        if (selectedCommand >= (int)Command.Suu) selectedCommand -= (int)Command.Suu;
        if (selectedCommand < 0) selectedCommand += (int)Command.Suu;

        m_SelectedCommand = (Command)selectedCommand;


        if (selectedCommand != selectedCommand0)
            SEManager.Instance.PlayOneShot2D(SETable.Instance.m_UI_MoveCursor);
    }

    private void DoCommand()
    {
        switch (m_SelectedCommand)
        {
            case Command.PlayGame: Title.Instance.ToArea0(); break;
            case Command.ToStageSelect: Title.Instance.ToStageSelect(); break;
            // Application.Quit has no effect inside the Unity editor.
            case Command.Exit: Application.Quit(); break;
        }

        // The decide sound plays after any command, right after the scene load or quit has been
        // asked for.
        SEManager.Instance.PlayOneShot2D(SETable.Instance.m_UI_Decide);
    }
}
