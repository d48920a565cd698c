/*
 * StartMove resets m_move and queues five points. Because (-0.48, 4.17) appears twice, the path
 * goes back there before ending at (0.24, 1.04).
 */
using UnityEngine;
using System.Collections;

public class SEMoveSpiderTop : SEMoveBase{

	void Start(){
		InitMove ();
	}
	
	public override void StartMove(){
		isStart = true;
		StartCoroutine (ProcessPattern());
	}
	
	IEnumerator ProcessPattern(){
		m_move.InitMove ();
		m_move.AddMovePos (-2.92f, 2.82f, 0.05f, 10,-0.0013f);
		m_move.AddMovePos (-0.48f, 4.17f, 0.05f, 10,-0.0013f);
		m_move.AddMovePos (3.088f, 2.465f, 0.05f, 10,-0.0013f);
		m_move.AddMovePos (-0.48f, 4.17f, 0.05f, 10,-0.0013f);
		m_move.AddMovePos (0.24f, 1.04f, 0.05f, 10,-0.0013f);
		
		yield return null;
	}
}
