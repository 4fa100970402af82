/*
 * Runs the smoke collision tests on the GPU each time Dispatch is called. Hot and cool smoke,
 * blocks and smoke switches come in as lists, while players, enemies and the gems of the current
 * area are read from ObjectManager. All of them are packed into fixed-size ComputeBuffers, nine
 * compute kernels test pairs of those sets, and the results are copied back into the same objects.
 * Each CSData_ struct is the GPU-side copy of one kind of object, and each CSBuffer_ class owns
 * one ComputeBuffer plus a reusable CPU array of those structs. Start must run InitBuffer on every
 * buffer before Dispatch, and OnDestroy releases them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices; // データサイズ取得に必要。
using UnityEngine;
using System.Linq;
using System.Diagnostics;

// 煙たちの.xをSmokeDataから、.xをSmokeDataに渡す構造体。順序は、C# <-> HLSL間で同じでないといけない。
public struct CSData_Smoke // SmokeData
{
    public Vector3 m_Pos;
    public Vector3 m_Size;
    public float m_LiveTimeNow;
    public float m_Speed;

    // C# <-> HLSLのbool型互換性がない。
    public int m_IsHitBlock;
    public int m_IsHitBlockOld;

    public int m_Frame;
    public int m_Dir;
    public int m_IsDelete;

    // C#のbool型とHLSLのbool型は互換性がない。…shaderなど大量データを送るときはintを使う。
    public void Import(SmokeData data)
    {
        this.m_Pos = data.m_Pos;
        this.m_Size = data.m_Size;
        this.m_LiveTimeNow = data.m_LiveTimeNow;
        this.m_Speed = data.m_Speed;

        this.m_IsHitBlock = data.m_IsHitBlock ? 1 : 0;
        this.m_IsHitBlockOld = data.m_IsHitBlockOld ? 1 : 0;

        this.m_Frame = data.m_Frame;
        this.m_Dir = data.m_Dir;
        this.m_IsDelete = data.m_IsDelete ? 1 : 0;
    }

    /// <summary>
    /// Writes the GPU results into the given SmokeData, including any position, size, timer or flag
    /// the kernels changed.
    /// </summary>
    public void Export(SmokeData data)
    {
        data.m_Pos = this.m_Pos;
        data.m_Size = this.m_Size;
        data.m_LiveTimeNow = this.m_LiveTimeNow;
        data.m_Speed = this.m_Speed;
        
        data.m_IsHitBlock = this.m_IsHitBlock != 0;
        data.m_IsHitBlockOld = this.m_IsHitBlockOld != 0;

        data.m_Frame = this.m_Frame;
        data.m_Dir = this.m_Dir;
        data.m_IsDelete = this.m_IsDelete != 0;
    }
}

public struct CSData_Block // BlockData
{
    public Vector3 m_Pos;
    public Vector3 m_Size;

    public void Import(BlockData data)
    {
        this.m_Pos = data.m_Pos;
        this.m_Size = data.m_Size;
    }

    public void Export(BlockData data)
    {
        data.m_Pos = this.m_Pos;
        data.m_Size = this.m_Size;
    }
}

public struct CSData_SmokeSwitch // SmokeSwitchData
{
    public Vector3 m_Pos;
    public Vector3 m_Size;
    public int m_IsHitSmoke;

    public void Import(SmokeSwitchData data)
    {
        this.m_Pos = data.m_Pos;
        this.m_Size = data.m_Size;
        // The hit flag is cleared on every upload, so after readback it only reports contact found
        // during the latest dispatch.
        this.m_IsHitSmoke = 0;
    }

    public void Export(SmokeSwitchData data)
    {
        data.m_Pos = this.m_Pos;
        data.m_Size = this.m_Size;
        data.m_IsHitSmoke = this.m_IsHitSmoke != 0;
    }
}

/// <summary>
/// Has no Export, so player and enemy data only ever travels to the GPU and is never read back.
/// </summary>
public struct CSData_Object // ReadObjectData
{
    public Vector3 m_Pos;
    public Vector3 m_Size;

    public void Import(Transform trans, GridSize gridSize)
    {
        this.m_Pos = trans.position;
        this.m_Size = gridSize.m_Size;
    }
}

public struct CSData_Gem // GemData
{
    public Vector3 m_Pos;
    public Vector3 m_Size;
    public int m_IsHitSmoke;

    public void Import(Transform trans, GridSize gridSize)
    {
        this.m_Pos = trans.position;
        this.m_Size = gridSize.m_Size;
        this.m_IsHitSmoke = 0;
    }

    /// <summary>
    /// Besides position and size, the hit result is written through the ref argument into the
    /// caller's own flag field.
    /// </summary>
    public void Export(Transform trans, GridSize gridSize, ref bool isHitSmoke)
    {
        trans.position = this.m_Pos;
        gridSize.m_Size = this.m_Size;

        isHitSmoke = this.m_IsHitSmoke != 0;
    }
}

[System.Serializable]
public class CSBuffer_Smoke
{
    /// <summary>
    /// Stays null until InitBuffer runs; Import, Export and Release all assume it exists.
    /// </summary>
    public ComputeBuffer m_Buffer;

    private CSData_Smoke[] m_Data;
    /// <summary>
    /// Number of live entries from the last Import, never above m_Max; entries past it in m_Data
    /// keep older values.
    /// </summary>
    public int m_Now;
    /// <summary>
    /// Capacity, fixed once InitBuffer has sized the GPU buffer and the CPU array from it.
    /// </summary>
    public int m_Max = 10000; // コンストラクタで入れようと思ったら、[System.Serializable]を付けているとなぜか動かないみたい。

    public void InitBuffer()
    {
        m_Buffer = new ComputeBuffer(m_Max, Marshal.SizeOf(typeof(CSData_Smoke)));

        // The CPU array matches the GPU buffer in length so that SetData and GetData always move
        // the whole buffer.
        m_Data = new CSData_Smoke[m_Buffer.count];
        for (int i = 0; i < m_Buffer.count; i++)
        {
            m_Data[i] = new CSData_Smoke();
        }

        // GPU上のバッファを初期化。
        m_Buffer.SetData(m_Data);
    }

    public void Release()
    {
        m_Buffer.Release();
    }

    public void Import(List<SmokeData> list)
    {
        // A list of 12000 smokes gives m_Now = 10000, and the extra 2000 are neither sent nor
        // written back.
        m_Now = Mathf.Min(list.Count, m_Max);

        int i = 0;
        foreach (SmokeData p in list)
        {
            if (i >= m_Max) break;
            m_Data[i++].Import(p);
        }

        // The whole array is uploaded, including stale entries past m_Now.
        m_Buffer.SetData(m_Data);
    }

    public void Export(List<SmokeData> list)
    {
        // Reads the whole buffer back into the CPU array. This waits until the GPU work has
        // finished, which stalls the frame.
        m_Buffer.GetData(m_Data);

        // Index i maps back to list[i], so the list must keep the order and at least the length it
        // had at Import.
        for (int i = 0; i < m_Now; i++)
        {
            m_Data[i].Export(list[i]);
        }
    }
}

[System.Serializable]
public class CSBuffer_Block
{
    public ComputeBuffer m_Buffer;

    private CSData_Block[] m_Data;
    public int m_Now;
    public int m_Max = 10000;

    public void InitBuffer()
    {
        m_Buffer = new ComputeBuffer(m_Max, Marshal.SizeOf(typeof(CSData_Block)));

        m_Data = new CSData_Block[m_Buffer.count];
        for (int i = 0; i < m_Buffer.count; i++)
        {
            m_Data[i] = new CSData_Block();
        }

        // GPU上のバッファを初期化。
        m_Buffer.SetData(m_Data);
    }

    public void Release()
    {
        m_Buffer.Release();
    }

    public void Import(List<BlockData> list)
    {
        m_Now = Mathf.Min(list.Count, m_Max);

        int i = 0;
        foreach (BlockData p in list)
        {
            if (i >= m_Max) break;
            m_Data[i++].Import(p);
        }

        m_Buffer.SetData(m_Data);
    }

    public void Export(List<BlockData> list)
    {
        m_Buffer.GetData(m_Data);

        for (int i = 0; i < m_Now; i++)
        {
            m_Data[i].Export(list[i]);
        }
    }
}

[System.Serializable]
public class CSBuffer_SmokeSwitch
{
    public ComputeBuffer m_Buffer;

    private CSData_SmokeSwitch[] m_Data;
    public int m_Now;
    public int m_Max = 10000;

    public void InitBuffer()
    {
        m_Buffer = new ComputeBuffer(m_Max, Marshal.SizeOf(typeof(CSData_SmokeSwitch)));

        m_Data = new CSData_SmokeSwitch[m_Buffer.count];
        for (int i = 0; i < m_Buffer.count; i++)
        {
            m_Data[i] = new CSData_SmokeSwitch();
        }

        // GPU上のバッファを初期化。
        m_Buffer.SetData(m_Data);
    }

    public void Release()
    {
        m_Buffer.Release();
    }

    public void Import(List<SmokeSwitchData> list)
    {
        m_Now = Mathf.Min(list.Count, m_Max);

        int i = 0;
        foreach (SmokeSwitchData p in list)
        {
            if (i >= m_Max) break;
            m_Data[i++].Import(p);
        }

        m_Buffer.SetData(m_Data);
    }

    public void Export(List<SmokeSwitchData> list)
    {
        m_Buffer.GetData(m_Data);

        for (int i = 0; i < m_Now; i++)
        {
            m_Data[i].Export(list[i]);
        }
    }
}

[System.Serializable]
public class CSBuffer_Object
{
    public ComputeBuffer m_Buffer;

    private CSData_Object[] m_Data;
    public int m_Now;
    public int m_Max = 10000;

    public void InitBuffer()
    {
        m_Buffer = new ComputeBuffer(m_Max, Marshal.SizeOf(typeof(CSData_Object)));

        m_Data = new CSData_Object[m_Buffer.count];
        for (int i = 0; i < m_Buffer.count; i++)
        {
            m_Data[i] = new CSData_Object();
        }

        // GPU上のバッファを初期化。
        m_Buffer.SetData(m_Data);
    }

    public void Release()
    {
        m_Buffer.Release();
    }

    /// <summary>
    /// Packs the players first and the hot enemies right after them, for example 2 players and 5
    /// hot enemies fill indices 0 to 6 and give m_Now = 7.
    /// </summary>
    public void ImportHotObj()
    {
        ObjectManager p = ObjectManager.Instance;
        m_Now = Mathf.Min(p.m_Player.Count + p.m_HotEnemy.Count, m_Max);

        int i = 0;

        foreach (Entry_Player entry in p.m_Player)
        {
            if (i >= m_Max) break;
            m_Data[i++].Import(entry.transform, entry.m_GridSize);
        }
        foreach (Entry_HotEnemy entry in p.m_HotEnemy)
        {
            if (i >= m_Max) break;
            m_Data[i++].Import(entry.transform, entry.m_GridSize);
        }

        m_Buffer.SetData(m_Data);
    }

    /// <summary>
    /// Fills the buffer with the cool enemies only; SmokeCompute uses a separate CSBuffer_Object
    /// instance for these.
    /// </summary>
    public void ImportCoolObj()
    {
        ObjectManager p = ObjectManager.Instance;
        m_Now = Mathf.Min(p.m_CoolEnemy.Count, m_Max);

        int i = 0;

        foreach(Entry_CoolEnemy entry in p.m_CoolEnemy)
        {
            if (i >= m_Max) break;
            m_Data[i++].Import(entry.transform, entry.m_GridSize);
        }

        m_Buffer.SetData(m_Data);
    }
}

[System.Serializable]
public class CSBuffer_Gem
{
    public ComputeBuffer m_Buffer;

    private CSData_Gem[] m_Data;
    public int m_Now;
    public int m_Max = 10000;

    public void InitBuffer()
    {
        m_Buffer = new ComputeBuffer(m_Max, Marshal.SizeOf(typeof(CSData_Gem)));

        m_Data = new CSData_Gem[m_Buffer.count];
        for (int i = 0; i < m_Buffer.count; i++)
        {
            m_Data[i] = new CSData_Gem();
        }

        // GPU上のバッファを初期化。
        m_Buffer.SetData(m_Data);
    }

    public void Release()
    {
        m_Buffer.Release();
    }

    public void Import()
    {
        ObjectManager p = ObjectManager.Instance;
        // Counts only the gems and hints whose area is the current one, gems first, then hints.
        int suu = p.m_Gem.Count(t => t.m_Gem.m_Area == AreaManager.Instance.m_AreaNow);
        suu += p.m_GemHint.Count(t => t.m_GemHint.m_Gem.m_Area == AreaManager.Instance.m_AreaNow);
        m_Now = Mathf.Min(suu, m_Max);

        int i = 0;
        foreach (Entry_Gem entry in p.m_Gem)
        {
            if (i >= m_Max) break;
            // Gems from other areas are skipped without taking a slot, so the packed indices cover
            // only the current area.
            if (entry.m_Gem.m_Area != AreaManager.Instance.m_AreaNow) continue;
            m_Data[i++].Import(entry.transform, entry.m_GridSize);
        }
        foreach (Entry_GemHint entry in p.m_GemHint)
        {
            if (i >= m_Max) break;
            if (entry.m_GemHint.m_Gem.m_Area != AreaManager.Instance.m_AreaNow) continue;
            m_Data[i++].Import(entry.transform, entry.m_GridSize);
        }

        m_Buffer.SetData(m_Data);
    }

    /// <summary>
    /// Must walk the same lists with the same area filter and order as Import, so that slot i maps
    /// back to the object uploaded there; if the current area or either list changes in between,
    /// the results go to the wrong objects.
    /// </summary>
    public void Export()
    {
        ObjectManager p = ObjectManager.Instance;
        m_Buffer.GetData(m_Data);

        int i = 0;
        foreach (Entry_Gem entry in p.m_Gem)
        {
            if (i >= m_Max) break;
            if (entry.m_Gem.m_Area != AreaManager.Instance.m_AreaNow) continue;
            m_Data[i++].Export(entry.transform, entry.m_GridSize, ref entry.m_Gem.m_IsHitSmoke);
        }
        foreach (Entry_GemHint entry in p.m_GemHint)
        {
            if (i >= m_Max) break;
            if (entry.m_GemHint.m_Gem.m_Area != AreaManager.Instance.m_AreaNow) continue;
            // A hint's hit result is written into its own flag, not into the flag of the gem it
            // refers to.
            m_Data[i++].Export(entry.transform, entry.m_GridSize, ref entry.m_GemHint.m_IsHitSmoke);
        }
    }
}

public class SmokeCompute : MonoBehaviour
{
    public ComputeShader m_CS;

    private int m_Kernel_HotSmokeToBlock;
    private int m_Kernel_CoolSmokeToBlock;
    private int m_Kernel_HotSmokeToCoolSmoke;
    private int m_Kernel_HotSmokeToSmokeSwitch;
    private int m_Kernel_CoolSmokeToSmokeSwitch;
    private int m_Kernel_HotSmokeToCoolObj;
    private int m_Kernel_CoolSmokeToHotObj;
    private int m_Kernel_HotSmokeToGem;
    private int m_Kernel_CoolSmokeToGem;

    public CSBuffer_Smoke m_HotSmoke;
    public CSBuffer_Smoke m_CoolSmoke;
    public CSBuffer_Block m_Block;
    public CSBuffer_SmokeSwitch m_SmokeSwitch;
    public CSBuffer_Object m_HotObj;
    public CSBuffer_Object m_CoolObj;
    public CSBuffer_Gem m_Gem;

    void Start()
    {
        // カーネル（処理関数）番号を求める。
        m_Kernel_HotSmokeToBlock = m_CS.FindKernel("HotSmokeToBlock");
        m_Kernel_CoolSmokeToBlock = m_CS.FindKernel("CoolSmokeToBlock");
        m_Kernel_HotSmokeToCoolSmoke = m_CS.FindKernel("HotSmokeToCoolSmoke");
        m_Kernel_HotSmokeToSmokeSwitch = m_CS.FindKernel("HotSmokeToSmokeSwitch");
        m_Kernel_CoolSmokeToSmokeSwitch = m_CS.FindKernel("CoolSmokeToSmokeSwitch");
        m_Kernel_HotSmokeToCoolObj = m_CS.FindKernel("HotSmokeToCoolObj");
        m_Kernel_CoolSmokeToHotObj = m_CS.FindKernel("CoolSmokeToHotObj");
        m_Kernel_HotSmokeToGem = m_CS.FindKernel("HotSmokeToGem");
        m_Kernel_CoolSmokeToGem = m_CS.FindKernel("CoolSmokeToGem");

        m_HotSmoke.InitBuffer();
        m_CoolSmoke.InitBuffer();
        m_Block.InitBuffer();
        m_SmokeSwitch.InitBuffer();
        m_HotObj.InitBuffer();
        m_CoolObj.InitBuffer();
        m_Gem.InitBuffer();
    }

    // バッファは破棄した時点で削除する。
    void OnDestroy()
    {
        // ComputeBuffers are GPU allocations and must be released explicitly. OnDestroy pairs with
        // the allocation in Start, so a compute switched off and on again keeps its buffers.
        m_HotSmoke.Release();
        m_CoolSmoke.Release();
        m_Block.Release();
        m_SmokeSwitch.Release();
        m_HotObj.Release();
        m_CoolObj.Release();
        m_Gem.Release();
    }

    // 今回は結果がない。
    public void Dispatch(List<SmokeData> hotSmoke, List<SmokeData> coolSmoke, List<BlockData> block, List<SmokeSwitchData> smokeSwitch)
    {
        Stopwatch sw = new Stopwatch();
        sw.Start();

        // C#側の情報を、GPU側に送る。
        m_HotSmoke.Import(hotSmoke);
        m_CoolSmoke.Import(coolSmoke);
        m_Block.Import(block);
        m_SmokeSwitch.Import(smokeSwitch);
        m_HotObj.ImportHotObj();
        m_CoolObj.ImportCoolObj();
        m_Gem.Import();

        // 実行する回数（≒件数）を送る。
        m_CS.SetInt("HotSmokeSuu", m_HotSmoke.m_Now);
        m_CS.SetInt("CoolSmokeSuu", m_CoolSmoke.m_Now);
        m_CS.SetInt("BlockSuu", m_Block.m_Now);
        m_CS.SetInt("SmokeSwitchSuu", m_SmokeSwitch.m_Now);
        m_CS.SetInt("HotObjSuu", m_HotObj.m_Now);
        m_CS.SetInt("CoolObjSuu", m_CoolObj.m_Now);
        m_CS.SetInt("GemSuu", m_Gem.m_Now);

        // 実行！ //m_HotSmoke, m_CoolSmokeごと。
        m_CS.SetBuffer(m_Kernel_HotSmokeToBlock, "HotSmoke", m_HotSmoke.m_Buffer);
        m_CS.SetBuffer(m_Kernel_HotSmokeToBlock, "Block", m_Block.m_Buffer);
        m_CS.Dispatch(m_Kernel_HotSmokeToBlock, m_HotSmoke.m_Now / 100 + 1, m_Block.m_Now / 10 + 1, 1); // なぜかクラッシュするので、いったん１つは回しておく。
        m_CS.SetBuffer(m_Kernel_CoolSmokeToBlock, "CoolSmoke", m_CoolSmoke.m_Buffer);
        m_CS.SetBuffer(m_Kernel_CoolSmokeToBlock, "Block", m_Block.m_Buffer);
        m_CS.Dispatch(m_Kernel_CoolSmokeToBlock, m_CoolSmoke.m_Now / 100 + 1, m_Block.m_Now / 10 + 1, 1); // なぜかクラッシュするので、いったん１つは回しておく。

        // Cool smoke is bound as the second set here, so a test can change both kinds of smoke;
        // both are read back after all nine kernels have run.
        m_CS.SetBuffer(m_Kernel_HotSmokeToCoolSmoke, "HotSmoke", m_HotSmoke.m_Buffer);
        m_CS.SetBuffer(m_Kernel_HotSmokeToCoolSmoke, "CoolSmoke", m_CoolSmoke.m_Buffer);
        m_CS.Dispatch(m_Kernel_HotSmokeToCoolSmoke, m_HotSmoke.m_Now / 100 + 1, m_CoolSmoke.m_Now / 10 + 1, 1);
        m_CS.SetBuffer(m_Kernel_HotSmokeToSmokeSwitch, "HotSmoke", m_HotSmoke.m_Buffer);
        m_CS.SetBuffer(m_Kernel_HotSmokeToSmokeSwitch, "SmokeSwitch", m_SmokeSwitch.m_Buffer);
        m_CS.Dispatch(m_Kernel_HotSmokeToSmokeSwitch, m_HotSmoke.m_Now / 100 + 1, m_SmokeSwitch.m_Now / 10 + 1, 1);
        m_CS.SetBuffer(m_Kernel_CoolSmokeToSmokeSwitch, "CoolSmoke", m_CoolSmoke.m_Buffer);
        m_CS.SetBuffer(m_Kernel_CoolSmokeToSmokeSwitch, "SmokeSwitch", m_SmokeSwitch.m_Buffer);
        m_CS.Dispatch(m_Kernel_CoolSmokeToSmokeSwitch, m_CoolSmoke.m_Now / 100 + 1, m_SmokeSwitch.m_Now / 10 + 1, 1);
        m_CS.SetBuffer(m_Kernel_HotSmokeToCoolObj, "HotSmoke", m_HotSmoke.m_Buffer);
        m_CS.SetBuffer(m_Kernel_HotSmokeToCoolObj, "CoolObj", m_CoolObj.m_Buffer);
        m_CS.Dispatch(m_Kernel_HotSmokeToCoolObj, m_HotSmoke.m_Now / 100 + 1, m_CoolObj.m_Now / 10 + 1, 1);
        m_CS.SetBuffer(m_Kernel_CoolSmokeToHotObj, "CoolSmoke", m_CoolSmoke.m_Buffer);
        m_CS.SetBuffer(m_Kernel_CoolSmokeToHotObj, "HotObj", m_HotObj.m_Buffer);
        m_CS.Dispatch(m_Kernel_CoolSmokeToHotObj, m_CoolSmoke.m_Now / 100 + 1, m_HotObj.m_Now / 10 + 1, 1);
        m_CS.SetBuffer(m_Kernel_HotSmokeToGem, "HotSmoke", m_HotSmoke.m_Buffer);
        m_CS.SetBuffer(m_Kernel_HotSmokeToGem, "Gem", m_Gem.m_Buffer);
        m_CS.Dispatch(m_Kernel_HotSmokeToGem, m_HotSmoke.m_Now / 100 + 1, m_Gem.m_Now / 10 + 1, 1);
        m_CS.SetBuffer(m_Kernel_CoolSmokeToGem, "CoolSmoke", m_CoolSmoke.m_Buffer);
        m_CS.SetBuffer(m_Kernel_CoolSmokeToGem, "Gem", m_Gem.m_Buffer);
        m_CS.Dispatch(m_Kernel_CoolSmokeToGem, m_CoolSmoke.m_Now / 100 + 1, m_Gem.m_Now / 10 + 1, 1);

        // 処理結果を、C#側のclassがもってる変数に代入する。
        Stopwatch swa = new Stopwatch();
        swa.Start();

        // Readback happens only after every kernel has been dispatched, so each buffer holds the
        // combined effect of all the passes that used it.
        m_HotSmoke.Export(hotSmoke);
        m_CoolSmoke.Export(coolSmoke);
        m_Block.Export(block);
        m_SmokeSwitch.Export(smokeSwitch);
        m_Gem.Export();

        swa.Stop();


        sw.Stop();
    }
}
