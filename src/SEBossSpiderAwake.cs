/*
 * Runs the awakened spider boss. StartBossFight starts the ProcessPattern coroutine, which cycles
 * six listed attacks and, once boss HP falls to 40 percent, replaces them with one final pattern.
 * Patterns flagged in SetPattern first play the leaf effect and are started by
 * ProcessPatternEffect after its frame count; the others start at once and stop the magic circle.
 * Update watches m_isDead and starts a single ProcessDead coroutine. The pattern loop itself stops
 * the active attack and move on the frame it sees the death.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

public class SEBossSpiderAwake : SEBossBase
{
	public MagicCircle	m_magicCircle;

	LeafEffectManager		leafEffManager;

	const int		ATTACK_PATTERN_SPIDER_LEG		=	1;
	const int		ATTACK_PATTERN_MAN				=	2;
	const int		ATTACK_PATTERN_MAZE				=	3;
	const int		ATTACK_PATTERN_RAND_COLOR		=	4;
	const int		ATTACK_PATTERN_SPIDER_MAN		=	5;

	const int		MOVE_PATTERN_LR					=	1;
	const int		MOVE_PATTERN_UP					=	2;

	int				m_shootFrame;
	int				m_patternState;
	int				m_patternEffectFrame;

	bool			m_isLastPattern;

	WakeBossExplosion	m_bossExplosion;

	bool			m_isPatternEffect;
	bool			m_isStartDeadProcess;
	bool			m_isStartPattern;
	BossHP			m_bossHp;

	void		Start()
	{
		leafEffManager		=	GameObject.Find ("GameManager").GetComponent <LeafEffectManager>();
		gameObject.AddComponent <SEPatternSpiderLeg>();
		gameObject.AddComponent <SEPatternSuperMan>();
		gameObject.AddComponent <SEPatternMaze>();
		gameObject.AddComponent <SEPatternRandColor>();
		gameObject.AddComponent <SEPatternMAN>();

		gameObject.AddComponent <SEMoveSpiderTop>();
		gameObject.AddComponent <SEMoveSpiderUp>();

		// The first argument selects the attack case in SetPattern and the second the move case: 1
		// is SEMoveSpiderTop, 2 is SEMoveSpiderUp, and 0 is none.
		AddPattern ( ATTACK_PATTERN_SPIDER_LEG, 1, 30, true );
		AddPattern ( ATTACK_PATTERN_MAN, 0, 800 );
		AddPattern ( ATTACK_PATTERN_RAND_COLOR, 2, 300 );
		AddPattern ( ATTACK_PATTERN_SPIDER_LEG, 1, 30, true );
		AddPattern ( ATTACK_PATTERN_MAZE, 0, 500 );
		AddPattern ( ATTACK_PATTERN_RAND_COLOR, 2, 300 );
		
		m_bossHp			=	GameObject.Find ("BossHP").GetComponent <BossHP>();
	}	

	/// <summary>
	/// Update only starts death handling. Clearing m_isStartPattern ends the ProcessPattern loop.
	/// </summary>
	void	Update()
	{
		if ( isPause )
			return;
		if ( m_isDead )
		{
			if ( !m_isStartDeadProcess )
			{
				m_isStartPattern		=	false;
				m_isStartDeadProcess	=	true;
				StartCoroutine (ProcessDead());
				StopCoroutine (ProcessPattern());
			}
			return;
		}
	}

	public void		StartBossFight()
	{
		StartCoroutine ( ProcessPattern());
	}

	IEnumerator	ProcessPattern()
	{
		m_isStartPattern		=	true;
		while ( m_isStartPattern )
		{
			yield return null;
			if ( isPause )
				continue;

			// m_isLastPattern makes this swap happen only once. The index is not reset here; when
			// the current pattern finishes, SetPattern wraps any index at or past the single entry
			// back to 0, so the final pattern is picked next.
			if ( m_bossHp.GetBossHPPer() <= 40f && !m_isLastPattern )
			{
				m_patternList.Clear();
				AddPattern ( ATTACK_PATTERN_SPIDER_MAN, 0, 600000 );
				m_isLastPattern		=	true;
			}

			if ( !m_isShoot )
			{
				SetPattern();
			}

			if ( m_isPatternEffect == false )
				CheckNextPattern();
			else
				ProcessPatternEffect();

			// Stops the active attack and move on the same frame the death is seen, because Update
			// only ends the loop and stops no patterns.
			if ( m_isDead )
			{
				m_isStartPattern		=	false;
				if ( m_attackPattern )
					m_attackPattern.StopPattern();
				if ( m_movePattern )
					m_movePattern.StopMove();
			}
		}
	}
	void	ProcessPatternEffect()
	{
		// The counter is compared before it is incremented, so the attack begins on the 62nd frame
		// of the effect. The counter is then reset for the next flagged pattern.
		if ( m_patternEffectFrame > 60 )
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
		// Switching takes two calls. With an attack still assigned, this call stops and clears it,
		// then returns without setting m_isShoot, so ProcessPattern calls again on the next frame
		// and that call picks the new entry.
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
				m_attackPattern		=	GetComponent <SEPatternSpiderLeg>();
				break;
			case ATTACK_PATTERN_MAN:
				m_attackPattern		=	GetComponent <SEPatternSuperMan>();
				// MAN, MAZE and SPIDER_MAN wait for the leaf effect; LEG and RAND_COLOR start at
				// once.
				m_isPatternEffect	=	true;
				break;
			case ATTACK_PATTERN_MAZE:
				m_attackPattern		=	GetComponent <SEPatternMaze>();
				m_isPatternEffect	=	true;
				break;
			case ATTACK_PATTERN_RAND_COLOR:
				m_attackPattern		=	GetComponent <SEPatternRandColor>();

				break;
			case ATTACK_PATTERN_SPIDER_MAN:
				m_isPatternEffect	=	true;
				m_attackPattern		=	GetComponent <SEPatternMAN>();
				break;
		}

		switch ( m_nowPattern.movePattern )
		{
			case MOVE_PATTERN_LR:
				m_movePattern		=	GetComponent <SEMoveSpiderTop>();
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

	IEnumerator ProcessDead()
	{		
		bool isDead				=	true;
		int deadStep				=	0;
		int deadFrame				=	0;
		// isDead is never cleared. The coroutine ends when Destroy removes the boss after the
		// explosion reaches frame 275.
		while ( isDead )
		{
			yield return null;
			switch ( deadStep )
			{
				case 0:
					explosion		=	Instantiate (explosion, transform.position, Quaternion.identity) as GameObject;
					m_bossExplosion		=	explosion.GetComponent <WakeBossExplosion>();
					m_bossExplosion.StartExplosion ( transform.position );
					deadStep++;
					break;
				case 1:
					if ( m_bossExplosion.GetExplosionFrame() >= 275 )
					{
						Destroy ( gameObject );
						deadStep++;
					}
					break;
			}
		}
	}
}
