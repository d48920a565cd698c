/*
 * StartMove sets isStart, resets m_move and queues eight points, in which x switches sides between
 * about -3.5 and 3.7 while y climbs from -0.87 to 4.43. The coroutine only queues the points and
 * ends after one frame.
 */
using UnityEngine;
using System.Collections;

public class SEMoveSpiderLR : SEMoveBase{
	void Start(){
		InitMove ();
	}

	public override void StartMove(){
		isStart = true;
		StartCoroutine (ProcessPattern());
	}

	IEnumerator ProcessPattern(){
		m_move.InitMove ();
		
		m_move.AddMovePos (0.0f, -0.87f, 0.032f, 30, -0.0005f);
		
		m_move.AddMovePos (3.47f, -0.87f, 0.032f, 20, -0.0005f);
		m_move.AddMovePos (-3.13f, -0.01f, 0.032f, 20, -0.0005f);
		m_move.AddMovePos (3.71f, 1.3f, 0.032f, 20, -0.0005f);
		m_move.AddMovePos (-3.54f, 2.97f, 0.032f, 20, -0.0005f);
		m_move.AddMovePos (3.43f, 4.43f, 0.032f, 20, -0.0005f);
		
		m_move.AddMovePos (0.06f, 5.29f, 0.032f, 20, -0.0005f);
		
		m_move.AddMovePos (-0.32f, 1.96f, 0.032f, 20, -0.0005f);
		
		yield return null;
	}
}
