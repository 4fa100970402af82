/*
 * Animates one property of this object between two vectors over m_TimeMax seconds. Each frame,
 * UpdateTime moves m_TimeNow by the frame time, scaled by the active or inactive speed and signed
 * by the direction, and applies the loop rule at either end. Update then turns the clamped ratio
 * into an eased weight and writes the blend of start and end to the target.
 */
using UnityEngine;

// 指定のオブジェクトの座標・回転・大きさ・光の強弱を変化させる.
public class Tween : MonoBehaviour
{

	// ループの種類.
	public enum LoopType {
		NoLoop,		// ループしない。
		Loop,		// ループ再生。
		PingPong,	// 往復運動。
	}

	// ターゲットの種類。
	public enum TargetType {
		Pos,		// いどう
		Rot,		// かいてん
		LocalPos,	// いどう（ローカル）
		LocalRot,	// かいてん（ローカル）
		LocalScale,	// おおきさ
		Emissive,	// 光の強弱。
	}

	// 時間の進み方。
	public enum TimeDir
	{	
		Plus,	// プラス。
		Minus,	// マイナス。
	}



	[Header("動作中か。（電源が入っているか）")]
	public bool m_IsActive;
	[Header("Active/NoActiveのときに時間が進む速さ。ループフラグと組み合わると、色々な動き方を表現できる。")]
	public float m_ActiveSpeed = 1.0f;				// Active/NoActiveのときに時間が進む速さ。ループフラグと組み合わると、色々な動き方を表現できる。
	/// <summary>
	/// This speed is used while m_IsActive is false; 0 freezes the tween and a negative value runs
	/// it backwards.
	/// </summary>
	public float m_NoActiveSpeed;

	[Header("現在の時間の進行方向（プラス or マイナス）。")]
	public TimeDir m_TimeDir = TimeDir.Plus;		// 現在の時間の進行方向（プラス or マイナス）。
	[Header("時間（秒）。現在の時間を0以外で初期化しても大丈夫（途中から始めても大丈夫、ということ）。")]
	public float m_TimeMax = 1.0f;					// 時間（秒）。現在の時間を0以外で初期化しても大丈夫（途中から始めても大丈夫、ということ）。
	public float m_TimeNow = 0;

	[Header("デバッグ表示用。カーブのx。0から1。")]
	public float m_Rate;							// デバッグ表示用。カーブのx。0から1。

	[Header("Easing関数。")]
	public EaseType m_EaseType = EaseType.Linear;	// Easing関数。
	[Header("ループの種類。")]
	public LoopType m_LoopType;						// ループの種類。

	[Header("変更するターゲット。")]
	public TargetType m_TargetType;					// 変更するターゲット。

	[Header("始点/終点のベクトル。")]
	public Vector3 m_VectorStart = Vector3.zero;	// 始点/終点のベクトル。
	public Vector3 m_VectorEnd = Vector3.zero;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		DebugGraph graph = GetComponent<DebugGraph>();

		if (graph)
		{
			// Samples the curve at 100 points, from 0 up to 0.99, for the debug graph.
			for (int i = 0; i < 100; i++)
			{
				float rate = i / 100f;
				float tt = Easing.Ease(m_EaseType, rate);

				graph.m_Data.Add(tt);
			}
		}
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update() 
	{
		// 時間の更新。
		UpdateTime();

		// ０から１のレート。
		m_Rate = Mathf.Clamp01(m_TimeNow / m_TimeMax);

		// イージング値の取得。
		float tt = Easing.Ease(m_EaseType, m_Rate);

		// ベクトルの更新。
		Vector3 v = m_VectorStart * (1f - tt) + m_VectorEnd * (tt);
		// For example, start (0,0,0), end (0,2,0) and a rate of 0.25 give (0,0.5,0) with Linear
		// and (0,0.125,0) with InQuad.
		SetVector(v);
	}

	// 時間の更新。
	void UpdateTime()
	{
		// 時間の進み方。
		float dTime = Time.deltaTime;
		dTime *= m_IsActive ? m_ActiveSpeed : m_NoActiveSpeed;
		dTime *= m_TimeDir == TimeDir.Plus ? +1 : -1;
		m_TimeNow += dTime;

		// 一定時間が経過した、もしくはする前の処理。

		// 再生しているとき。
		if (dTime >= 0)
		{
			if (m_TimeNow > m_TimeMax)
			{
				switch (m_LoopType) {

					// このアニメーションでとまる。
					case LoopType.NoLoop: {
						m_TimeNow = m_TimeMax;
						break;
					}

					// ループになる。今のアニメーションが終わったら、最初に戻る。
					// （つまり、ずっとアニメーションが続いているように見える）
					case LoopType.Loop: {
						// Time wraps to the start without carrying the overshoot.
						m_TimeNow = 0;
						break;
					}

					// ループになる。始点と終点を幾度となく往復する。
					case LoopType.PingPong: {
						// The overshoot is dropped: with m_TimeMax 1, m_TimeNow 0.98 and a step of
						// 0.05, time becomes 1, and the next frame counts down from there.
						m_TimeNow = m_TimeMax;

						// 足す方と引く方を入れ替える。
						m_TimeDir = m_TimeDir == TimeDir.Plus ? TimeDir.Minus : TimeDir.Plus;
						break;
					}
				}
			}
		}
		// 巻き戻ししている場合。
		else if (m_TimeNow < 0)
		{
			// This mirrors the forward branch; Loop wraps to m_TimeMax here, so a rewinding tween
			// repeats from the end.
			switch (m_LoopType)
			{
				// このアニメーションでとまる。
				case LoopType.NoLoop:
				{
					m_TimeNow = 0;
					break;
				}

				// ループになる。今のアニメーションが終わったら、一番最初に戻る。
				// （つまり、ずっとアニメーションが続いているように見える）
				case LoopType.Loop:
				{
					m_TimeNow = m_TimeMax;
					break;
				}

				// ループになる。始点と終点を幾度となく往復する。
				case LoopType.PingPong:
				{
					m_TimeNow = 0;

					// 足す方と引く方を入れ替える。
					m_TimeDir = m_TimeDir == TimeDir.Plus ? TimeDir.Minus : TimeDir.Plus;
					break;
				}
			}
		}
	}

	// ターゲットの変更。
	void SetVector(Vector3 v)
	{
		switch(m_TargetType) {
			case TargetType.Pos: {		// いどう.
				transform.position = v;
				break;
			}
			case TargetType.Rot: {		// かいてん.
				// Euler angles are blended per component, so going from 0 to 360 on y makes a full
				// turn rather than none.
				transform.rotation = Quaternion.Euler(v);
				break;
			}
			case TargetType.LocalPos: {	// いどう（ローカル）.
				transform.localPosition = v;
				break;
			}
			case TargetType.LocalRot: {	// かいてん（ローカル）.
				transform.localRotation = Quaternion.Euler(v);
				break;
			}
			case TargetType.LocalScale: {	// おおきさ.
				transform.localScale = v;
				break;
			}
			case TargetType.Emissive: {	// 光の強弱。
				Material m = GetComponentInChildren<Renderer>().material;
				m.EnableKeyword("_EMISSION");
				// The vector's x, y and z become the red, green and blue emission values on the
				// material of the first renderer found on this object or its children.
				m.SetColor("_EmissionColor", new Color(v.x, v.y, v.z));
				break;
			}
		}
	}
}
