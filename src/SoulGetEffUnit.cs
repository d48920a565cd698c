/*
 * Flies one particle from a randomly offset start point toward the hero, then deactivates it on
 * arrival. StartEffect sets the start point and the speed and runs MovePosCoroutine, which
 * re-reads the hero position every frame.
 */
using UnityEngine;
using System.Collections;

public class SoulGetEffUnit : BaseObject {

    public Transform m_heroPos;

    private Vector3 m_startPos;

    private Vector3 m_goalPos;

    private Vector3 m_nowPos;

    private float m_distance;

    private float m_speed;

    public void StartEffect( Vector3 startPos ){

        // A unit in flight has m_distance above 0 and ignores new starts; the value goes back to 0
        // on arrival.
        if( m_distance > 0f )return;

        m_startPos = startPos;

        // Each axis moves 0.6 to 1 unit either way; the sign depends on whether an integer from 0
        // to 99 is even.
        if( Random.Range( 0, 100 )%2==0)m_startPos.x += Random.Range( 0.6f ,1f);
        else m_startPos.x -= Random.Range( 0.6f ,1f);

        if( Random.Range( 0, 100 )%2==0)m_startPos.y += Random.Range( 0.6f ,1f);
        else m_startPos.y -= Random.Range( 0.6f ,1f);

        // Progress added per frame; at 0.03 the loop ends after 34 frames, when m_distance reaches
        // 1.02.
        m_speed = Random.Range( 0.02f, 0.06f );
        m_distance = 0f;

        StartCoroutine( MovePosCoroutine() );
    }

    IEnumerator MovePosCoroutine(){

        bool isLoop = true;
        while( isLoop ){
            yield return null;

            m_goalPos = m_heroPos.position;
            m_goalPos.y += 0.1f;

            // z is never written, so the unit sits at z 0.
            m_nowPos.x  = EnvValue.GetLinear( m_startPos.x, m_goalPos.x, m_distance );
            m_nowPos.y  = EnvValue.GetLinear( m_startPos.y, m_goalPos.y, m_distance );

            m_distance += m_speed;
            transform.position = m_nowPos;

            if( m_distance > 1f ){
                m_distance = 0f;
                isLoop = false;
                gameObject.SetActive( false );
            }
        }

    }
}
