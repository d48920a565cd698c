/*
 * Runs a snake boss that slides down to its resting height and loops through three attack
 * patterns, some of which spawn helper sub-objects, then finishes with a staged explosion. Start
 * disables its collider, attaches the pattern components and queues patterns 2, 1 and 3.
 * SpawnNormalBoss moves the boss down to y = 0, and StartBossFight re-enables the collider and
 * starts ProcessPattern. Each unpaused frame, ProcessPattern switches pattern when m_isShoot is
 * false, counts frames or runs the lead-in effect, and after death steps through ProcessDead.
 * Sub-objects are sent off through OutScreen whenever a new pattern is chosen or the boss dies.
 */
using UnityEngine;
using System.Collections;

public class SEBossSnake : SEBossBase {

	public MagicCircle m_magicCircle;
	private LeafEffectManager leafEffManager;

	private int m_shootFrame = 0;
	private int m_patternState = 0;
	private bool m_isLastPattern = false;
	private bool m_isPatternEffect = false;

	public GameObject m_subObject;

	private EnemyMoverNew m_mover;
	private BossHP m_bossHp;
	private int m_patternEffectFrame = 0;

	private int m_difficult;
	// Use this for initialization
	void Start () {
		leafEffManager = GameObject.Find ("GameManager").GetComponent<LeafEffectManager> ();
		m_collision = GetComponent<BoxCollider2D> ();
		// The collider stays off until StartBossFight turns it back on.
		m_collision.enabled = false;
		gameObject.AddComponent<SEPatternSnakeCross> ();
		gameObject.AddComponent<SEPatternSnakeCircle> ();
		gameObject.AddComponent<SEPatternSnakeSubCircle> ();
		AddPattern (2, 0, 1000);
		AddPattern (1, 0, 800);
		AddPattern (3, 0, 1000);
		m_bossHp = GameObject.Find ("BossHP").GetComponent<BossHP> ();
		m_mover = GetComponent<EnemyMoverNew> ();
		m_difficult = PlayerPrefs.GetInt ("DIFFICULT");
	}

	void DestroySubObject(){
		// Affects every SnakeSubObject in the scene, not only those this boss spawned.
		Object[] subObjects = FindObjectsOfType(typeof(SnakeSubObject));
		foreach(SnakeSubObject subObject in subObjects){
			subObject.OutScreen ();
		}		
	}

	public void SpawnNormalBoss(){
		StartCoroutine (MoveBackCoroutine ());
	}
	IEnumerator MoveBackCoroutine(){
		bool isLoop = true;
		while (isLoop) {
			yield return null;
			// Moves down 0.3 units per second and clamps y to exactly 0 if a frame overshoots.
			transform.Translate(Vector3.down * 0.3f * Time.smoothDeltaTime);
			if(transform.position.y <= 0){
				isLoop = false;
				Vector3 pos = transform.position;
				pos.y = 0.0f;
				transform.position = pos;
			}
		}
	}

	public void StartBossFight(){
		m_collision.enabled = true;
		StartCoroutine (ProcessPattern ());
	}
	
