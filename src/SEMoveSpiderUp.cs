/*
 * StartMove sets isStart, resets m_move and queues the single point (-0.27, 4.23) on it.
 */
using UnityEngine;
using System.Collections;

public class SEMoveSpiderUp : SEMoveBase {

	void Start(){
		InitMove ();
	}
	
	public override void StartMove(){
		isStart = true;
		StartCoroutine (ProcessPattern());
	}
	
	IEnumerator ProcessPattern(){
		m_move.InitMove ();
		m_move.AddMovePos (-0.27f, 4.23f, 0.01f, 30,0.0f);
		
		yield return null;
	}
}
