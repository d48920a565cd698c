/*
 * Base class for boss controllers, holding a looping list of patterns in which each entry pairs an
 * attack id and a move id with a frame length. It also keeps the current pattern components and
 * the pause and death flags. Subclasses fill the list with AddPattern and pick components from the
 * ids. They then use CheckNextPattern and CheckClearScreen to decide when m_isShoot drops to false
 * and the next pattern begins. OnPauseGame and OnResumeGame toggle pausing, and DeadBoss stops the
 * current pattern, hides pattern bullets and sets m_isDead.
 */
using UnityEngine;
using System.Collections;

public class SEBossBase : MonoBehaviour {
	protected BoxCollider2D m_collision;
	public GameObject explosion;

	public struct SPatternInfo
	{
		public int attackPattern;
		public int movePattern;
		public int waitFrame;
		public bool checkMoveEnd;
		public void Clear(){
			attackPattern = 0; movePattern = 0; checkMoveEnd = false;
			waitFrame = 0;
		}
	};

	protected BossNormalExplosion bossExplosion;

	protected SEPatternBase m_attackPattern;
	protected SEMoveBase m_movePattern;
	protected SPatternInfo m_nowPattern;
	protected BulletManager m_bulletManager;
	protected bool isPause = false;
	protected bool isStart = false;

	protected bool m_isShoot = false;
	protected int m_nowPatternIndex = 0;
	protected int m_waitFrame;
	protected int m_deadStep;
	protected bool m_isDead = false;
	protected bool m_isCheckScreen = false;

	/// <summary>
	/// Holds SPatternInfo structs boxed in an ArrayList, so readers must cast entries back to
	/// SPatternInfo.
	/// </summary>
	protected ArrayList m_patternList = new ArrayList ();

	protected virtual void AddPattern(int attackPattern, int movePattern, int waitFrame, bool checkMoveEnd = false){
		SPatternInfo pattern;
		pattern.attackPattern = attackPattern;
		pattern.movePattern = movePattern;
		pattern.waitFrame = waitFrame;
		pattern.checkMoveEnd = checkMoveEnd;
		m_patternList.Add (pattern);
	}

	void OnPauseGame(){
		isPause = true;
	}
	void OnResumeGame(){
		isPause = false;
	}

	public void DeadBoss(){
		// Later calls return here, so the stop and the bullet hide happen only once.
		if (m_isDead) {
			return;
		}
		StopAttackPattern ();
		if (!m_bulletManager) {
			m_bulletManager = GameObject.Find ("GameManager").GetComponent<BulletManager> ();
		}
		m_bulletManager.HideBullet (BULLET_ARRAY.PATTERN);
		m_isDead = true;
	}

	protected virtual void CheckNextPattern(){
		// With checkMoveEnd set, frames count only after the move pattern reports its end, which
		// requires m_movePattern to be set. With a waitFrame of 600, m_isShoot clears on the 601st
		// call, and the counter is left at 1 rather than 0.
		if (m_nowPattern.checkMoveEnd) {
			if(m_movePattern.IsMoveEnd()) {
				if(m_nowPattern.waitFrame <= m_waitFrame){
					m_isShoot = false;
					m_waitFrame = 0;
				}
				m_waitFrame ++;
			}
		} else {
			if(m_nowPattern.waitFrame <= m_waitFrame){
				m_isShoot = false;
				m_waitFrame = 0;
			}
			m_waitFrame ++;
		}
	}

	protected virtual bool CheckClearScreen(){
		// No early clear happens until half the wait has counted, e.g. 300 frames of a 600-frame
		// pattern; after that, fewer than 30 SEBullet objects in the scene counts as cleared.
		if (m_nowPattern.waitFrame * 0.5 > m_waitFrame) {
			return false;
		}
		Object[] bullets = FindObjectsOfType (typeof(SEBullet));
		if (bullets.Length < 30) {
			return true;
		}
		return false;
	}

	protected void StartAttackPattern(){
		if (m_attackPattern) {
			m_attackPattern.StartPattern();
		}
		if (m_movePattern) {
			m_movePattern.StartMove();
		}
	}

	protected void  StopAttackPattern(){
		if (m_attackPattern) {
			m_attackPattern.StopPattern();
		}
		if (m_movePattern) {
			m_movePattern.StopMove();
		}
	}
}
