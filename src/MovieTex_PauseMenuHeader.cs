/*
 * Plays the pause-menu header as an intro movie that runs once and then switches to a looping
 * movie. OnEnable restarts the intro on every enable, and Update swaps to the loop when the intro
 * stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovieTex_PauseMenuHeader : MonoBehaviour {

    public Material m_Enter; 
    public Material m_Stay; 

    void OnEnable() {

        MovieTexture enterTex = (MovieTexture)m_Enter.mainTexture;
        enterTex.loop = false;
        MovieTexture stayTex = (MovieTexture)m_Stay.mainTexture;
        stayTex.loop = true;

        GetComponent<RawImage>().material = m_Enter;
        MovieTexture tex = (MovieTexture)GetComponent<RawImage>().material.mainTexture;
        // Stop before Play rewinds the movie, so the intro starts from its beginning on each
        // enable.
        tex.Stop();
        tex.Play();

    }

	void Start () {
	
	}
	void Update () {
        
        if (GetComponent<RawImage>().material == m_Enter)
        {
            MovieTexture tex = (MovieTexture)GetComponent<RawImage>().material.mainTexture;

            // 再生が終わったら。
            if (!tex.isPlaying)
            {
                // stay用のチャンネルを使用。
                GetComponent<RawImage>().material = m_Stay;
                tex = (MovieTexture)GetComponent<RawImage>().material.mainTexture;
                tex.Stop();
                tex.Play();
            }
        }
	}
}
