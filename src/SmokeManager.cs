/*
 * Runs the smoke particle simulation. Spawned particles come from the shared pool and go into a
 * hot or a cool list. Each frame a compute step runs first, then a CPU step, and the lists are
 * handed to the renderer. Hot and cool smoke use separate inspector parameters and move in
 * opposite vertical directions. The m_IsHitBlock flags that drive splitting and sideways drift are
 * only cleared by this code.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

public class SmokeManager : MonoBehaviour {

    static SmokeManager m_Instance = null;
    public static SmokeManager Instance{
        get{
            if( !m_Instance ){
                m_Instance = FindObjectOfType<SmokeManager>();
            }
            return m_Instance;
        }
    }

    private SmokeRenderer m_Renderer;

    private SmokeCompute m_Compute;

    private List<SmokeData> m_HotSmoke;

    private List<SmokeData> m_CoolSmoke;

    private BlockDataList m_Block;

    private SmokeSwitchDataList m_SmokeSwitch;

    [Header("あついけむりのパーティクルパラメータ")]
    public SmokeParam m_HotSmokeParam;
    [Header("つめたいけむりのパーティクルパラメータ")]
    public SmokeParam m_CoolSmokeParam;

    private SmokeParam ToSmokeParam( SmokeType smokeType ){
        return ( smokeType == SmokeType.Hot ) ? m_HotSmokeParam  : m_CoolSmokeParam;
    }


    /// <summary>
    /// Takes a reset particle from the pool, places it with unit size and seeds its values from the
    /// parameters for its type; Start must have run first so the lists exist.
    /// </summary>
    public void Spawn( Vector3 pos , SmokeType smokeType ){
        var smoke = SmokePool.Instance.Alloc();
        smoke.m_Pos = pos;
        smoke.m_Size = Vector3.one;
        smoke.InitParticleParam( ToSmokeParam( smokeType ) );
        if( smokeType == SmokeType.Hot ){
            m_HotSmoke.Add( smoke );
        }else{
            m_CoolSmoke.Add( smoke );
        }
    }

    void Start(){
        m_Renderer = GetComponent<SmokeRenderer>();
        m_Compute = GetComponent<SmokeCompute>();
        m_HotSmoke = new List<SmokeData>();
        m_CoolSmoke = new List<SmokeData>();
        m_Block = new BlockDataList();
        m_SmokeSwitch = new SmokeSwitchDataList();
    }

    void Update(){

        // Block and switch data are refreshed before the dispatch so the compute step sees this
        // frame's state, and OnDispatchEnd runs only after it.
        m_Block.UpdateData();
        m_SmokeSwitch.UpdateData();

        //gpu処理
        m_Compute.Dispatch( m_HotSmoke , m_CoolSmoke , m_Block.m_Data , m_SmokeSwitch.m_Data );

        //スイッチ情報を更新
        m_SmokeSwitch.OnDispatchEnd();

        //cpu処理
        var sw = new Stopwatch();
        sw.Start();
        UpdateSmoke( m_HotSmoke  , SmokeType.Hot );
        UpdateSmoke( m_CoolSmoke , SmokeType.Cool );
        sw.Stop();

        // The renderer copies the lists into its GPU buffers, so this call must come after the CPU
        // step to draw this frame's positions and removals.
        m_Renderer.SetList( m_HotSmoke , m_CoolSmoke );
    }

    /// <summary>
    /// Ages, moves and splits each particle of one list, then returns flagged ones to the pool and
    /// removes them; new particles are gathered in a separate list because the list cannot change
    /// while foreach enumerates it.
    /// </summary>
    private void UpdateSmoke( List<SmokeData> smokeList , SmokeType smokeType ){

        var added = new List<SmokeData>();

        foreach( var p in smokeList ){

            if( p.m_IsDelete ) continue;

            //時間経過で消える
            p.m_LiveTimeNow -= Time.deltaTime;
            if( p.m_LiveTimeNow <= 0.0f ){
                p.m_IsDelete = true;
            }

            //現在時刻に紐づいてパーティクルパラメータを決める
            p.UpdateParticleParam( ToSmokeParam( smokeType ) );
            
            //障害物と接触したら横方向に分散
            if( p.m_Frame >= 3 && !p.m_IsHitBlockOld && p.m_IsHitBlock ){

                // On the first frame of contact, once the particle has lived at least three
                // frames, it is replaced by two copies that share its position, size and particle
                // values, one drifting at -1 and one at +1.
                for( int i = 0 ; i < 2 ; ++i ){
                    var q = SmokePool.Instance.Alloc();

                    q.m_Pos = p.m_Pos;
                    q.m_Size = p.m_Size;
                    q.m_Dir = ( i == 0 ) ? -1 : 1;
                    q.ImportParticleParam( p );

                    added.Add( q );
                }

                p.m_IsDelete = true;
            }

            //横方向移動
            if( p.m_IsHitBlock ){
                // While touching a block the particle slides sideways by speed times Dir;
                // otherwise hot smoke rises and cool smoke sinks, so speed 2 at 0.02 s per frame
                // moves 0.04 units.
                p.m_Pos.x += Time.deltaTime * p.m_Speed * p.m_Dir;
            }else{
                p.m_Pos.y += Time.deltaTime * p.m_Speed * ( ( smokeType == SmokeType.Hot ) ? 1 : -1 );
            }

            // The hit flag is cleared on every step and stays true only if it is set again before
            // the next one; keeping the old value makes the split fire only on the frame contact
            // begins.
            p.m_IsHitBlockOld = p.m_IsHitBlock;
            p.m_IsHitBlock = false;

            p.m_Frame ++;
        }

        //分散時に発生したパーティクルを追加
        foreach( var p in added ){
            // The copies join the list after the loop, so they are first moved on the next frame.
            smokeList.Add( p );
        }

        //削除フラグがついたパーティクルを、プールに返却
        foreach( var p in smokeList ){
            if( !p.m_IsDelete ) continue;
            // Release only marks the entry inactive; RemoveAll then drops it from the list, after
            // which Alloc can hand the same object out again.
            SmokePool.Instance.Release( p );
        }

        //削除フラグがついたパーティクルを削除
        smokeList.RemoveAll( p => p.m_IsDelete );
    }
}
