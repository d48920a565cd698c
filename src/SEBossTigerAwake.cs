/*
 * Runs the awakened tiger boss. Start registers the attack and move components and a seven-entry
 * list, StartBossFight starts ProcessPattern, and Update handles death. Every listed entry has a
 * move pattern. SEPatternTeeth starts at once and stops the magic circle, while SEPatternTigerLine
 * and SEPatternTigerCircle2 first play the leaf effect and are started by ProcessPatternEffect.
 * Once m_isDead is set, Update starts a single ProcessDead coroutine, which plays one explosion
 * and destroys the boss when the explosion reaches frame 275.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

public class SEBossTigerAwake : SEBossBase
{
	public MagicCircle	m_magicCircle;

	LeafEffectManager		leafEffManager;

	const int		ATTACK_PATTERN_SPIDER_LEG		=	1;
	const int		ATTACK_PATTERN_MAN				=	2;
	const int		ATTACK_PATTERN_MAZE				=	3;
	const int		ATTACK_PATTERN_RAND_COLOR		=	4;

	const int		MOVE_PATTERN_LR					=	1;
	const int		MOVE_PATTERN_UP					=	2;

	int				m_shootFrame;
	int				m_patternState;
	int				m_patternEffectFrame;
    
	WakeBossExplosion	m_bossExplosion;

	bool			m_isPatternEffect;
	bool			m_isStartDeadProcess;
	bool			m_isStartPattern;

	void	Start()
	{
		leafEffManager		=	GameObject.Find ("GameManager").GetComponent <LeafEffectManager>();

		gameObject.AddComponent <SEPatternTigerLine>();
		gameObject.AddComponent <SEPatternTigerCircle2>();
		gameObject.AddComponent <SEPatternTigerAwakeCircle>();
		gameObject.AddComponent <SEPatternTeeth>();

		gameObject.AddComponent <SEMoveTigerRandMove>();
		gameObject.AddComponent <SEMoveTopPos>();
		gameObject.AddComponent <SEMvoeTigerUpMove>();

		// Move values map in SetPattern as follows: 1 is SEMoveTopPos, 2 is SEMoveTigerRandMove,
		// and 3 is SEMvoeTigerUpMove.
		AddPattern ( ATTACK_PATTERN_SPIDER_LEG, 1, 300 );
		AddPattern ( ATTACK_PATTERN_MAN, 3, 600 );
		AddPattern ( ATTACK_PATTERN_SPIDER_LEG, 1, 300 );
		AddPattern ( ATTACK_PATTERN_MAZE, 2, 500 );
		AddPattern ( ATTACK_PATTERN_MAN, 3, 600 );
		AddPattern ( ATTACK_PATTERN_SPIDER_LEG, 1, 300 );
		AddPattern ( ATTACK_PATTERN_MAZE, 2, 500 );

	}


	void	SetPattern()
	{
		// With seven entries, index 7 wraps back to 0.
		if ( m_patternList.Count <= m_nowPatternIndex )
			m_nowPatternIndex		=	0;
		// Stopping the old attack takes a call of its own. This returns without setting m_isShoot,
		// so the next frame's call picks the new entry.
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
				m_attackPattern		=	GetComponent <SEPatternTeeth>();
				break;
			case ATTACK_PATTERN_MAN:
				m_attackPattern		=	GetComponent <SEPatternTigerLine>();
				m_isPatternEffect	=	true;
				break;
			case ATTACK_PATTERN_MAZE:
				m_attackPattern		=	GetComponent <SEPatternTigerCircle2>();
				m_isPatternEffect	=	true;
				break;
		}

		switch ( m_nowPattern.movePattern )
		{
			case 1:
				m_movePattern		=	GetComponent <SEMoveTopPos>();
				break;
			case 2:
				m_movePattern		=	GetComponent <SEMoveTigerRandMove>();
				break;
			case 3:
				m_movePattern		=	GetComponent <SEMvoeTigerUpMove>();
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

	void	Update()
	{
		if ( isPause )
			return;
		if ( m_isDead )
		{
			// m_isStartDeadProcess makes this block run once, and clearing m_isStartPattern ends
			// ProcessPattern at its next loop check.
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

	/// <summary>
	/// There is no death check here. The loop ends when Update clears m_isStartPattern.
	/// </summary>
	IEnumerator	ProcessPattern()
	{
		m_isStartPattern		=	true;
		while ( m_isStartPattern )
		{
			yield return null;
			if ( isPause )
				continue;
			if ( !m_isShoot )
			{
				SetPattern();
			}

			if ( m_isPatternEffect == false )
				CheckNextPattern();
			else
				ProcessPatternEffect();
		}
	}

	void	ProcessPatternEffect()
	{
		// The counter is compared before it is incremented, so the attack starts on the 62nd frame
		// of the effect.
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

	IEnumerator ProcessDead()
	{		
		bool isDead				=	true;
		int deadStep				=	0;
		int deadFrame				=	0;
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
					// The boss is destroyed once the explosion reports frame 275, and that
					// destruction also ends this coroutine.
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
