/*
 * Holds the full state of one smoke particle. OnAlloc resets it to defaults when it is taken into
 * use. InitParticleParam then draws random starting values from a SmokeParam, or
 * ImportParticleParam copies them from another particle. UpdateParticleParam then recomputes size
 * factor, rotation and color each frame from how much of the particle's life has passed.
 */
using UnityEngine;

public class SmokeData
{
	public bool m_IsActive;

	public Vector3 m_Pos;
	public Vector3 m_Size;
	public float m_LiveTimeNow;
	public float m_Speed;

	public bool m_IsHitBlock;
	public bool m_IsHitBlockOld;
	public int m_Frame;

	public int m_Dir;

	public bool m_IsDelete;

	public float m_DrawSize;
	public float m_DrawSizeFactor;
	public float m_DrawSizeFactor_Start;
	public float m_DrawSizeFactor_End;
	public float m_DrawSizeFactor_Rate;

	public float m_Rot;
	public float m_RotSpeed;
	public Color m_Color;

	public int m_TexGrid;

	public void OnAlloc(){
		m_IsActive = true;
		m_Pos = Vector3.zero;
		m_Size = Vector3.zero;
		m_LiveTimeNow = 100;
		m_Speed = 4;
		m_IsHitBlock = false;
		// The old hit flag starts true while the current one starts false, so the two differ right
		// after allocation.
		m_IsHitBlockOld = true;
		m_Frame = 0;
		m_Dir = -1;
		m_IsDelete = false;
		m_DrawSize = 1;
		m_DrawSizeFactor = 1;
		m_DrawSizeFactor_Start = 1;
		m_DrawSizeFactor_End = 1;
		m_DrawSizeFactor_Rate = 0;
		m_Rot = 0;
		m_RotSpeed = 0;
		m_Color = Color.white;
		m_TexGrid = 0;
	}

	/// <summary>
	/// パーティクルの各種パラメータをSmokeParamから代入する
	/// </summary>
	public void InitParticleParam(SmokeParam param){
		// 消える時間
		m_LiveTimeNow = param.LiveTime;

		// 速度
		m_Speed = Random.Range(param.m_SpeedMin, param.m_SpeedMax);


		// パーティクルのサイズ
		m_DrawSize = Random.Range(param.m_DrawSizeMin, param.m_DrawSizeMax);
		// The factor restarts at 1 rather than at the drawn Start value; the next
		// UpdateParticleParam replaces it.
		m_DrawSizeFactor = 1;
		m_DrawSizeFactor_Start = Random.Range(param.m_DrawSizeFactor_StartMin, param.m_DrawSizeFactor_StartMax);
		m_DrawSizeFactor_End = Random.Range(param.m_DrawSizeFactor_EndMin, param.m_DrawSizeFactor_EndMax);
		// This rate stays fixed for the particle's life and sets where it sits between the Min and
		// Max curves in curve mode.
		m_DrawSizeFactor_Rate = Random.Range(0.0f, 1.0f);

		// 回転
		m_Rot = Random.Range(param.m_RotMin, param.m_RotMax);
		m_RotSpeed = Random.Range(param.m_RotSpeedMin, param.m_RotSpeedMax);

		// 色
		m_Color = param.m_ColorOverLifeTime.Evaluate(0);

		// 画像の種類
		m_TexGrid = Random.Range(0, param.m_TexGridSuu);

	}

	/// <summary>
	/// パーティクルの各種パラメータをSmokeDataからコピーする
	/// </summary>
	public void ImportParticleParam(SmokeData from){
		// 消える時間
		m_LiveTimeNow = from.m_LiveTimeNow;

		// 速度
		m_Speed = from.m_Speed;


		// パーティクルのサイズ
		m_DrawSize = from.m_DrawSize;
		m_DrawSizeFactor = from.m_DrawSizeFactor;
		m_DrawSizeFactor_Start = from.m_DrawSizeFactor_Start;
		m_DrawSizeFactor_End = from.m_DrawSizeFactor_End;
		m_DrawSizeFactor_Rate = from.m_DrawSizeFactor_Rate;

		// 回転
		m_Rot = from.m_Rot;
		m_RotSpeed = from.m_RotSpeed;

		// 色
		m_Color = from.m_Color;

		// 画像
		m_TexGrid = from.m_TexGrid;

	}

	/// <summary>
	/// 毎フレームの更新で、パーティクルのパラメータはSmokeParamを使って計算する場合には、ここで計算する
	/// </summary>
	public void UpdateParticleParam(SmokeParam param){
		// Normalized age rises from 0 to 1 as m_LiveTimeNow falls from LiveTime to 0, e.g.
		// LiveTime 3 and 2.25 left gives 1 - 0.75 = 0.25; the clamp keeps it in range if the
		// remaining time goes negative or exceeds LiveTime.
		float t_NowLiveTime = 1.0f - Mathf.Clamp01(m_LiveTimeNow / param.LiveTime);

		if (param.m_DrawSizeFactor_IsUseCurve) {
			// 現在のサイズ係数を計算
			m_DrawSizeFactor = Blend.Linear(m_DrawSizeFactor_Rate, 
				param.m_DrawSizeFactor_CurveMin.Evaluate(t_NowLiveTime), 
				param.m_DrawSizeFactor_CurveMax.Evaluate(t_NowLiveTime));
		} else {
			// 現在のサイズ係数を計算
			m_DrawSizeFactor = Blend.Linear(t_NowLiveTime, m_DrawSizeFactor_Start, m_DrawSizeFactor_End);
		}

		// Rotation speed is in degrees per second, so scaling by frame time keeps the turn rate
		// independent of frame rate; the angle is never wrapped.
		m_Rot += m_RotSpeed * Time.deltaTime;

		m_Color = param.m_ColorOverLifeTime.Evaluate(t_NowLiveTime);

	}

}
