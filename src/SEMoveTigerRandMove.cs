/*
 * StartMove sets isStart, resets m_move and queues one AddRandMove call with 480 instead of fixed
 * points.
 */
using UnityEngine;
using System.Collections;

public class SEMoveTigerRandMove : SEMoveBase {

	void Start(){
		InitMove ();
	}
	
	public override void StartMove(){
		isStart = true;
		StartCoroutine (ProcessPattern());
	}
	
	IEnumerator ProcessPattern(){
		m_move.InitMove ();		
		m_move.AddRandMove (480);
		
		yield return null;
	}
}
