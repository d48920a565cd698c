/*
 * Fires a two-phase attack from one coroutine and then stops itself. StartPattern ignores a second
 * call while running, zeroes m_nowFrame and launches ProcessPattern, which counts only unpaused
 * frames. The first phase fires fan volleys, and the second fires paired shots. When the second
 * phase's counter passes its limit, the coroutine clears isStart and resets every counter, so
 * StartPattern can run the pattern again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 攻撃パターンを記述したクラス
/// 3WAY弾攻撃
/// </summary>
public class SEAttack2S3Way : SEPatternBase
{
	int m_nowFrame2 = 0;
	int m_bulletCount = 0;
	int m_bulletCount2 = 0;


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
		// These defaults apply to any level that the switch does not name.
		int maxBulletCount = 8;
		int maxBulletCount2 = 12;
		int randRange = 5;

		switch (m_difficult)
		{
			case SEPatternBase.EPatternLevel.e_VeryEasy:
				maxBulletCount = 3;
				maxBulletCount2 = 5;
				randRange = 2;
				break;

			case SEPatternBase.EPatternLevel.e_Easy:
				maxBulletCount = 5;
				maxBulletCount2 = 8;
				randRange = 2;
				break;

			case SEPatternBase.EPatternLevel.e_Hard:
				maxBulletCount = 10;
				maxBulletCount2 = 18;
				randRange = 10;
				break;
		}


		while (isStart)
		{
			yield return null;
			if (isPause)
			{
				continue;
			}

			if (m_bulletCount < maxBulletCount)
			{
				// The yield comes before this check and m_nowFrame starts at 0, so the first fan
				// fires on the first unpaused frame, at angles 25, 0 and -25.
				if (m_nowFrame % 10 == 0)
				{
					for (int i = 0; i < 3; i++)
					{
						// This relies on enum order: levels at or below e_Easy skip i == 1 (angle
						// 0), which leaves two shots per volley.
						if (m_difficult <= SEPatternBase.EPatternLevel.e_Easy)
						{
							if (i != 1)
							{
								m_bullet = bulletManager.GetSEBullet();
								m_bullet.AddBulletInfo(1, 5, 25 - i * 25, 12, 0, 1f);
								m_bullet.ShootBullet(transform.position);
							}
						}
						else
						{
							m_bullet = bulletManager.GetSEBullet();
							m_bullet.AddBulletInfo(1, 5, 25 - i * 25, 12, 0, 1f);
							m_bullet.ShootBullet(transform.position);
						}
					}

					m_bulletCount++;
				}
			}
			else
			{
				if (m_nowFrame % 3 == 0)
				{
					ke = transform.position;
					ke.x += 0.4f;
					m_bullet = bulletManager.GetSEBullet();
					// Unity's int Random.Range excludes its maximum, so with randRange 5 the angle
					// is 270 plus -5 to 4.
					m_bullet.AddBulletInfo(0, 0, 270 + Random.Range(-randRange, randRange), 10, 0, 1.4f);
					m_bullet.ShootBullet(ke);

					ke = transform.position;
					ke.x -= 0.4f;
					m_bullet = bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(0, 0, 270 + Random.Range(-randRange, randRange), 10, 0, 1.4f);
					m_bullet.ShootBullet(ke);


					m_bulletCount2++;
				}
			}

			// This is checked every frame, so with the default limit of 12 the pattern ends on the
			// frame of the 13th paired volley.
			if (m_bulletCount2 > maxBulletCount2)
			{
				isStart = false;
				m_nowFrame = 0;
				m_bulletCount2 = 0;
				m_bulletCount = 0;
			}

			m_nowFrame++;
		}
	}
}
