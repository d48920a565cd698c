/*
 * Runs the tiger boss in two phases. SpawnNormalBoss plays a scripted entrance through the
 * ProcessSpawn coroutine, and StartBossFight turns on the collider and starts ProcessPattern. In
 * the entrance the boss moves in and the flash object fades; the boss is then relocated and
 * rescaled, and the flash fades back. ProcessPattern cycles four listed attacks, holding flagged
 * ones behind the leaf effect until ProcessPatternEffect starts them. After death it calls
 * ProcessDead every unpaused frame, giving three staggered explosions before the boss is removed.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

public class SEBossTiger : SEBossBase
{
	public MagicCircle	m_magicCircle;

	LeafEffectManager		leafEffManager;
	DirectionUtil			flash;

	EnemyMoverNew			m_mover;
	Vector3				m_spawnPos;

	const int		ATTACK_PATTERN_SPIDER_LEG		=	1;
	const int		ATTACK_PATTERN_MAN				=	2;
	const int		ATTACK_PATTERN_MAZE				=	3;
	const int		ATTACK_PATTERN_RAND_COLOR		=	4;

	const int		MOVE_PATTERN_LR					=	1;
	const int		MOVE_PATTERN_UP					=	2;

	int				m_shootFrame;
	int				m_patternState;
	int				m_patternEffectFrame;
	int				m_spawnStep;
	int				m_spawnWaitFrame;

	bool			m_isPatternEffect;
	bool			m_isStartSpawn;

	void	Start()
	{
		leafEffManager	=	GameObject.Find ("GameManager").GetComponent <LeafEffectManager>();

		// The mover is added here, so m_mover is ready for ProcessSpawn once Start has run.
		gameObject.AddComponent <EnemyMoverNew>();
		m_mover								=	GetComponent <EnemyMoverNew>();
		m_collision							=	GetComponent <BoxCollider2D>();
		flash								=	GameObject.Find ( "flash" ).GetComponent <DirectionUtil>();

		gameObject.AddComponent <SEPatternTigerAwakeCircle>();
		gameObject.AddComponent <SEPatternTigerLine2>();
		gameObject.AddComponent <SEPatternTigerLine>();
		gameObject.AddComponent <SEPatternTigerCircle>();

		gameObject.AddComponent <SEMvoeTigerUpMove>();

		// Entries with attack 2 (SEPatternTigerLine2) use move 1 (SEMvoeTigerUpMove) and start at
		// once. Attacks 1 and 3 have no move and wait for the leaf effect.
		AddPattern ( ATTACK_PATTERN_MAN, 1, 0, true );
		AddPattern ( ATTACK_PATTERN_SPIDER_LEG, 0, 300 );
		AddPattern ( ATTACK_PATTERN_MAN, 1, 0, true );
		AddPattern ( ATTACK_PATTERN_MAZE, 0, 800 );
		
		// The collider stays off through the whole entrance until StartBossFight turns it on.
		m_collision.enabled					=	false;
	}

	public void	SpawnNormalBoss()
	{
		m_spawnWaitFrame	=	0;
		m_spawnStep			=	0;
		m_isStartSpawn		=	true;
		StartCoroutine (ProcessSpawn());
	}

	public void	StartBossFight()
	{
		m_collision.enabled			=	true;
		StartCoroutine ( ProcessPattern() );
	}


	IEnumerator	ProcessPattern()
	{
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
				if ( m_isPatternEffect == false )
					CheckNextPattern();
				else
					ProcessPatternEffect();
			}
			else
			{
				ProcessDead();
			}
		}
	}

	void	ProcessPatternEffect()
	{
		// The counter is compared before it is incremented, so the attack starts on the 102nd
		// frame of the effect.
		if ( m_patternEffectFrame > 100 )
		{
			m_magicCircle.StartMagicCircle(0f, 1.2f, 2f);
			m_patternEffectFrame	=	0;
			m_isPatternEffect		=	false;
			StartAttackPattern();
			return;
		}
		m_patternEffectFrame++;
	}

	void	SetPattern()
	{
		if ( m_patternList.Count <= m_nowPatternIndex )
			m_nowPatternIndex		=	0;
		// Switching takes two calls. This call stops and clears the old attack and returns without
		// setting m_isShoot, so the next frame's call picks the new entry.
		if ( m_attackPattern )
		{
			m_attackPattern.StopPattern();
			m_attackPattern		=	null;
			return;
		}
		if ( m_movePattern )
			m_movePattern		=	null;
		m_nowPattern		=	(SEBossBase.SPatternInfo)m_patternList[m_nowPatternIndex];
		switch ( m_nowPattern.attackPattern )
		{
			case ATTACK_PATTERN_SPIDER_LEG:
				m_isPatternEffect	=	true;
				m_attackPattern		=	GetComponent <SEPatternTigerAwakeCircle>();
				break;
			case ATTACK_PATTERN_MAN:
				m_attackPattern		=	GetComponent <SEPatternTigerLine2>();
				break;
			case ATTACK_PATTERN_MAZE:
				m_attackPattern		=	GetComponent <SEPatternTigerCircle>();
				m_isPatternEffect	=	true;
				break;
		}

		switch ( m_nowPattern.movePattern )
		{
			case MOVE_PATTERN_LR:
				m_movePattern		=	GetComponent <SEMvoeTigerUpMove>();
				break;
			case MOVE_PATTERN_UP:
				m_movePattern		=	GetComponent <SEMoveSpiderUp>();
				break;
		}
		if ( !m_isPatternEffect )
		{
			m_magicCircle.StopMagicCircle();
			StartAttackPattern();
		}
		else
			leafEffManager.StartBulletPatternEffect ( transform.position );

		m_isShoot		=	true;
		m_nowPatternIndex++;
	}

	void	ProcessDead()
	{
		// Follows the same staggered sequence: the second explosion comes 22 frames after the
		// first and the third 21 frames after that, and the boss is then destroyed 3 seconds
		// later. m_deadStep comes from SEBossBase.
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
				if ( m_shootFrame > 20 )
				{
					bossExplosion		=	( Instantiate ( explosion, 
						new Vector3 ( transform.position.x + 1f, transform.position.y + 1f, transform.position.z ), 
						Quaternion.identity ) as GameObject ).GetComponent <BossNormalExplosion>();
					bossExplosion.StartExplosion ( transform.position );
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
			case 3:
				Destroy ( gameObject, 3f );
				m_deadStep++;
				break;
			case 4:
				m_deadStep++;

				break;
			case 5:
				break;
		}
	}

	IEnumerator ProcessSpawn()
	{
		while ( m_isStartSpawn )
		{
			yield return null;
			if ( isPause )
				continue;

			switch ( m_spawnStep )
			{
				case 0:
					m_spawnPos.x		=	1.28f;
					m_spawnPos.y		=	2.64f;
					// Moves the boss toward (1.28, 2.64) through m_mover. The z of m_spawnPos is
					// never assigned, so it stays at its default of 0.
					m_mover.AddMove ( m_spawnPos, 0.03f, 20, -0.0005f );
					m_spawnStep++;
					break;
				case 1:
					// The wait counter only advances once the move has ended, so the flash fade
					// begins 101 frames after arrival.
					if ( m_mover.IsMoveEnd() )
					{
						m_spawnWaitFrame++;
						if ( m_spawnWaitFrame > 100 )
						{
							m_spawnPos.x		=	1.28f;
							m_spawnPos.y		=	15.1f;
							// SetAlphaMode(true, 0.015f) followed by StartAlpha runs the flash
							// fade in one direction. Step 2 reverses it with false.
							flash.SetAlphaMode ( true, 0.015f );
							flash.StartAlpha ( true );
							m_spawnStep+=1;
							m_spawnWaitFrame	=	0;

						}
					}
					break;
				case 2:
					m_spawnWaitFrame++;
					// After 181 frames the boss is placed at (0.03, 4.01) at full scale, and the
					// flash fade is reversed.
					if ( m_spawnWaitFrame > 180 )
					{
						m_spawnPos.x		=	0.03f;
						m_spawnPos.y		=	4.01f;
						transform.position	=	m_spawnPos;
						transform.localScale		=	new Vector3 ( 1f, 1f, 0f );
						flash.SetAlphaMode ( false, 0.015f );
						flash.StartAlpha ( true );
						m_spawnStep++;
						m_spawnWaitFrame	=	0;
					}
					break;
				case 3:
					// The counter is compared before it is incremented, so the entrance ends on
					// the 122nd frame of this step. Clearing m_isStartSpawn ends the coroutine.
					if ( m_spawnWaitFrame > 120 )
					{
						m_spawnStep++;
						m_spawnWaitFrame	=	0;
						m_isStartSpawn		=	false;
					}
					m_spawnWaitFrame++;
					break;
			}
		}
	}
}
