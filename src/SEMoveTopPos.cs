/*
 * StartMove resets m_move and queues two nearly identical points, (-0.13, 3.56) then (-0.13,
 * 3.55), each with 0 as the fourth argument.
 */
using UnityEngine;
using System.Collections;

public class SEMoveTopPos : SEMoveBase {

	void Start(){
		InitMove ();
	}
	
	public override void StartMove(){
		isStart = true;
		StartCoroutine (ProcessPattern());
	}
	
	IEnumerator ProcessPattern(){
		m_move.InitMove ();
		m_move.AddMovePos (-0.13f, 3.56f, 0.032f, 0, -0.0005f);
		m_move.AddMovePos (-0.13f, 3.55f, 0.032f, 0, -0.0005f);
		
		yield return null;
	}
}
