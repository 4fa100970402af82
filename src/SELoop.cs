/*
 * Holds a looping sound's AudioSource; SEManager.AllocLoop3D gives it a clip and volume, and
 * nothing here starts playback.
 */
using UnityEngine;

public class SELoop : MonoBehaviour {

    // 自身にアタッチされたAudioSource コンポーネント。
    private AudioSource m_AudioSource;




    void Start () {
	
	}
    public void OnInstantiate( AudioClip clip, float volume )
    {
        // SEManager.AllocLoop3Dから生成されたら、パラメータを初期化する。
        m_AudioSource = GetComponent<AudioSource>();
        m_AudioSource.clip = clip;
        m_AudioSource.volume = volume;
    }
	void Update () {
	
	}
}
