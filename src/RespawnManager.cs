/*
 * Spawns the player at the current area's checkpoint and, after that, restarts the scene whenever
 * the player is gone. Update waits out stage select and then watches ObjectManager's player list.
 * The first time the list is empty it spawns a player. Any later empty list calls InGame.Restart,
 * which reloads the scene and with it a fresh copy of this flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class RespawnManager : MonoBehaviour
{
    [Header("プレイヤーのプレハブ。")]
    public GameObject m_PlayerPrefab;



    /// <summary>
    /// Set after the first spawn, so any later empty player list counts as the player being lost.
    /// </summary>
    private bool m_IsSpawnedPlayer_ByLoadScene;



    //----------------------------------------
    // シングルトン

    private static RespawnManager m_Instance = null;
    public static RespawnManager Instance
    {
        get
        {
            if( !m_Instance )
            {
                m_Instance = FindObjectOfType<RespawnManager>();
            }

            return m_Instance;
        }
    }



    //----------------------------------------

	void Start()
    {
    }



	void Update()
    {
        if( InGame.Instance.m_State == InGame.State.StageSelect ){ return; }

        if( ObjectManager.Instance.m_Player.Count == 0 )
        {
            if( !m_IsSpawnedPlayer_ByLoadScene )
            {
                Respawn();
            }
            else
            {
                InGame.Instance.Restart();
            }
        }
	}



    //----------------------------------------

    void Respawn()
    {
        GameObject player = Instantiate( m_PlayerPrefab );
        player.transform.position = GetRespawnPos();

        m_IsSpawnedPlayer_ByLoadScene = true;
    }

    Vector3 GetRespawnPos()
    {
        foreach( Entry_CheckPoint point in ObjectManager.Instance.m_CheckPoint )
        {
            if( point.m_CheckPoint.m_Area == AreaManager.Instance.m_AreaNow )
            {
                // The first checkpoint in the current area wins. The spawn point is that
                // checkpoint's position plus its offset.
                return point.transform.position + point.m_CheckPoint.m_SpawnOffset;
            }
        }

        Debug.LogErrorFormat( "RespawnManager::GetRespawnPos() Invalid AreaNow: {0}", AreaManager.Instance.m_AreaNow );
        // If no checkpoint matches the area, an error is logged and the player spawns at the world
        // origin.
        return Vector3.zero;
    }
}
