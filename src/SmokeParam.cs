/*
 * Inspector settings for smoke particles, read by SmokeData. Each Min/Max pair is a range that
 * every particle draws its own value from once at start, while LiveTime, the size curves and the
 * color gradient are sampled every frame against the particle's normalized age.
 */
using UnityEngine;

[System.Serializable]
public class SmokeParam
{
	[Header("消えるまでの時間（秒）")]
	public float LiveTime = 3;

	[Header("速さ。（秒速）")]
	public float m_SpeedMin = 1;
	public float m_SpeedMax = 1;

	[Header("パーティクルのサイズ（描画用）。")]
	public float m_DrawSizeMin = 1;
	public float m_DrawSizeMax = 1;

	[Header("パーティクルのサイズ係数。線形補間のStart/Endの範囲。")]
	public float m_DrawSizeFactor_StartMin = 1;
	public float m_DrawSizeFactor_StartMax = 1;
	public float m_DrawSizeFactor_EndMin = 1;
	public float m_DrawSizeFactor_EndMax = 1;

	[Header("パーティクルのサイズ係数の計算に、AnimationCurveを使うかどうか。")]
	public bool m_DrawSizeFactor_IsUseCurve = true;

	[Header("パーティクルのサイズ係数のカーブ。MinカーブとMaxカーブの間を線形補間する。xは0から1。")]
	public AnimationCurve m_DrawSizeFactor_CurveMin;
	public AnimationCurve m_DrawSizeFactor_CurveMax;


	[Header("回転角度の初期値の範囲。（Degree）")]
	public float m_RotMin;
	public float m_RotMax;

	[Header("回転速度の範囲。（秒速、Degree）")]
	public float m_RotSpeedMin;
	public float m_RotSpeedMax;

	[Header("ライフタイムと色のカーブ。")]
	public Gradient m_ColorOverLifeTime;

	/// <summary>
	/// The integer Random.Range excludes its upper bound, so frames 0 to m_TexGridSuu - 1 are
	/// chosen; the default of 1 always gives frame 0.
	/// </summary>
	[Header("画像のコマ数。")]
	public int m_TexGridSuu = 1;

}
