/*
 * Drives a boss that loops through three attack patterns and plays a staged explosion when it
 * dies. Start attaches the pattern and move components and queues patterns 3, 2 and 1 with their
 * frame lengths. StartBossFight launches ProcessPattern, which on each unpaused frame picks a new
 * pattern when m_isShoot is false and counts down the current one through the base class. Once
 * m_isDead is set, it runs the death steps instead. Pattern 2 plays a leaf effect for about 60
 * frames before its attack starts, and patterns 1 and 3 can end early once few bullets remain on
 * screen.
 */
using UnityEngine;
using System.Collections;

public class SEBoss3Head : SEBossBase {

	public MagicCircle m_magicCircle;
	private LeafEffectManager leafEffManager;

	private int m_shootFrame = 0;
	private int m_patternState = 0;
	private bool m_isLastPattern = false;
	private bool m_isPatternEffect = false;

	private EnemyMoverNew m_mover;
	private BossHP m_bossHp;
	private bool m_isCheckScreenBullet = false;

	private int m_patternEffectFrame = 0;
	// Use this for initialization
	void Start () {
		leafEffManager = GameObject.Find ("GameManager").GetComponent<LeafEffectManager>();
		gameObject.AddComponent<SEPattern3HeadFlower> ();
		gameObject.AddComponent<SEPattern3HeadFlower2> ();
		gameObject.AddComponent<SEPattern3HeadCircle> ();
		gameObject.AddComponent<SEMoveSpiderLR> ();
		AddPattern (3, 0, 600);
		AddPattern (2, 0, 600);
		AddPattern (1, 0, 700);
		m_bossHp = GameObject.Find ("BossHP").GetComponent<BossHP> ();
		m_mover = GetComponent<EnemyMoverNew> ();
	}

	public void SpawnNormalBoss(){
	}

	public void StartBossFight(){
		StartCoroutine (ProcessPattern ());
	}
	
	IEnumerator ProcessPattern(){
		while (true) {
			// Yields first, so nothing runs on the frame StartBossFight is called; while paused,
			// the loop keeps cycling without touching any state.
			yield return null;
			if (isPause) {
			} else {
				if (m_isDead == false) {
					if (m_isShoot == false) {
						SetPattern ();
					}
					if (!m_isPatternEffect) {
						CheckNextPattern ();
					} else {
						ProcessPatternEffect ();
					}
					// For flagged patterns, a cleared screen stops the attack and clears
					// m_isShoot, so SetPattern picks the next pattern on the following frame.
					if (m_isCheckScreenBullet) {
						if (CheckClearScreen ()) {
							m_attackPattern.StopPattern ();
							m_isShoot = false;
							m_waitFrame = 0;
						}
					}
				} else {
					ProcessDead ();
				}
			}
		}
	}

	/**
	 * 패턴 이펙트 처리
	 */ 
	void ProcessPatternEffect(){
		// After roughly 60 frames of the leaf effect, shows the magic circle and starts the
		// delayed attack and move; CheckNextPattern only resumes counting once m_isPatternEffect
		// is cleared.
		if (m_patternEffectFrame > 60) {
			m_magicCircle.StartMagicCircle(0.0f, 1.2f, 2.0f);
			m_patternEffectFrame = 0;
			m_isPatternEffect = false;
			StartAttackPattern();
		} else {
			m_patternEffectFrame++;
		}
	}

	/**
	 * 공격패턴 초기화
	 */
	void SetPattern(){
		// Wraps back to the first entry after the last, giving the order 3, 2, 1, 3 and so on.
		if (m_patternList.Count <= m_nowPatternIndex) {
			m_nowPatternIndex = 0;
		}
		if (m_attackPattern) {
			m_attackPattern.StopPattern();
		}
		if (m_movePattern) {
			m_movePattern = null;
		}
		// Reset for each pattern, so only patterns 1 and 3 turn the early clear-screen check back
		// on.
		m_isCheckScreenBullet = false;
		m_nowPattern = ((SPatternInfo)m_patternList[m_nowPatternIndex]);
		switch (m_nowPattern.attackPattern) {
		case 1:
			m_isCheckScreenBullet = true;
			m_attackPattern = GetComponent<SEPattern3HeadFlower>();
			break;
		case 2:
			m_isPatternEffect = true;
			m_attackPattern = GetComponent<SEPattern3HeadFlower2>();
			break;
		case 3:
			m_isCheckScreenBullet = true;
			m_attackPattern = GetComponent<SEPattern3HeadCircle>();
			break;
		}

		switch (m_nowPattern.movePattern) {
		case 1:
			m_movePattern = GetComponent<SEMoveSpiderLR>();
			m_movePattern.StartMove();
			break;
		}
		// Patterns without a lead-in stop the magic circle and start at once; pattern 2 starts the
		// leaf effect instead and leaves the attack to ProcessPatternEffect.
		if (!m_isPatternEffect) {
			m_magicCircle.StopMagicCircle();
			StartAttackPattern ();
		} else {
			leafEffManager.StartBulletPatternEffect (transform.position);
		}
		m_isShoot = true;
		m_nowPatternIndex ++;
	}

	//보스 사망
	void ProcessDead(){
		// Runs one step per frame: an explosion at the boss, another up and to the right after
		// more than 20 frames, and a third up and to the left after 20 more. The boss object is
		// then destroyed 3 seconds later, and steps 4 and 5 only idle. Each explosion object is
		// removed after 5 seconds.
		switch (m_deadStep) {
		case 0:
			bossExplosion = ((GameObject)Instantiate(explosion, transform.position, Quaternion.identity)).GetComponent<BossNormalExplosion>();
			bossExplosion.StartExplosion(transform.position);
			Destroy (bossExplosion.gameObject, 5.0f);
			m_deadStep ++;
			m_shootFrame = 0;
			break;
		case 1:
			if (m_shootFrame > 20) {
				bossExplosion = ((GameObject)Instantiate(explosion, new Vector3(transform.position.x + 1.0f, transform.position.y + 1.0f, transform.position.z), Quaternion.identity)).GetComponent<BossNormalExplosion>();
				bossExplosion.StartExplosion(transform.position);
				Destroy (bossExplosion.gameObject, 5.0f);
				m_deadStep ++;
				m_shootFrame = 0;
			}
			m_shootFrame++;
			break;
		case 2:
			if (m_shootFrame > 20) {
				bossExplosion = ((GameObject)Instantiate(explosion, new Vector3(transform.position.x - 1.0f, transform.position.y + 0.5f, transform.position.z), Quaternion.identity)).GetComponent<BossNormalExplosion>();
				bossExplosion.StartExplosion(transform.position);
				Destroy (bossExplosion.gameObject, 5.0f);
				m_deadStep ++;
			}
			m_shootFrame++;
			break;
		case 3:
			Destroy (gameObject, 3.0f);
			m_deadStep ++;
			break;
		case 4:
			m_deadStep ++;
			break;
		case 5:
			break;
		}
	}
}
