/*
 * Mirrors SaveData into public fields each frame so the saved area and gem flags can be watched in
 * the inspector.
 */
using UnityEngine;

public class SaveDataViewer : MonoBehaviour
{
	[Header("デバッグ表示用。SaveData.m_Area。")]
    public int m_Area;

	[Header("デバッグ表示用。SaveData.m_GemState。")]
    public bool[] m_GemState;



	void Start()
    {
        m_GemState = new bool[ GameConst.c_GemSuu ];
        for( int i = 0; i < m_GemState.Length; ++i )
        {
            m_GemState[ i ] = false;
        }
	}



	void Update()
    {
        m_Area = SaveData.Instance.m_Area;

        for( int i = 0; i < m_GemState.Length; ++i )
        {
            // The loop uses this array's length, which is set to c_GemSuu in Start.
            m_GemState[ i ] = SaveData.Instance.m_GemState[ i ];
        }
	}
}