	IEnumerator ProcessPattern(){
		while (true) {
			yield return null;
			if (isPause) {
			} else {
				if (m_isDead == false) {
					if (m_isShoot == false) {
						SetPattern ();
					}
					if(!m_isPatternEffect){
						CheckNextPattern ();
					} else {
						ProcessPatternEffect();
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
		// After about 120 frames of the leaf effect, shows a larger magic circle than the head
		// bosses and starts the attack.
		if (m_patternEffectFrame > 120) {
			m_magicCircle.StartMagicCircle(0.0f, 2.0f, 2.8f);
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
		// Wraps back to the first entry, giving the order 2, 1, 3 and so on.
		if (m_patternList.Count <= m_nowPatternIndex) {
			m_nowPatternIndex = 0;
		}
		if (m_attackPattern) {
			m_attackPattern.StopPattern();
		}
		if (m_movePattern) {
			m_movePattern = null;
		}
		// Clears the previous pattern's sub-objects before new ones are spawned.
		DestroySubObject ();
		m_nowPattern = ((SPatternInfo)m_patternList[m_nowPatternIndex]);
		switch (m_nowPattern.attackPattern) {
		case 1:
			m_isPatternEffect = true;
			m_attackPattern = GetComponent<SEPatternSnakeCross>();
			break;
		case 2:
			m_attackPattern = GetComponent<SEPatternSnakeCircle>();
			// Pattern 2 spawns two sub-objects 3 units above the boss, with states 1 and 2, and
			// starts without a lead-in; pattern 3 spawns six, with states 3 to 8.
			for(int i = 0; i < 2; i ++){
				GameObject go = (GameObject)Instantiate (m_subObject, new Vector3 (transform.position.x, transform.position.y + 3), Quaternion.identity);
				go.GetComponent<SnakeSubObject> ().SetSubObjectState (i + 1);
			}
			break;
		case 3:
			m_isPatternEffect = true;
			m_attackPattern = GetComponent<SEPatternSnakeSubCircle>();
			for(int i = 0, subObjectCount = 6; i < subObjectCount; i ++){
				GameObject go = (GameObject)Instantiate (m_subObject, new Vector3 (transform.position.x, transform.position.y + 3), Quaternion.identity);
				go.GetComponent<SnakeSubObject> ().SetSubObjectState (i + 3);
			}
			break;
		}

		switch (m_nowPattern.movePattern) {
		case 1:
			m_movePattern = GetComponent<SEMoveSpiderLR>();
			m_movePattern.StartMove();
			break;
		}
		if (!m_isPatternEffect) {
			m_magicCircle.StopMagicCircle ();
			StartAttackPattern ();
		} else {
			// The lead-in effect is placed 2.5 units above the boss position.
			leafEffManager.StartBulletPatternEffect (new Vector3 (transform.position.x, transform.position.y + 2.5f, 0.0f));
		}
		m_isShoot = true;
		m_nowPatternIndex ++;
	}

	//보스 사망
	void ProcessDead(){
		// Uses the same timing as the head boss: one burst at once, then two more, each after more
		// than 20 frames, with the boss destroyed 3 seconds after the last. Each StartExplosion
		// call is centred 3 units above the boss, while the spawned objects sit at varying
		// offsets.
		switch (m_deadStep) {
		case 0:
			// Sub-objects are cleared first so they do not outlive the boss.
			DestroySubObject();
			bossExplosion = ((GameObject)Instantiate(explosion, transform.position, Quaternion.identity)).GetComponent<BossNormalExplosion>();
			bossExplosion.StartExplosion(new Vector3 (transform.position.x, transform.position.y + 3.0f, 0.0f));
			Destroy (bossExplosion.gameObject, 5.0f);
			m_deadStep ++;
			m_shootFrame = 0;
			break;
		case 1:
			if (m_shootFrame > 20) {
				bossExplosion = ((GameObject)Instantiate(explosion, new Vector3(transform.position.x + 1.0f, transform.position.y + 1.0f, transform.position.z), Quaternion.identity)).GetComponent<BossNormalExplosion>();
				bossExplosion.StartExplosion(new Vector3 (transform.position.x, transform.position.y + 3.0f, 0.0f));
				Destroy (bossExplosion.gameObject, 5.0f);
				m_deadStep ++;
				m_shootFrame = 0;
			}
			m_shootFrame++;
			break;
		case 2:
			if (m_shootFrame > 20) {
				bossExplosion = ((GameObject)Instantiate(explosion, new Vector3(transform.position.x - 1.0f, transform.position.y + 0.5f, transform.position.z), Quaternion.identity)).GetComponent<BossNormalExplosion>();
				bossExplosion.StartExplosion(new Vector3 (transform.position.x, transform.position.y + 3.0f, 0.0f));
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
