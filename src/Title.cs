/*
 * Drives the title scene. Update keeps a clock since the scene loaded, sets fire to the listed
 * grass once each event's time has passed, turns on the title mesh's tweens after a delay, and
 * reloads the scene after m_ReloadTimeMax seconds with no Decide, Up or Down held. Its public
 * scene changes are called from TitleMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class GrassEvent
{
    /// <summary>
    /// Fire is called on the first Grass component found in this object or its children.
    /// </summary>
    public GameObject m_Target; // オブジェクトを置く。
    public float m_Time; // オブジェクトが燃える時間（秒）。
}

public class Title : MonoBehaviour
{
    [Header("デバッグ表示用。タイトルシーンに入ってからの時間（秒）。")]
    public float m_Time;

    [Header("草を燃やすタイミング。")]
    public GrassEvent[] m_GrassEvent;

    [Header("タイトルのメッシュ。")]
    public GameObject m_TitleMesh;

    public float m_Time_TitleMesh;

    [Header("リロードするまでの待機時間（秒）。")]
    public float m_ReloadTime;
    public float m_ReloadTimeMax = 40;

    private static Title m_Instance = null;
    public static Title Instance { get { if (!m_Instance) m_Instance = FindObjectOfType<Title>(); return m_Instance; } }

    void Start()
    {
    }

    void Update()
    {
        // 一定時間何も押さなかったら、リロード。
        m_ReloadTime += Time.deltaTime;
        // GetKey checks held keys, so holding one of them keeps the idle timer at zero.
        if (MenuInput.GetKey(MenuInput.Key.Decide) || MenuInput.GetKey(MenuInput.Key.Up) || MenuInput.GetKey(MenuInput.Key.Down))
            m_ReloadTime = 0;
        if (m_ReloadTime > m_ReloadTimeMax)
            ToTitle();

        m_Time += Time.deltaTime;

        foreach (GrassEvent e in m_GrassEvent)
        {
            // Once an event's time has passed, Fire is called again on every later frame.
            if (m_Time > e.m_Time)
                e.m_Target.GetComponentInChildren<Grass>().Fire();
        }

        // 少し間をおいてから、各文字を出現。
        if (m_Time > m_Time_TitleMesh)
            foreach (Tween tween in m_TitleMesh.GetComponentsInChildren<Tween>())
                tween.m_IsActive = true;


        // Called every frame while the title scene is running.
        BGMManager.Instance.PlayBGM(BGMTable.Instance.m_Title);
    }

    // 以下リロード強制用。
    public void ToTitle()
    {
        // Plays the ending music before the title music, then reloads the title scene.
        BGMManager.Instance.PlayBGM(BGMTable.Instance.m_Ending);
        BGMManager.Instance.PlayBGM(BGMTable.Instance.m_Title);

        SceneManager.LoadScene("Title");
    }

    public void ToArea0()
    {
        // Starts a new game: the save is deleted before loading and the restart data is set to
        // area 0.
        SaveData.Instance.Delete();
        SaveData.Instance.Load();
        RestartData.Instance.m_IsRestart = true;
        RestartData.Instance.m_Area = 0;

        SceneManager.LoadScene("InGame");
    }

    public void ToStageSelect()
    {
        // Keeps the existing save and only loads it before entering the game scene.
        SaveData.Instance.Load();
        SceneManager.LoadScene("InGame");
    }
}
