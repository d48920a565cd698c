/*
 * Controls an awakened boss that loops through five attack patterns, with a one-frame gap between
 * patterns and a lead-in effect before most of them. Start attaches the attack and move components
 * and queues the pattern list. StartBossFight launches ProcessPattern, which chooses patterns and
 * counts their frames through the base class. Update handles pausing, ends a pattern early when
 * the screen clears and, on death, stops the pattern loop and starts ProcessDead once. ProcessDead
 * spawns an explosion and destroys the boss after the explosion reports enough frames.
 */
using UnityEngine;
using System.Collections;

public class SEBoss3HeadAwake : SEBossBase {

	private const int ATTACK_PATTERN_SPIDER_LEG = 1;
	private const int ATTACK_PATTERN_MAN = 2;
	private const int ATTACK_PATTERN_MAZE = 3;
	private const int ATTACK_PATTERN_RAND_COLOR = 4;

	private const int MOVE_PATTERN_LR = 1;
	private const int MOVE_PATTERN_UP = 2;

	public MagicCircle m_magicCircle;
	private LeafEffectManager leafEffManager;

	private WakeBossExplosion m_bossExplosion;


	private int m_shootFrame = 0;
	private int m_patternState = 0;

	private int m_patternEffectFrame = 0;

	private bool m_isPatternEffect = false;

	private bool m_isStartDeadProcess = false;
	private bool m_isStartPattern = false;

	private bool m_isCheckScreenBullet = false;
	// Use this for initialization
	void Start () {
		leafEffManager = GameObject.Find ("GameManager").GetComponent<LeafEffectManager>();
		gameObject.AddComponent<SEPattern3HeadStopBullet> ();
		gameObject.AddComponent<SEPattern3HeadStopTarget> ();
		gameObject.AddComponent<SEPattern3HeadLeftRight> ();
		gameObject.AddComponent<SEPattern3HeadRandBullet> ();
		gameObject.AddComponent<SEMoveTigerRandMove> ();
		gameObject.AddComponent<SEMoveTopPos> ();
		gameObject.AddComponent<SEMvoeTigerUpMove> ();
		// Queue order is spider leg, man, maze, man, random colour; every move id here is 0, so no
		// case of the move switch matches and no mover is assigned.
		AddPattern (ATTACK_PATTERN_SPIDER_LEG, 0, 600);
		AddPattern (ATTACK_PATTERN_MAN, 0, 700);
		AddPattern (ATTACK_PATTERN_MAZE, 0, 800);
		AddPattern (ATTACK_PATTERN_MAN, 0, 700);
		AddPattern (ATTACK_PATTERN_RAND_COLOR, 0, 600);
	}
	
	void SetPattern(){
		if (m_patternList.Count <= m_nowPatternIndex) {
			m_nowPatternIndex = 0;
		}
		// While a pattern is still assigned, this call only stops and clears it and returns
		// without advancing. m_isShoot stays false, so the next frame's call sets up the new
		// pattern, and each switch costs one extra frame.
		if (m_attackPattern) {
			m_attackPattern.StopPattern();
			m_attackPattern = null;
			return;
		}
		if (m_isPatternEffect) {
			m_magicCircle.StopMagicCircle();
			m_isPatternEffect = false;
		}
		if (m_movePattern) {
			m_movePattern = null;
		}
		m_isCheckScreenBullet = false;

		m_nowPattern = ((SPatternInfo)m_patternList[m_nowPatternIndex]);
		switch (m_nowPattern.attackPattern) {
		case ATTACK_PATTERN_SPIDER_LEG:
			m_isCheckScreenBullet = true;
			m_attackPattern = GetComponent<SEPattern3HeadStopBullet>();
			break;
		case ATTACK_PATTERN_MAN:
			m_isCheckScreenBullet = true;
			m_isPatternEffect = true;
			m_attackPattern = GetComponent<SEPattern3HeadStopTarget>();
			break;
		case ATTACK_PATTERN_MAZE:
			m_isPatternEffect = true;
			m_attackPattern = GetComponent<SEPattern3HeadLeftRight>();
			break;
		case ATTACK_PATTERN_RAND_COLOR:
			m_isPatternEffect = true;
			m_attackPattern = GetComponent<SEPattern3HeadRandBullet>();
			break;
		}
		switch (m_nowPattern.movePattern) {
		case MOVE_PATTERN_LR:
			m_movePattern = GetComponent<SEMoveTopPos>();
			break;
		case MOVE_PATTERN_UP:
			m_movePattern = GetComponent<SEMoveTigerRandMove>();
			break;
		case 3:
			m_movePattern = GetComponent<SEMvoeTigerUpMove>();
			break;
		}
		// Only the spider-leg pattern starts at once; the other three play the leaf effect and
		// wait for ProcessPatternEffect.
		if(!m_isPatternEffect){
			m_magicCircle.StopMagicCircle();
			StartAttackPattern();
		}else{
			leafEffManager.StartBulletPatternEffect(transform.position);
		}
		m_isShoot = true;
		m_nowPatternIndex ++;
	}

