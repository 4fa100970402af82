using UnityEngine;
using UnityEngine.UI;

public class PressA_Blink : MonoBehaviour {

    RawImage m_RawImage;


    float m_Time     = -6.0f;
    float m_Interval = 2;


	void Start () {
        m_RawImage = GetComponent<RawImage>();
    }
	/// <summary>
	/// Alpha is m_Time / m_Interval. It starts at -3, reaches 0 after 6 s and 1 after 8 s, then
	/// keeps rising.
	/// </summary>
	void Update () {

        m_Time += Time.deltaTime;

        m_RawImage.color = new Color(0.9f, 0.82f, 0.69f, m_Time / m_Interval );
	}
}
