/*
 * Runs the in-game scene as a two-state machine: stage select, where the player picks any area up
 * to the highest one saved, and game play. Each frame, Update first runs the current state's
 * handler and then chooses field music from the current area. Restarting reloads the scene. Before
 * the reload, RestartData records the area. On the next Start, CheckRestart reads it, skips stage
 * select, puts the player back in that area and clears the record.
 */
using UnityEngine;

public class RestartData
{
    public bool m_IsRestart;
    /// <summary>
    /// -1 means no area is stored. Reset puts this value back.
    /// </summary>
    public int m_Area = -1;



    //----------------------------------------

    public static readonly RestartData Instance = new RestartData();

    /// <summary>
    /// CheckRestart calls this after using the data. A later reload of this scene without Restart
    /// then does not resume.
    /// </summary>
    public void Reset()
    {
        m_IsRestart = false;
        m_Area = -1;
    }
}

public class InGame : MonoBehaviour
{
    public enum State
    {
        StageSelect = 0,
        GamePlay    = 1,
    }

    public State m_State;
    public int m_SelectedArea;

    /// <summary>
    /// An area at or above m_ColdArea plays cold music. An area at or above m_NormalArea plays
    /// normal music. Any lower area plays hot music.
    /// </summary>
    [Header( "BGMを切り替え始めるエリア。" )]
    public int m_NormalArea = 1;
    public int m_ColdArea = 2;

    /// <summary>
    /// Counts down only while the current area is 6. It is not refilled, so time spent in area 6
    /// adds up across separate visits.
    /// </summary>
    [Header( "デバッグ表示用。Endingに遷移するまでの時間（秒）。" )]
    public float m_EndingTimer = 2.0f;



    //----------------------------------------
    // シングルトン

    private static InGame m_Instance = null;
    public static InGame Instance
    {
        get
        {
            if( !m_Instance )
            {
                m_Instance = FindObjectOfType<InGame>();
            }

            return m_Instance;
        }
    }



    //----------------------------------------

	void Start()
    {
        // Placeholder area until a stage is chosen or CheckRestart restores one. RespawnManager
        // does nothing during stage select, so no spawn uses it there.
        AreaManager.Instance.m_AreaNow = -100;

        CheckRestart();
    }

    void CheckRestart()
    {
        // RestartData is a plain static object, so it keeps its values through the scene reload
        // that Restart performs.
        if( RestartData.Instance.m_IsRestart )
        {
            m_State = State.GamePlay;



            AreaManager.Instance.m_AreaNow = RestartData.Instance.m_Area;

            foreach( Entry_CheckPoint checkPoint in ObjectManager.Instance.m_CheckPoint )
            {
                // Same checkpoint notification as the decide path in Update_StageSelect, so a
                // restart enters play the same way.
                checkPoint.m_CheckPoint.OnGamePlayEnter();
            }

            RestartData.Instance.Reset();
        }
    }



    //----------------------------------------

	void Update()
    {
        switch( m_State )
        {
            case State.StageSelect: // see: InGame.cs::Update_StageSelect
                Update_StageSelect();
                break;

            case State.GamePlay: // see: InGame.cs::Update_GamePlay
                Update_GamePlay();
                break;
        }



        // BGM

        AudioClip bgm = null;

        // Music is chosen after the state handler runs. If the decide key switches to game play,
        // field music starts in that same frame.
        switch( m_State )
        {
            case State.StageSelect: // see: InGame.cs::Update_StageSelect
                bgm = BGMTable.Instance.m_StageSelect;
                break;

            case State.GamePlay: // see: InGame.cs::Update_GamePlay
                // With the defaults 1 and 2, area 0 gives hot, area 1 gives normal, and area 2 or
                // higher gives cold. The cold test comes first, so the highest matching threshold
                // wins.
                if( AreaManager.Instance.m_AreaNow >= m_ColdArea )
                {
                    bgm = BGMTable.Instance.m_Field_Cold;
                }
                else if( AreaManager.Instance.m_AreaNow >= m_NormalArea )
                {
                    bgm = BGMTable.Instance.m_Field_Normal;
                }
                else
                {
                    bgm = BGMTable.Instance.m_Field_Hot;
                }
                break;
        }

        BGMManager.Instance.PlayBGM( bgm );
	}

    void Update_StageSelect()
    {
        if( MenuInput.GetKeyDown( MenuInput.Key.Left ) )
        {
            m_SelectedArea -= 1;
        }

        if( MenuInput.GetKeyDown( MenuInput.Key.Right ) )
        {
            m_SelectedArea += 1;
        }

        // max counts the selectable areas, from 0 up to the highest one saved. With a saved area
        // of 2, max is 3: Right from 2 reaches 3 and wraps to 0, and Left from 0 reaches -1 and
        // wraps to 2. Input moves at most one step per frame, so a single correction is enough.
        int max = SaveData.Instance.m_Area + 1;

        if( m_SelectedArea >= max )
        {
            m_SelectedArea -= max;
        }

        if( m_SelectedArea < 0 )
        {
            m_SelectedArea += max;
        }

        foreach( Entry_CheckPoint entry in ObjectManager.Instance.m_CheckPoint )
        {
            // Only checkpoints in the selected area are marked active; all others are turned off.
            entry.m_CheckPoint.m_IsActive = ( entry.m_CheckPoint.m_Area == m_SelectedArea );
        }

        if( MenuInput.GetKeyDown( MenuInput.Key.Decide ) )
        {
            m_State = State.GamePlay;

            AreaManager.Instance.m_AreaNow = m_SelectedArea;

            foreach( Entry_CheckPoint checkPoint in ObjectManager.Instance.m_CheckPoint )
            {
                checkPoint.m_CheckPoint.OnGamePlayEnter();
            }
        }
    }

    void Update_GamePlay()
    {
        // Area 6 is the only area that starts the countdown to the Ending scene.
        if( AreaManager.Instance.m_AreaNow == 6 )
        {
            m_EndingTimer -= Time.deltaTime;
            if( m_EndingTimer < 0.0f )
            {
                ToEnding();
            }
        }
    }



    //----------------------------------------

    public void Restart()
    {
        RestartData.Instance.m_IsRestart = true;
        // The area is stored before the reload, because the new scene's CheckRestart reads it in
        // Start.
        RestartData.Instance.m_Area = AreaManager.Instance.m_AreaNow;

        UnityEngine.SceneManagement.SceneManager.LoadScene( "InGame" );
    }

    /// <summary>
    /// Reloads the scene without setting RestartData, so CheckRestart does not resume play.
    /// </summary>
    public void ToStageSelect()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene( "InGame" );
    }

    public void ToTitle()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene( "Title" );
    }

    public void ToEnding()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene( "Ending" );
    }
}
