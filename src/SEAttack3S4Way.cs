/*
 * Alternates two attacks in one coroutine using m_patternState. State 0 fires five fan volleys ten
 * frames apart. State 1 then waits and fires runs of single bullets whose origin switches sides,
 * and after four runs it returns to state 0. m_isReverse keeps its side across cycles, and nothing
 * here clears isStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SEAttack3S4Way : SEPatternBase
{
	int m_nowFrame2 = 0;

	int m_bulletCount = 0;
	int m_bulletCount2 = 0;

	int m_patternState = 0;

	bool m_isReverse = false;
	private void Start()
	{
		InitPattern();
	}

	// --弾幕をスタートさせるメソッド-------
	public override void StartPattern()
	{
		if (isStart)
		{
			return;
		}
		isStart = true;
		m_nowFrame = 0;

		StartCoroutine(ProcessPattern());
	}

	private IEnumerator ProcessPattern()
	{
		int bulletNum = 6;
		int targetBulletCount = 6;
		switch (m_difficult)
		{
			case SEPatternBase.EPatternLevel.e_VeryEasy:
				bulletNum = 2;
				targetBulletCount = 3;
				break;

			case SEPatternBase.EPatternLevel.e_Easy:
				bulletNum = 4;
				break;

			case SEPatternBase.EPatternLevel.e_Hard:
				bulletNum = 10;
				break;
		}

		while (isStart)
		{
			yield return null;
			if (isPause)
			{
				continue;
			}


			if (m_patternState == 0)
			{
				if (m_bulletCount < 5)
				{
					if (m_nowFrame % 10 == 0)
					{
						for (int i = 0; i < bulletNum; i++)
						{
							m_bullet = bulletManager.GetSEBullet();
							// Angles step down by 25 from 25, so six bullets span 25 to -100.
							m_bullet.AddBulletInfo(1, 0, 25 - i * 25, 15, 0, 1.8f);
							m_bullet.ShootBullet(transform.position);
						}

						m_bulletCount++;
					}
				}
				else
				{
					m_patternState = 1;
					m_bulletCount = 0;
					m_nowFrame = 0;
				}
			}

			// The switch resets m_nowFrame to 0, but the loop end still increments it, so the
			// first shot of this state comes at frame 35.
			if (m_patternState == 1 && m_nowFrame > 30)
			{

				if (m_nowFrame % 5 == 0)
				{
					if (!m_isReverse)
					{
						ke = transform.position;
						ke.x += 0.3f;
					}
					else
					{
						ke = transform.position;
						ke.x -= 0.8f;
					}

					m_bullet = bulletManager.GetSEBullet();
					// The angle grows by 3° per shot within a run: 0, 3, 6 and so on.
					m_bullet.AddBulletInfo(1, 4, m_bulletCount * 3, 15, 0, 0.75f);
					m_bullet.ShootBullet(ke);

					m_bulletCount++;
					// A run ends after targetBulletCount shots. It then flips the origin side,
					// counts the run and, on Hard, adds 20 random-angle bullets.
					if (m_bulletCount >= targetBulletCount)
					{
						m_isReverse = !m_isReverse;
						m_bulletCount = 0;
						m_bulletCount2++;
						if (m_difficult == SEPatternBase.EPatternLevel.e_Hard)
						{
							for (int i = 0; i < 20; i++)
							{
								m_bullet = bulletManager.GetSEBullet();
								m_bullet.AddBulletInfo(0, 5, Random.Range(0, 360), 8, 0, 0f);
								m_bullet.ShootBullet(transform.position);
							}
						}
					}
				}

			}

			// After four runs the cycle restarts at state 0. m_bulletCount is already 0 here from
			// the run's end.
			if (m_bulletCount2 > 3)
			{
				m_patternState = 0;
				m_nowFrame = 0;
				m_bulletCount2 = 0;
			}

			m_nowFrame++;
		}
	}
}
