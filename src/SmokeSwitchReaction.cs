using UnityEngine;

public class SmokeSwitchReaction : MonoBehaviour {

    SmokeSwitch m_SmokeSwitch;

    Tween m_Tween;

	// Use this for initialization
	void Start () {
        m_SmokeSwitch = GetComponentInParent<SmokeSwitch>();
        m_Tween = GetComponent<Tween>();
	}
	
	// Update is called once per frame
	void Update () {
        // The Tween runs only while the SmokeSwitch on this object or its nearest ancestor is hit
        // by smoke.
        m_Tween.m_IsActive = m_SmokeSwitch.m_IsHitSmoke;
	}
}
