/*
 * Counts frames. Once more than a second of Time.time has passed, it records the count as that
 * second's FPS in its own history and in the DebugGraph on the same object. Both keep the latest
 * 100 samples.
 */
using UnityEngine;
using System.Collections.Generic;

public class FpsMeasure : MonoBehaviour
{
	int m_FrameCount;
	float m_NextTime;

	[Header("デバッグ表示用。最新フレームのFPS。History[last]と同じ。")]
	public int m_FpsRatest;
	[Header("デバッグ表示用。Fpsの履歴。")]
	public List<int> m_FpsHistory = new List<int>();
	DebugGraph m_DebugGraph;

	void Start()
	{
		m_DebugGraph = GetComponent<DebugGraph>();
		m_NextTime = Time.time + 1.0f;
	}

	void Update()
	{
		++m_FrameCount;

		if( Time.time > m_NextTime )
		{
			m_NextTime = Time.time + 1.0f;
			m_FpsRatest = m_FrameCount;
			m_FpsHistory.Add(m_FrameCount);
			m_DebugGraph.m_Data.Add(m_FrameCount);
			// Both lists drop their oldest entry together, so they stay aligned if the graph
			// started empty.
			if(m_FpsHistory.Count > 100) {
				m_FpsHistory.RemoveAt(0);
				m_DebugGraph.m_Data.RemoveAt(0);
			}
			m_FrameCount = 0;
		}
	}
}
