using UnityEngine;

public class SmokeSwitchSE : MonoBehaviour {
    Tween m_Tween;

    GameObject m_SE_Rotate;

    /// <summary>
    /// Starts at a value the tween time is not expected to hold, so the first Update counts as a
    /// change.
    /// </summary>
    float m_TweenTimeOld = -100.0f;

	// Use this for initialization
	void Start () {
        m_Tween = GetComponent<Tween>();
        m_SE_Rotate = SEManager.Instance.AllocLoop3D( SETable.Instance.m_SmokeSwitch_Rotate , transform , false );
	}
	
	// Update is called once per frame
	void Update () {
        // The loop sound is active only on frames where the tween time changed, i.e. while the
        // tween is moving.
        m_SE_Rotate.SetActive( m_TweenTimeOld != m_Tween.m_TimeNow );
        m_TweenTimeOld = m_Tween.m_TimeNow;
    }
}
