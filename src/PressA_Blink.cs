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
	/// Alpha is 0 for the first 6 s, reaches 1 after 8 s, then falls to 0 and rises to 1 again,
	/// m_Interval seconds each way.
	/// </summary>
	void Update () {

        m_Time += Time.deltaTime;

        m_RawImage.color = new Color(0.9f, 0.82f, 0.69f, Mathf.PingPong( Mathf.Max( 0, m_Time ) / m_Interval, 1 ) );
	}
}
