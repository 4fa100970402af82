/*
 * Creates sound-effect objects from prefabs. One-shot 2D and 3D effects go under this manager,
 * which survives scene loads. Looping 3D effects go under the caller's transform and are returned
 * to the caller. Only one manager is kept, and callers reach it through Instance.
 */
using UnityEngine;

/// <summary>
/// 色んな効果音を鳴らすためのスクリプト。
/// シーンをまたいでも生存する。
/// </summary>
public class SEManager : MonoBehaviour {

    // シーンをまたいでも一つのインスタンスを共有する。
    public static SEManager Instance { get; private set; }


    public GameObject m_SEOneShot2D_Prefab;  // 2Dのワンショット再生(UIなど)
    public GameObject m_SEOneShot3D_Prefab;  // 3Dのワンショット再生（大きいサウンドをシーンの中央で etc...）
    public GameObject m_SELoop3D_Prefab;     // 3Dのループ再生


	void Awake () {

        // 既にインスタンスがあったら削除。
        if( Instance != null )
        {
            // A later copy destroys itself, so Instance keeps pointing at the first manager and
            // the effects under it.
            Destroy( gameObject );
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
	}
	
    void Start()
    {
    }
	void Update () {
	
	}

    //-------------------------------------------
    // OneShot2D
    //-------------------------------------------
    public void PlayOneShot2D( AudioEntry entry )
    {
        // プレハブから生成。
        GameObject se = Instantiate(m_SEOneShot2D_Prefab);
        se.transform.parent = transform;  // シーンをまたいでも生存させるため、実行時ヒエラルキーを汚さない。
        se.transform.position = Vector3.zero;

        // クリップとボリュームを設定して再生。
        se.GetComponent<SEOneShot>().OnInstantiate(entry.m_Clip, entry.m_Volume );
    }

    //-------------------------------------------
    // OneShot3D
    //-------------------------------------------
    public void PlayOneShot3D(AudioEntry entry, Vector3 pos)
    {
        // プレハブから生成。
        GameObject se = Instantiate(m_SEOneShot3D_Prefab);
        se.transform.parent = transform;  // シーンをまたいでも生存させるため、実行時ヒエラルキーを汚さない。
        se.transform.position = pos;

        // クリップとボリュームを設定して再生。
        se.GetComponent<SEOneShot>().OnInstantiate(entry.m_Clip, entry.m_Volume);
    }

    //-------------------------------------------
    // Loop3D
    //-------------------------------------------
    public GameObject AllocLoop3D(AudioEntry entry, Transform parent, bool active = false)
    {
        // プレハブから生成。
        GameObject se = Instantiate(m_SELoop3D_Prefab);
        // Unlike the one-shots, the loop sits under the caller's transform, so it follows that
        // object and is destroyed with it; a zero localPosition puts it at the parent's origin.
        se.transform.parent = parent;
        se.transform.localPosition = Vector3.zero;
        // Starts inactive unless the caller asks otherwise; the caller switches the returned
        // object on or off.
        se.SetActive(active);

        // クリップとボリュームを設定。
        se.GetComponent<SELoop>().OnInstantiate( entry.m_Clip, entry.m_Volume );

        return se;
    }
}
