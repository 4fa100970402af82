/*
 * Draws up to InstanceNow points procedurally with a material built from the assigned shader. It
 * reads per-point positions from a GPU buffer filled once at Start with random values. The buffer
 * is released when the component is destroyed.
 */
using System.Runtime.InteropServices;
using UnityEngine;

//--------------------------------------------------
// ■宝石を複数描画するクラス（GL編、使ってない）
//--------------------------------------------------
public class ManyMeshesRenderer : MonoBehaviour
{
	public int          InstanceMax       = 10000;
	public int          InstanceNow       = 100;
	public Shader       shader;
	public Texture      tex;
	private Material    material;
	private ComputeBuffer buffer;

	void Start ()
	{
		material = new Material( shader );

		InitializeComputeBuffer();
	}


	void OnDestroy()
	{
		// Releases the buffer on destroy, so it stays while the renderer is switched off.
		buffer.Release();
	}


	void InitializeComputeBuffer()
	{
		// The stride is the marshalled size of ManyData, one Vector3 (12 bytes), and the buffer
		// holds InstanceMax elements.
		buffer = new ComputeBuffer( InstanceMax, Marshal.SizeOf( typeof( ManyData ) ) );
		var data = new ManyData[ buffer.count ];

		for( int i = 0 ; i < buffer.count ; i ++ )
		{
			// Each position lies in the cube from -10 to 10 on every axis.
			data[i] = new ManyData( new Vector3(Random.Range(-10.0f, 10.0f), Random.Range(-10.0f, 10.0f), Random.Range(-10.0f, 10.0f)) );
		}

		buffer.SetData(data);
	}

	void OnRenderObject()
	{
		// The names _Tex and _Buffer must match the shader's property names.
		material.SetTexture("_Tex", tex);
		material.SetBuffer("_Buffer", buffer);
		material.SetPass(0);

		// The count is capped by the buffer size. For example, InstanceNow 100 with 10000 elements
		// draws 100 points.
		Graphics.DrawProcedural(MeshTopology.Points, Mathf.Min(InstanceNow, buffer.count));
	}


	struct ManyData
	{
		public Vector3 m_Pos;

		public ManyData(Vector3 pos)
		{
			this.m_Pos  = pos;
		}
	}
}
