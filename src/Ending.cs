/*
 * Ending-scene controller: it returns to the Title scene when the decide key is pressed, and
 * requests the ending music through the shared BGM manager.
 */
using UnityEngine;

public class Ending : MonoBehaviour
{
    //----------------------------------------
    // シングルトン

    private static Ending m_Instance = null;
    public static Ending Instance
    {
        get
        {
            if( !m_Instance )
            {
                m_Instance = FindObjectOfType<Ending>();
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
        if( MenuInput.GetKeyDown( MenuInput.Key.Decide ) )
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene( "Title" );
        }



        // Requested every frame in Update rather than once in Start.
        BGMManager.Instance.PlayBGM( BGMTable.Instance.m_Ending );
	}
}
