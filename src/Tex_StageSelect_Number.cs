/*
 * Displays one decimal digit of the total collected gem count, which is recounted from save data
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Tex_StageSelect_Number : MonoBehaviour
{
    public enum Keta
    {
        One,
        Ten,
    }

    public Keta m_Keta;

    public Texture[] m_Num;

    RawImage m_RawImage;

    void Start()
    {
        m_RawImage = GetComponent<RawImage>();
    }

    void Update()
    {
        int nowGetCount = SaveData.Instance.m_GemState.Count( p => p == true );
        // For 23 gems, One gives 3 and Ten gives 2, and that digit indexes m_Num.
        int num = ( m_Keta == Keta.One ) ? ( nowGetCount % 10 ) : ( nowGetCount / 10 );
        m_RawImage.texture = m_Num[ num ];
    }
}
