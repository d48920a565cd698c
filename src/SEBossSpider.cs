/*
 * Runs the spider boss. Start registers the pattern and move components and a fixed list of eight
 * entries, SpawnNormalBoss hands two entry moves to m_mover, and StartBossFight starts the
 * ProcessPattern coroutine. The box collider stays off until that coroutine first runs. On each
 * frame with m_isShoot false, SetPattern starts the next attack at once, with no lead-in effect,
 * plus the LR move for entries that ask for it. After death the same loop calls ProcessDead every
 * unpaused frame, stepping through three staggered explosions before the boss is removed.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class SEBossSpider : SEBossBase
{
	const int		ATTACK_PATTERN_SPIDER_WEB		=	1;
	const int		ATTACK_PATTERN_SPIDER_FLOWER	=	2;
	const int		ATTACK_PATTERN_SPIDER_CROSS		=	3;
	const int		ATTACK_PATTERN_SPIDER_MAN		=	4;

	const int		MOVE_PATTERN_LR					=	1;

	int				m_shootFrame;
	int				m_patternState;

	bool			m_isLastPattern;

	EnemyMoverNew	m_mover;
	BossHP			m_bossHp;

	void		Start()
	{
		gameObject.AddComponent <SEPatternSpiderWeb>();
		gameObject.AddComponent <SEPatternSpiderFlower>();
		gameObject.AddComponent <SEPatternMAN>();
		gameObject.AddComponent <SEPatternSpiderUpDown>();
		gameObject.AddComponent <SEMoveSpiderLR>();

		m_collision		=	GetComponent <BoxCollider2D>();
		// The first argument selects the attack case in SetPattern and the second the move case.
		// The CROSS entries use move 1 (SEMoveSpiderLR); the others use none.
		AddPattern ( ATTACK_PATTERN_SPIDER_CROSS, 1, 0, true );
		AddPattern ( ATTACK_PATTERN_SPIDER_WEB, 0, 300 );
		AddPattern ( ATTACK_PATTERN_SPIDER_CROSS, 1, 0, true );
		AddPattern ( ATTACK_PATTERN_SPIDER_WEB, 0, 300 );
		AddPattern ( ATTACK_PATTERN_SPIDER_FLOWER, 0, 380 );
		AddPattern ( ATTACK_PATTERN_SPIDER_CROSS, 1, 0, true );
		AddPattern ( ATTACK_PATTERN_SPIDER_FLOWER, 0, 380 );
		AddPattern ( ATTACK_PATTERN_SPIDER_WEB, 0, 300 );
		
		m_bossHp			=	GameObject.Find ("BossHP").GetComponent <BossHP>();
		m_mover				=	GetComponent <EnemyMoverNew>();
		m_collision.enabled	=	false;
	}

	public void	SpawnNormalBoss()
	{
		m_mover.AddMove ( 45, 50f, 0.03f, 20, -0.0005f );
		m_mover.AddMove ( 45f, 80f, 0.01f, 60 );
	}

	public void	StartBossFight()
	{
		StartCoroutine (ProcessPattern());
	}

	IEnumerator	ProcessPattern()
	{
		// The collider is enabled only here, so it is off from Start until this coroutine first
		// runs.
		m_collision.enabled	=	true;
		// The loop never ends on its own. After death it keeps calling ProcessDead until the boss
		// object is destroyed.
		while ( true )
		{
			yield return null;
			if ( isPause )
				continue;

			if ( !m_isDead )
			{
				if ( !m_isShoot )
				{
					SetPattern();
				}
				CheckNextPattern();
			}
			else
			{
				ProcessDead();
			}
		}
	}

	void	SetPattern()
	{
		// With eight entries, index 8 wraps back to 0.
		if ( m_patternList.Count <= m_nowPatternIndex )
			m_nowPatternIndex	=	0;

		if ( m_attackPattern )
			m_attackPattern.StopPattern();
		// A running move pattern is only dropped here, not stopped. A new move is started only
		// when the new entry asks for move 1.
		if ( m_movePattern )
			m_movePattern	=	null;

		m_nowPattern		=	(SEBossBase.SPatternInfo)m_patternList[m_nowPatternIndex];
		switch ( m_nowPattern.attackPattern )
		{
			case ATTACK_PATTERN_SPIDER_WEB:
				m_attackPattern		=	GetComponent <SEPatternSpiderWeb>();
				m_attackPattern.StartPattern();
				break;
			case ATTACK_PATTERN_SPIDER_FLOWER:
				m_attackPattern		=	GetComponent <SEPatternSpiderFlower>();
				m_attackPattern.StartPattern();
				break;
			case ATTACK_PATTERN_SPIDER_CROSS:
				m_attackPattern		=	GetComponent <SEPatternSpiderUpDown>();
				m_attackPattern.StartPattern();
				break;
			case ATTACK_PATTERN_SPIDER_MAN:
				m_attackPattern		=	GetComponent <SEPatternMAN>();
				m_attackPattern.StartPattern();
				break;
		}

		switch ( m_nowPattern.movePattern )
		{
			case MOVE_PATTERN_LR:
				m_movePattern		=	GetComponent <SEMoveSpiderLR>();
				m_movePattern.StartMove();
				break;
		}

		// While m_isShoot is set, ProcessPattern picks no new pattern. The index advances as soon
		// as a pattern is chosen.
		m_isShoot		=	true;
		m_nowPatternIndex++;
	}

	void	ProcessDead()
	{
		// m_deadStep comes from SEBossBase and advances at most one step per call. m_shootFrame is
		// reused as the frame counter between explosions.
		switch ( m_deadStep )
		{
			case 0:
				bossExplosion		=	( Instantiate ( explosion, transform.position, Quaternion.identity ) as GameObject ).GetComponent <BossNormalExplosion>();
				bossExplosion.StartExplosion ( transform.position );
				Destroy ( bossExplosion.gameObject, 5f );
				m_deadStep++;
				m_shootFrame		=	0;
				break;
			case 1:
				// m_shootFrame was reset to 0 in step 0 and is compared before it is incremented,
				// so the second explosion appears 22 frames after the first. Step 2 then begins
				// from 1 without a reset, so the third fires 21 frames after the second.
				if ( m_shootFrame > 20 )
				{
					// Only the spawn position is offset. StartExplosion still receives the boss's
					// own position.
					bossExplosion		=	( Instantiate ( explosion, 
						new Vector3 ( transform.position.x + 1f, transform.position.y + 1f, transform.position.z ), 
						Quaternion.identity ) as GameObject ).GetComponent <BossNormalExplosion>();
					bossExplosion.StartExplosion ( transform.position );
					// Each explosion instance is destroyed 5 seconds after it is created.
					Destroy ( bossExplosion.gameObject, 5f );
					m_deadStep++;
					m_shootFrame		=	0;
				}
				m_shootFrame++;
				break;
			case 2:
				if ( m_shootFrame > 20 )
				{
					bossExplosion		=	( Instantiate ( explosion, 
						new Vector3 ( transform.position.x - 1f, transform.position.y + 0.5f, transform.position.z ), 
						Quaternion.identity ) as GameObject ).GetComponent <BossNormalExplosion>();
					bossExplosion.StartExplosion ( transform.position );
					Destroy ( bossExplosion.gameObject, 5f );
					m_deadStep++;
				}
				m_shootFrame++;
				break;
			// The object goes away 3 seconds after this step.
			case 3:
				Destroy ( gameObject, 3f );
				m_deadStep++;
				break;
			// Steps 4 and 5 do nothing, so the calls that remain before the delayed Destroy are
			// idle.
			case 4:
				m_deadStep++;

				break;
			case 5:
				break;
		}
	}
}
