/*
 * Runs an awakened snake boss as a repeating cycle of attack patterns, driven frame by frame by a
 * coroutine, and removes the boss after one explosion once it is dead. Start registers the pattern
 * components and a three-entry list, and StartBossFight must be called to begin the ProcessPattern
 * loop. Whenever m_isShoot is false, SetPattern picks the next entry. An entry flagged for a
 * lead-in effect holds its attack back until ProcessPatternEffect has counted its frames.
 * SnakeSubObject instances are sent OutScreen before every new pattern and again on death.
 */
using System.Collections;
using UnityEngine;

public class SEBossSnakeAwake : SEBossBase
{
	public MagicCircle	m_magicCircle;

	LeafEffectManager		leafEffManager;

	int						m_shootFrame;
	int						m_patternState;
	int						m_patternEffectFrame;

	bool					m_isLastPattern;
	bool					m_isStartDeadProcess;
	bool					m_isStartPattern;
	bool					m_isPatternEffect;

	public GameObject		m_subObject;

	WakeBossExplosion		m_bossExplosion;
	EnemyMoverNew			m_mover;
	BossHP					m_bossHp;

	void	Start ()
	{
		leafEffManager		=	GameObject.Find ("GameManager").GetComponent <LeafEffectManager>();
		gameObject.AddComponent <SEPatternSnakeCircleAwake>();
		gameObject.AddComponent <SEPatternSnakeAttack>();
		gameObject.AddComponent <SEPatternSnakeDownUp>();
		gameObject.AddComponent <SEPatternSnakeLeftRight>();

		// The first argument matches an attackPattern case in SetPattern, so the cycle runs
		// SEPatternSnakeAttack, then SEPatternSnakeDownUp with its two sub objects, then
		// SEPatternSnakeLeftRight behind the leaf effect.
		AddPattern (1, 0, 1200);
		AddPattern (3, 0, 800);
		AddPattern (2, 0, 1800);
		m_bossHp			=	GameObject.Find ("BossHP").GetComponent <BossHP>();
		m_mover				=	GetComponent <EnemyMoverNew>();
	}

	void	DestroySubObject()
	{
		// Finds every SnakeSubObject in the scene, not only those spawned by this boss.
		// DontRequireReceiver means a sub object without an OutScreen handler raises no error.
		Object[]	obj		=	Object.FindObjectsOfType ( typeof (SnakeSubObject));
		foreach ( Object ob in obj)
		{
			var	subObject			=	(SnakeSubObject)ob;
			subObject.SendMessage ("OutScreen", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void	SpawnNormalBoss()
	{
	}

	public void	StartBossFight()
	{
		m_isStartPattern	=	true;
		StartCoroutine (ProcessPattern());
	}

	public void	SetAwakeScale()
	{
		transform.localScale	=	new Vector3 ( 0.72f, 0.72f, 0f );
	}

	IEnumerator	ProcessPattern()
	{
		while ( m_isStartPattern )
		{
			yield return null;
			// While paused, the loop still yields each frame but skips all pattern and death work,
			// so no frame counter advances.
			if ( isPause )
				continue;
			if ( !m_isDead )
			{
				if ( !m_isShoot )
				{
					SetPattern();
				}

				if ( m_isPatternEffect == false )
					CheckNextPattern();
				else
					ProcessPatternEffect();
			}
			else
			{
				// m_isStartDeadProcess makes this branch run once, and clearing m_isStartPattern
				// ends this loop at its next check.
				if ( !m_isStartDeadProcess )
				{
					m_isStartPattern		=	false;
					m_isStartDeadProcess	=	true;
					StartCoroutine (ProcessDead());
					StopCoroutine (ProcessPattern());
				}
			}
		}
	}

	void	SetPattern()
	{
		// Runs before every new pattern, so the sub objects spawned by case 3 are cleared before
		// the next pattern begins.
		DestroySubObject();
		// Wraps back to the first entry once the list is used up; after the third pattern, index 3
		// becomes 0.
		if ( m_patternList.Count <= m_nowPatternIndex )
			m_nowPatternIndex	=	0;

		if ( m_attackPattern )
			m_attackPattern.StopPattern();
		if ( m_movePattern )
			m_movePattern	=	null;

		m_nowPattern		=	(SEBossBase.SPatternInfo)m_patternList[m_nowPatternIndex];
		switch ( m_nowPattern.attackPattern )
		{
			case 1:
				m_attackPattern		=	GetComponent <SEPatternSnakeAttack>();
				break;
			case 2:
				// Only this case sets the flag. LeftRight therefore waits for the leaf effect and
				// ProcessPatternEffect, while cases 1 and 3 start at once below.
				m_isPatternEffect	=	true;

				m_attackPattern		=	GetComponent <SEPatternSnakeLeftRight>();
				break;
			case 3:
				// Spawns two sub objects 3 units above the boss, given states 11 and 12.
				for ( int i = 0; i < 2; i++ )
				{
					var	subObject		=	Instantiate ( m_subObject, new Vector3 ( transform.position.x, transform.position.y + 3f ), 
						Quaternion.identity ) as GameObject;
					var	snakeObj		=	subObject.GetComponent <SnakeSubObject>();
					snakeObj.SetSubObjectState ( i + 11 );
				}
				
				m_attackPattern		=	GetComponent <SEPatternSnakeDownUp>();
				break;
		}
		if ( !m_isPatternEffect )
		{
			m_magicCircle.StopMagicCircle();
			StartAttackPattern();
		}
		else
			leafEffManager.StartBulletPatternEffect ( new Vector3 ( transform.position.x, transform.position.y + 2.5f, 0f ));

		// While m_isShoot is set, ProcessPattern picks no new pattern. The index advances here,
		// when a pattern is chosen, not when it ends.
		m_isShoot		=	true;
		m_nowPatternIndex++;
	}

	void	ProcessPatternEffect()
	{
		// The counter starts at 0 and is compared before it is incremented, so the attack starts
		// on the 122nd frame of the effect. The counter is reset for the next flagged pattern.
		if ( m_patternEffectFrame > 120 )
		{
			m_magicCircle.StartMagicCircle(0f, 2f, 2.7f);
			m_patternEffectFrame	=	0;
			m_isPatternEffect		=	false;
			StartAttackPattern();
			return;
		}
		m_patternEffectFrame++;
	}

	IEnumerator	ProcessDead()
	{
		bool isDead				=	true;
		int deadStep				=	0;
		int deadFrame				=	0;

		DestroySubObject();
		while ( isDead )
		{
			yield return null;
			switch ( deadStep )
			{
				case 0:
					// deadFrame stays 0, so this guard always passes. Case 0 still runs only once
					// because deadStep moves on.
					if ( deadFrame == 0 )
					{
						explosion		=	Instantiate (explosion, transform.position, Quaternion.identity) as GameObject;
						m_bossExplosion		=	explosion.GetComponent <WakeBossExplosion>();
						m_bossExplosion.StartExplosion ( transform.position );
					}
					deadStep++;
					break;
				case 1:
					// Waits until the explosion reports frame 275, then destroys the boss. isDead
					// is never cleared, so destroying the object is what ends this coroutine.
					if ( m_bossExplosion.GetExplosionFrame() >= 275 )
					{
						Destroy (gameObject);
						deadStep++;
					}
					break;
				default:
					break;
			}
		}
	}
}
