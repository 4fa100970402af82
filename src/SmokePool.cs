/*
 * Creates a fixed array of smoke particles in Start and hands them out by their active flag. The
 * search starts either at index zero or at the last index handed out, wrapping around. A debug
 * switch skips the pool and returns new objects. Release only clears the flag.
 */
using UnityEngine;

public class SmokePool : MonoBehaviour {

    static SmokePool m_Instance = null;
    public static SmokePool Instance
    {
        get
        {
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType<SmokePool>();
            }

            return m_Instance;
        }
    }

    [Header("デバッグモード。trueならプールを使わずにnewを使う。")]
    public bool m_NO_USE_POOL;

    SmokeData[] m_Pool = null;

    public int m_InstanceMax = 10000;

    [Header("リングバッファのために、最後に返したindexをキャッシュする。デバッグ用に表示する。")]
    public int m_IndexCache;

    [Header("リングバッファを使うかどうか。")]
    public bool m_USE_RING_BUFFER = true;
    
    void Start () {
        // m_InstanceMax is read only here, so changing it after Start does not resize the pool.
        m_Pool = new SmokeData[m_InstanceMax];
        for( int i = 0 ; i < m_Pool.Length ; ++i ){
            m_Pool[i] = new SmokeData();
        }

        foreach( var p in m_Pool ){
            p.m_IsActive = false;
        }
    }
    
    void Update () {
    }

    /// <summary>
    /// Every path calls OnAlloc and sets the active flag before returning; when no slot is inactive
    /// it throws instead of growing the pool.
    /// </summary>
    public SmokeData Alloc(){

        if( m_NO_USE_POOL ){
            var tmp = new SmokeData();
            tmp.OnAlloc();
            tmp.m_IsActive = true;
            return tmp;
        }

        if( !m_USE_RING_BUFFER ){

            for( int i = 0 ; i < m_Pool.Length ; ++i ){
                var o = m_Pool[i];
                if(!o.m_IsActive){
                    o.OnAlloc();
                    o.m_IsActive = true;
                    return o;
                }
            }
        }else{
            // Ring search: with 10 slots and a cache of 7 it tries slots 7 to 9 first, then 0 to
            // 6, so each slot is checked once.
            for( int i = m_IndexCache ; i < m_Pool.Length ; ++i ){
                var o = m_Pool[i];
                if(!o.m_IsActive){
                    o.OnAlloc();
                    o.m_IsActive = true;
                    m_IndexCache = i;
                    return o;
                }
            }

            for( int i = 0 ; i < m_IndexCache ; ++i ){
                var o = m_Pool[i];
                if(!o.m_IsActive){
                    o.OnAlloc();
                    o.m_IsActive = true;
                    m_IndexCache = i;
                    return o;
                }
            }
        }

        throw new UnityException( "SmokePool::Alloc() Allocation Failed." );
    }

    public void Release( SmokeData obj ){
        obj.m_IsActive = false;
    }
}
