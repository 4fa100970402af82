/*
 * Plays background music by keeping one child object built from a prefab, whose AudioSource holds
 * the current clip; PlayBGM replaces that object when a different clip is requested.
 */
using UnityEngine;

//BGMの再生管理
public class BGMManager : MonoBehaviour {
    static BGMManager m_Instance = null;
    public static BGMManager Instance {
        get {
            // Finds the scene instance on first access; Unity's null check also searches again
            // once the cached object has been destroyed.
            if( !m_Instance ) {
                m_Instance = FindObjectOfType<BGMManager>();
            }
            return m_Instance;
        }
    }

    public GameObject m_BGM_Prefab;

    //再生中のBGMオブジェクト
    GameObject m_BGMNow;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    //bgmを再生
    public void PlayBGM( AudioClip clip ) {
        //指定のBGMが再生中だったらなにもしない
        if( m_BGMNow && m_BGMNow.GetComponent<AudioSource>().clip == clip ) {
            return;
        }

        //再生中のBGMを破棄する
        if( m_BGMNow ) {
            Destroy( m_BGMNow );
        }

        var obj = Instantiate( m_BGM_Prefab );
        obj.transform.parent = this.transform;
        obj.transform.position = Vector3.zero;

        obj.GetComponent<BGM>().OnInstantiate( clip );

        m_BGMNow = obj;
    }
}
