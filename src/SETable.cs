/*
 * Holds the game's sound-effect entries, set in the Inspector and grouped for UI, fire, player,
 * both enemy kinds, smoke switch, checkpoint and gems; these are the AudioEntry values that
 * SEManager's play methods take.
 */
using UnityEngine;

public class SETable : MonoBehaviour {

    static SETable m_Instance = null;
    public static SETable Instance
    {
        get
        {
            // The first access searches the scene and caches the result. If no SETable exists, the
            // value stays null and the search runs again on the next access. Unity's bool check
            // also treats a destroyed object as false, so a destroyed table is searched for again.
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType<SETable>();
            }
            return m_Instance;
        }
    }

    [Header("簡単に差し替えられるように、他のクラスはこのクラス経由でAudioClipを取得する。")]

    [Header("UI")]
    public AudioEntry m_UI_MoveCursor;  // （カーソル移動）
    public AudioEntry m_UI_Decide;      // （決定）
    public AudioEntry m_UI_Cancel;      // （キャンセル）
    public AudioEntry m_UI_PauseEnter;  // （ポーズ画面になる）
    public AudioEntry m_UI_PauseExit;   // （ポーズ画面から出る）


    [Header("炎")]
    public AudioEntry m_FireEnter; // （触れた）
    public AudioEntry m_FireStay;  // （触れている）


    [Header("プレイヤー")]
    public AudioEntry m_Player_Walk;   // （歩き）
    public AudioEntry m_Player_Jump;   // （ジャンプ）
    public AudioEntry m_Player_Land;   // （着地）
    public AudioEntry m_Player_Damage; // （ダメージ）


    [Header("あつい敵")]
    public AudioEntry m_HotEnemy_Walk;      // （歩き）
    public AudioEntry m_HotEnemy_Spawn;     // （スポーン）
    public AudioEntry m_HotEnemy_Explosion; // （爆発）
    

    [Header("つめたい敵")]
    public AudioEntry m_CoolEnemy_Walk;      // （歩き）
    public AudioEntry m_CoolEnemy_Spawn;     // （スポーン）
    public AudioEntry m_CoolEnemy_Explosion; // （爆発）


    [Header("けむりスイッチ")]
    public AudioEntry m_SmokeSwitch_Rotate; // （回転）


    [Header("チェックポイント")]
    public AudioEntry m_CheckPoint; // （到達）


    [Header("宝石")]
    public AudioEntry m_Gem_Get;     // （取得）
    public AudioEntry m_Gem_GemHint; // （宝石マップ）
}
