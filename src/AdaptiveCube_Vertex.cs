/*
 * Holds texture-mapping settings for a cube: a shared offset, scale and rotation, plus one Face
 * record for each of the six sides. Each Face starts with zero offset, unit scale and no rotation,
 * and it records which side it belongs to.
 */
using UnityEngine;

public class AdaptiveCube_Vertex : MonoBehaviour
{
	public float m_Rot;
	public Face m_Front		= new Face( FaceSide.Front );
	public Face m_Back		= new Face( FaceSide.Back );
	public Face m_Left		= new Face( FaceSide.Left );
	public Face m_Right		= new Face( FaceSide.Right );
	public Face m_Top		= new Face( FaceSide.Top );
	public Face m_Bottom	= new Face( FaceSide.Bottom );
	public Vector2 m_Offset = Vector2.zero;
	public Vector2 m_Scale = Vector2.one;

	/// <summary>
	/// Public so Unity still serializes it, but hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public Vector3 m_OldScale;
	
	public enum FaceSide
	{
		Front,
		Back,
		Left,
		Right,
		Top,
		Bottom
	}

	[System.Serializable]
	public class Face
	{
		public FaceSide m_Side;
		public Vector2 m_Offset;
		public Vector2 m_Scale;
		public float m_Rot;

		public Face(FaceSide side)
		{
			this.m_Side = side;
			this.m_Offset = Vector2.zero;
			this.m_Scale = Vector2.one;
			this.m_Rot = 0.0f;
		}
	}
}
