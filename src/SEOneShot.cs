/*
 * Plays its clip once, then in Update destroys its own object once the AudioSource is no longer
 * playing, so each effect removes itself when it finishes.
 */
using UnityEngine;

public class SEOneShot : MonoBehaviour {

    AudioSource m_AudioSource;



    void Start () {
	
	}
    public void OnInstantiate( AudioClip clip, float volume)
    {
        // SEManager.PlayOneShotから生成されたら、パラメータを初期化する。
        m_AudioSource = GetComponent<AudioSource>();
        m_AudioSource.clip = clip;
        m_AudioSource.volume = volume;

        // 再生を開始する。
        m_AudioSource.PlayOneShot(clip);

    }
	void Update () {

        // 再生が終わったら。
        if( !m_AudioSource.isPlaying )
        {
            // 破棄する。
            Destroy(gameObject);
        }
	}
}
