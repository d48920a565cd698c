/*
 * StartMove resets m_move and queues ten points. The four-point loop (0.06, 5.29), (-1.61, 5.42),
 * (-0.52, 4.71), (1.66, 4.88) runs twice, goes back to (0.06, 5.29), and then ends lower at (0.16,
 * 1.90).
 */
using UnityEngine;
using System.Collections;

public class SEMvoeTigerUpMove : SEMoveBase {

	void Start(){
		InitMove ();
	}
	
	public override void StartMove(){
		isStart = true;
		StartCoroutine (ProcessPattern());
	}
	
	IEnumerator ProcessPattern(){
		m_move.InitMove ();		
		m_move.AddMovePos (0.06f, 5.29f, 0.032f,0,-0.0005f);		
		m_move.AddMovePos (-1.61f, 5.42f, 0.032f,0,-0.0005f);		
		m_move.AddMovePos (-0.52f, 4.71f, 0.032f,0,-0.0005f);		
		m_move.AddMovePos (1.66f, 4.88f, 0.032f,0,-0.0005f);
		m_move.AddMovePos (0.06f, 5.29f, 0.032f,0,-0.0005f);		
		m_move.AddMovePos (-1.61f, 5.42f, 0.032f,0,-0.0005f);		
		m_move.AddMovePos (-0.52f, 4.71f, 0.032f,0,-0.0005f);		
		m_move.AddMovePos (1.66f, 4.88f, 0.032f,0,-0.0005f);
		m_move.AddMovePos (0.06f, 5.29f, 0.032f,0,-0.0005f);		
		m_move.AddMovePos (0.16f, 1.90f, 0.032f,0,-0.0005f);

		yield return null;
	}
}
