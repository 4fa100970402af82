using UnityEngine;

//スイッチが押されたときに差し替えるマテリアルテーブル
public class SmokeSwitchMaterial : MonoBehaviour {

    //差し替え予定のモデルに設定しておく
    //マテリアルのテーブルのどれに該当するか
    public int m_MaterialIndex;
}
