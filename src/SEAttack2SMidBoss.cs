/*
 * Runs a mid-boss cycle driven by m_patternState. State 0 calls FirstPattern on each unpaused
 * frame, state 1 waits, and state 2 calls SecondPattern, which hands back to state 0. Each phase
 * moves to the next once its own counters run out. The phases share m_nowFrame, m_bulletCount,
 * m_bulletCount2 and the inherited angle offset kd, and each phase resets the counters when it
 * hands off. Nothing in this class clears isStart, so the loop runs until something else does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 中ボスの攻撃パターンを記述したクラス
/// </summary>
public class SEAttack2SMidBoss : SEPatternBase
{

	int m_nowFrame2 = 0;

	int m_bulletCount = 0;
	int m_bulletCount2 = 0;
	int m_patternState = 0;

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
		while (isStart)
		{
			yield return null;
			if (isPause)
			{
				continue;
			}

			if (m_patternState == 0)
			{
				FirstPattern();
			}
			else if (m_patternState == 1)
			{
				// Counting up from 0, the counter reaches 46 before this test passes, so the wait
				// lasts 46 unpaused frames with no fire.
				m_nowFrame++;

				if (m_nowFrame > 45)
				{
					m_patternState = 2;
					m_nowFrame = 0;
				}
			}
			else
			{
				SecondPattern();
			}

		}

	}

	private void FirstPattern()
	{
		ke = transform.position;
		int randRange = 3;
		int nowBulletCount = 12;

		switch (m_difficult)
		{
			case SEPatternBase.EPatternLevel.e_VeryEasy:
				randRange = 0;
				nowBulletCount = 5;
				break;

			case SEPatternBase.EPatternLevel.e_Easy:
				randRange = 0;
				nowBulletCount = 6;
				break;

			case SEPatternBase.EPatternLevel.e_Hard:
				randRange = 5;
				break;
		}

		if (m_nowFrame % 5 == 0)
		{
			// Integer division sets the ring spacing: 12 directions give 30° and 5 give 72°. Each
			// direction gets three bullets 2° apart, rotated by kd plus jitter.
			for (int i = 0; i < nowBulletCount; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					m_bullet = bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(0, 4, kd + i * (360 / nowBulletCount) + j * 2 + Random.Range(-randRange, randRange), 17, 0, 0f);
					m_bullet.ShootBullet(ke);
				}
			}
			m_bulletCount++;
			// kd alternates between 0 and 15 every fifth volley, and m_bulletCount2 counts those
			// switches.
			if (m_bulletCount % 5 == 0 && m_bulletCount != 0)
			{
				if (kd == 0)
				{
					kd = 15;
				}
				else
				{
					kd = 0;
				}
				m_bulletCount2++;
			}

			if (m_difficult > SEPatternBase.EPatternLevel.e_VeryEasy)
			{
				for (int i = 0; i < 2; i++)
				{

					m_bullet = bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(0, 0, Random.Range(0, 360), 10, 0, 0f);
					m_bullet.ShootBullet(transform.position);
				}
			}
		}

		// The fourth switch (count above 3) ends this phase after 20 volleys, one every fifth
		// frame. m_nowFrame advances only while the phase continues.
		if (m_bulletCount2 > 3)
		{
			m_nowFrame = 0;
			m_bulletCount = 0;
			m_bulletCount2 = 0;
			m_patternState = 1;
		}
		else
		{
			m_nowFrame++;
		}
	}

	private void SecondPattern()
	{
		ke = transform.position;
		int speedChangeFrame = 20;
		int speedChangeFrame2 = 30;
		float randSpeed = 0.0f;

		switch (m_difficult)
		{
			case SEPatternBase.EPatternLevel.e_VeryEasy:
				speedChangeFrame = 35;
				speedChangeFrame2 = 12;
				break;

			case SEPatternBase.EPatternLevel.e_Easy:
				speedChangeFrame = 35;
				speedChangeFrame2 = 15;
				break;

			case SEPatternBase.EPatternLevel.e_Hard:
				speedChangeFrame = 10;
				randSpeed = 0.3f;
				break;
		}


		if (m_nowFrame % 5 == 0)
		{
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					m_bullet = bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(0, 4, kd + i * 60 + j * 2, 17, 0, 0f);
					m_bullet.ShootBullet(ke);
				}
			}


			m_bulletCount++;
			if (m_bulletCount % 5 == 0 && m_bulletCount != 0)
			{
				if (kd == 0)
				{
					kd = 30;
				}
				else
				{
					kd = 0;
				}
				m_bulletCount2++;
			}

		}

		if (m_nowFrame % speedChangeFrame == 0)
		{
			for (int i = 0; i < speedChangeFrame2; i++)
			{
				m_bullet = bulletManager.GetSEBullet();
				// Each bullet gets two AddBulletInfo calls, and the second adds -3 to 2 degrees of
				// jitter and passes randSpeed. The default of 30 bullets gives 12° spacing, 12
				// gives 30° and 15 gives 24°.
				m_bullet.AddBulletInfo(0, 2, i * (360 / speedChangeFrame2), 10, 15, 1.3f);
				m_bullet.AddBulletInfo(0, 2, i * (360 / speedChangeFrame2) + Random.Range(-3, 3), 10, 0, 1.3f, 0, randSpeed);
				m_bullet.ShootBullet(ke);
			}
		}

		// Four kd switches, at 20 volleys every fifth frame, return the cycle to FirstPattern.
		if (m_bulletCount2 > 3)
		{
			m_nowFrame = 0;
			m_bulletCount = 0;
			m_bulletCount2 = 0;
			m_patternState = 0;
		}
		else
		{
			m_nowFrame++;
		}
	}

}
