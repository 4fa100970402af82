/*
 * Runs the in-game pause menu, which only reacts while InGame reports the GamePlay state. Each
 * frame Update toggles the menu with the Pause key, closes it with Cancel, and while it is open
 * moves the cursor through SelectCommand and runs the chosen entry through DoCommand on Decide.
 * Every open, close, cursor move and decision plays its UI sound through SEManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public enum State
    {
        Close,
        Open,
    }

    public State m_State;

    public enum Command
    {
        Resume,
        Restart,
        ToStageSelect,
        ToTitle,
        /// <summary>
        /// Suu is not a menu entry; it is the entry count that SelectCommand wraps around.
        /// </summary>
        Suu,
    }

    public Command m_SelectedCommand;

    private static PauseMenu m_Instance = null;
    /// <summary>
    /// Found lazily in the scene on first access and cached; it is looked up again whenever the
    /// cached object has been destroyed.
    /// </summary>
    public static PauseMenu Instance { get { if (!m_Instance) m_Instance = FindObjectOfType<PauseMenu>(); return m_Instance; } }

    void Start()
    {
    }

    void Update()
    {
        if (InGame.Instance.m_State != InGame.State.GamePlay) return; // 数回入るので、後に等を入れなくていい。

        if (MenuInput.GetKeyDown(MenuInput.Key.Pause))
        {
            m_State = m_State == State.Close ? State.Open : State.Close;

            if (m_State == State.Open) SEManager.Instance.PlayOneShot2D(SETable.Instance.m_UI_PauseEnter);
            else SEManager.Instance.PlayOneShot2D(SETable.Instance.m_UI_PauseExit);
        }

        // This check runs after the Pause toggle, so the Cancel key only closes a menu that is
        // open at this point in the frame.
        if (m_State == State.Open && MenuInput.GetKeyDown(MenuInput.Key.Cancel))
        {
            m_State = State.Close;
            SEManager.Instance.PlayOneShot2D(SETable.Instance.m_UI_PauseExit);
        }

        if (m_State == State.Open)
        {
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


        // The cursor sound plays only when the index changed, so pressing Up and Down in the same
        // frame stays silent.
        if (selectedCommand != selectedCommand0)
            SEManager.Instance.PlayOneShot2D(SETable.Instance.m_UI_MoveCursor);
    }

    private void DoCommand()
    {
        switch (m_SelectedCommand)
        {
            case Command.Resume: m_State = State.Close; break;
            case Command.Restart: InGame.Instance.Restart(); break;
            case Command.ToStageSelect: InGame.Instance.ToStageSelect(); break;
            case Command.ToTitle: InGame.Instance.ToTitle(); break;
        }

        // The decide sound plays after every command, Resume included.
        SEManager.Instance.PlayOneShot2D(SETable.Instance.m_UI_Decide);
    }
}
