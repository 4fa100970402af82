/*
 * Holds the scene's music clips as inspector-set fields, so other classes fetch clips through the
 * lazily found Instance instead of referencing audio assets directly.
 */
using UnityEngine;

//BGMの定義を作っておいて、ゲームオブジェクトから参照するようにする。
public class BGMTable : MonoBehaviour {
    static BGMTable m_Instance = null;
    public static BGMTable Instance {
        get {
            if( !m_Instance ) {
                m_Instance = FindObjectOfType<BGMTable>();
            }
            return m_Instance;
        }
    }

    [Header("簡単に差し替えられるように、他のクラスはこのクラス経由でAudioClipを取得する。")]
    //タイトル画面
    public AudioClip m_Title;
    //セレクト
    public AudioClip m_StageSelect;
    //ゲーム間
    public AudioClip m_Field_Hot;
    public AudioClip m_Field_Normal;
    public AudioClip m_Field_Cold;
    //エンディング
    public AudioClip m_Ending;
}
