/*
 * Calls SmokeManager.Spawn at this object's position every Interval seconds while enabled; the
 * single enumerator created in Awake is started on enable and stopped on disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmokeSpawner : MonoBehaviour {

    public SmokeType m_SmokeType;

    IEnumerator m_Coroutine;

    [Header("出現間隔（秒）")]
    [SerializeField]
    private float Interval = 0.5f;
    
    void Awake(){
        m_Coroutine = Spawn();
    }

    void OnEnable () {
        StartCoroutine( m_Coroutine );
	}

    private void OnDisable() {
        StopCoroutine( m_Coroutine );
    }

    IEnumerator Spawn(){
        while( true ){
            yield return new WaitForSeconds( Interval );
            SmokeManager.Instance.Spawn( transform.position , m_SmokeType );
        }
    }
}
