using UnityEngine;

public class BGM : MonoBehaviour {

    AudioSource m_AudioSource;

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Start does nothing, so the source has no clip until this is called right after Instantiate.
    /// </summary>
    public void OnInstantiate( AudioClip clip ){
        m_AudioSource = GetComponent<AudioSource>();
        m_AudioSource.clip = clip;
        m_AudioSource.Play();
    }
	
	// Update is called once per frame
	void Update () {
	}
}
