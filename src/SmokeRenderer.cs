/*
 * Draws hot and cool smoke as points from two GPU buffers. Each frame the particle lists are
 * flattened into fixed-size structs and uploaded. One procedural draw per buffer then uses a
 * shared material, and its texture, buffer and grid count are swapped between the two draws.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[System.Serializable]
public class SRBuffer{
    /// <summary>
    /// Marshal.SizeOf of this struct gives the buffer stride, so adding, removing or retyping
    /// fields changes the layout the buffer holds.
    /// </summary>
    private struct ManyData{
        public Vector3      m_Pos;
        public float        m_DrawScale;
        public Matrix4x4    m_Rot;
		public Vector4		m_Color;
		public int			m_TexGrid;

		public void Import( SmokeData data ) {
			m_Pos = data.m_Pos;
			m_DrawScale = data.m_DrawSize * data.m_DrawSizeFactor;
			MatrixExt.SetRotateZ_Degree( ref m_Rot , data.m_Rot );
			m_Color = data.m_Color;
			m_TexGrid = data.m_TexGrid;
		}
    }

	public ComputeBuffer		m_Buffer;
	private ManyData[]			m_Data;

	public int					m_Now;
	public Texture              m_Tex;
	public int					m_Max = 10000;

	public void InitBuffer() {
		m_Buffer = new ComputeBuffer( m_Max , Marshal.SizeOf( typeof( ManyData ) ) );
		m_Data = new ManyData[m_Buffer.count];
		for(int i=0 ; i<m_Buffer.count ; i++){
			m_Data[i] = new ManyData();
		}
		m_Buffer.SetData( m_Data );
	}

	public void Release() {
		m_Buffer.Release();
	}

	public void Import( List<SmokeData> smoke ) {
		// Only the first m_Max particles are copied, so 12000 particles with m_Max 10000 draws
		// 10000; the whole array is uploaded, but only m_Now points are drawn, so older entries
		// past it are ignored.
		m_Now = Mathf.Min( m_Max , smoke.Count );
		for( int i=0 ; i<m_Now ; i++ ) {
			m_Data[i].Import( smoke[i] );
		}
		m_Buffer.SetData( m_Data );
	}
}

public class SmokeRenderer : MonoBehaviour {

	public Shader		m_Shader;
	private Material					m_Material;

	public SRBuffer m_HotSmoke;
	public SRBuffer m_CoolSmoke;

	void Start () {
		m_Material = new Material( m_Shader );
		m_HotSmoke.InitBuffer();
		m_CoolSmoke.InitBuffer();
	}
	
	void OnDestroy () {
		m_HotSmoke.Release();
		m_CoolSmoke.Release();
	}

	public void SetList( List<SmokeData> hotSmoke , List<SmokeData> coolSmoke ) {
		m_HotSmoke.Import( hotSmoke );
		m_CoolSmoke.Import( coolSmoke );
	}

	void OnRenderObject () {
		// Both draws read the grid count from SmokeManager's parameters, so that instance must
		// exist while rendering.
		m_Material.SetTexture( "_Tex" , m_HotSmoke.m_Tex );
		m_Material.SetBuffer( "_Buffer" , m_HotSmoke.m_Buffer );
		m_Material.SetInt("TexGridSuu" , SmokeManager.Instance.m_HotSmokeParam.m_TexGridSuu);
		m_Material.SetPass( 0 );
		Graphics.DrawProcedural( MeshTopology.Points , m_HotSmoke.m_Now );

		m_Material.SetTexture( "_Tex" , m_CoolSmoke.m_Tex );
		m_Material.SetBuffer( "_Buffer" , m_CoolSmoke.m_Buffer );
		m_Material.SetInt("TexGridSuu" , SmokeManager.Instance.m_CoolSmokeParam.m_TexGridSuu);
		m_Material.SetPass( 0 );
		Graphics.DrawProcedural( MeshTopology.Points , m_CoolSmoke.m_Now );
	}
}
