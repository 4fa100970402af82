/*
 * Starts one iTween animation on this object in Start, chosen by m_TweenType, using the
 * inspector's vector, easing, loop type, local flag, duration and delay. MoveTo passes the whole
 * vector as a position. The other five types pass its x, y and z separately through TweenXYZ.
 * iTween.Init runs before any tween is started.
 */
using UnityEngine;
using System.Collections;

public class MyTween : MonoBehaviour
{
	public TweenType	m_TweenType;
	public iTween.LoopType m_LoopType;
	public iTween.EaseType m_EaseType = iTween.EaseType.easeInOutExpo;
	public Vector3		m_Vector = Vector3.one;
	public float		m_Time = 1.0f;
	public bool			m_IsLocal = false;
	public float		m_Delay	= 0.0f;

	void Start()
	{
		iTween.Init(this.gameObject);

		switch(m_TweenType)
		{
		case TweenType.MoveTo:		TweenMoveTo(); break;
		case TweenType.RotateTo:	TweenRotateTo(); break;
		case TweenType.ScaleTo:		TweenScaleTo(); break;
		case TweenType.MoveBy:		TweenMoveBy(); break;
		case TweenType.RotateBy:	TweenRotateBy(); break;
		case TweenType.ScaleBy:		TweenScaleBy(); break;
		}
	}

	/// <summary>
	/// Takes the iTween function to call, so one hash layout serves rotate, scale and move-by.
	/// </summary>
	void TweenXYZ(System.Action<GameObject,Hashtable> func)
	{
		func(gameObject,iTween.Hash(
			"x",m_Vector.x,"y",m_Vector.y,"z",m_Vector.z,
			"EaseType",m_EaseType,"LoopType", m_LoopType,
			"IsLocal",m_IsLocal, "Time",m_Time, "Delay",m_Delay
			));
	}

	void TweenMoveTo()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"Position",m_Vector, "EaseType",m_EaseType, "LoopType", m_LoopType,
			"IsLocal",m_IsLocal, "Time",m_Time, "Delay",m_Delay
		));
	}
	void TweenRotateTo()	{	TweenXYZ(iTween.RotateTo);	}
	void TweenScaleTo()		{	TweenXYZ(iTween.ScaleTo);	}
	void TweenMoveBy()		{	TweenXYZ(iTween.MoveBy);	}
	void TweenRotateBy()	{	TweenXYZ(iTween.RotateBy);	}
	void TweenScaleBy()		{	TweenXYZ(iTween.ScaleBy);	}
}
