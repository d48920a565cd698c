using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the boss move patterns. A subclass calls InitMove() from its Start() and, in StartMove(),
/// lays a route on m_move, the boss's own EnemyMoverNew, so every move pattern of a boss drives
/// the same mover.
/// </summary>
public class SEMoveBase : MonoBehaviour {

	protected EnemyMoverNew m_move;
	protected bool isStart = false;

	protected void InitMove(){
		m_move = GetComponent<EnemyMoverNew> ();
	}

	public virtual void StartMove(){
		isStart = true;
	}

	public void StopMove(){
		isStart = false;
		StopAllCoroutines ();
		m_move.StopMove ();
	}

	// 全ての移動先に着いたか
	public bool IsMoveEnd(){
		return m_move.IsMoveEnd ();
	}
}