	void Update () {
		if (isPause) {
			return;
		}

		if (m_isDead) {
			// The flag makes the death sequence start only once. Clearing m_isStartPattern ends
			// the ProcessPattern loop on its next pass.
			if (!m_isStartDeadProcess) {
				m_isStartPattern = false;
				m_isStartDeadProcess = true;
				StartCoroutine(ProcessDead());
				StopCoroutine(ProcessPattern());
			}
			return;
		}
		// Runs every unpaused frame alongside ProcessPattern. Through CheckClearScreen, it can end
		// the spider-leg and man patterns once half their wait has passed and fewer than 30
		// bullets remain.
		if (m_isCheckScreenBullet) {
			if (CheckClearScreen ()) {
				m_attackPattern.StopPattern();
				m_isShoot = false;
				m_waitFrame = 0;
			}
		}
	}

	public void StartBossFight(){
		StartCoroutine (ProcessPattern ());
	}

	IEnumerator ProcessPattern(){
		m_isStartPattern = true;
		// The loop ends when Update clears m_isStartPattern on death.
		while (m_isStartPattern) {
			yield return null;
			if (isPause) {
			} else {				
				if (m_isShoot == false) {
					SetPattern ();
				}
				if(!m_isPatternEffect){
					CheckNextPattern ();
				} else {
					ProcessPatternEffect();
				}
			}
		}
	}

	/**
	 * 패턴 이펙트 처리
	 */ 
	void ProcessPatternEffect(){
		// The lead-in lasts about 120 frames before the circle appears and the attack starts.
		if (m_patternEffectFrame > 120) {
			m_magicCircle.StartMagicCircle(0.0f, 1.2f, 2.0f);
			m_patternEffectFrame = 0;
			m_isPatternEffect = false;
			StartAttackPattern();
		} else {
			m_patternEffectFrame++;
		}
	}

	/**
	 * 사망했을떄
	 */ 
	IEnumerator ProcessDead(){
		bool isDead = true;
		int deadStep = 0;
		int deadFrame = 0;
		while (isDead) {
			yield return null;
			switch (deadStep){
			case 0:
				// deadFrame stays 0, so this always runs on the first pass, and the explosion
				// field is replaced by the spawned instance.
				if (deadFrame == 0) {
					explosion = (GameObject)Instantiate (explosion, transform.position, Quaternion.identity);
					m_bossExplosion = explosion.GetComponent<WakeBossExplosion> ();
					m_bossExplosion.StartExplosion (transform.position);
				}
				deadStep ++;
				break;
			case 1:
				// The boss is destroyed once the explosion reports frame 275 or later; the loop
				// never clears isDead itself and ends when destroying the object stops its
				// coroutines.
				if(m_bossExplosion.GetExplosionFrame() >= 275){
					Destroy (gameObject);
					deadStep ++;
				}
				break;
			}
			
		}
	}
}
