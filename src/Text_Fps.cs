/*
 * FPS readout that starts hidden and toggles with the 1 key, while its text refreshes every frame
 * from the scene's FpsMeasure even when hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_Fps : MonoBehaviour
{
    Text m_Text;

    FpsMeasure m_FpsMeasure;

    void Start()
    {
        m_Text = GetComponent<Text>();
        m_FpsMeasure = GameObject.FindObjectOfType<FpsMeasure>();
        m_Text.enabled = false;
    }

    void Update()
    {
        if( Input.GetKeyDown(KeyCode.Alpha1) )
        {
            m_Text.enabled = !m_Text.enabled;
        }

        m_Text.text = "FPS:" + m_FpsMeasure.m_FpsRatest;
    }
}
