/*
 * Holds the highest area reached and one flag per gem, and writes them to PlayerPrefs as soon as
 * either changes. Load reads them back, using defaults when keys are missing. Delete removes both
 * keys but leaves the values in memory unchanged. IsExist checks only the area key.
 */
using UnityEngine;

public class SaveData
{
	public SaveData()
	{
        m_GemState = new bool[ GameConst.c_GemSuu ];
        for( int i = 0; i < m_GemState.Length; ++i )
        {
            m_GemState[ i ] = false;
        }
	}



    //----------------------------------------

    public static readonly SaveData Instance = new SaveData();

    public int m_Area;
    public bool[] m_GemState;

    private bool m_DEBUG_IsLog = false;

    string m_Key_Area     = "Area";
    string m_Key_GemState = "GemState";



    //----------------------------------------

    public void OnAreaReached()
    {
        // Only the highest area is kept. If the saved area is 3 and the current area is 1, it
        // stays 3.
        m_Area = Mathf.Max( m_Area, AreaManager.Instance.m_AreaNow );
        Save();
    }

    public void OnGemGet( int gemId )
    {
        // gemId must be from 0 to c_GemSuu - 1, or the array index throws before anything is
        // saved.
        m_GemState[ gemId ] = true;
        Save();
    }

    void Save()
    {
        PlayerPrefs.SetInt( m_Key_Area, m_Area );
        PlayerPrefsX.SetBoolArray( m_Key_GemState, m_GemState );

        PlayerPrefs.Save();

        if( m_DEBUG_IsLog ){ Debug.LogWarning( "Saved" ); }
    }

    public void Load()
    {
        m_Area     = PlayerPrefs.GetInt( m_Key_Area, 0 );
        m_GemState = PlayerPrefsX.GetBoolArray( m_Key_GemState, false, GameConst.c_GemSuu );

        // A stored array of any other length is replaced by all-false flags, so indexing by gem id
        // stays in range.
        if( m_GemState.Length != GameConst.c_GemSuu )
        {
            m_GemState = new bool[ GameConst.c_GemSuu ];
            for( int i = 0; i < m_GemState.Length; ++i )
            {
                m_GemState[ i ] = false;
            }
        }

        if( m_DEBUG_IsLog ){ Debug.LogWarning( "Loaded" ); }
    }

    public void Delete()
    {
        PlayerPrefs.DeleteKey( m_Key_Area );
        PlayerPrefs.DeleteKey( m_Key_GemState );
    }

    public bool IsExist()
    {
        return PlayerPrefs.HasKey( m_Key_Area );
    }
}
