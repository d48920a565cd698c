using UnityEngine;
using System.Collections;

/// <summary>
/// Tiger pattern: turning rings whose bullets have three speeds (a flower as they spread), and
/// every 100 frames a slow ring of big arrows with one arrow on the hero.
/// </summary>
public class SEPatternTigerCircle : SEPatternBase {

	int m_addDir = 0;

	void Start () {
		InitPattern();
	}

	public override void StartPattern()
	{
		isStart = true;
		m_nowFrame = 0;
		m_addDir = 0;
		StartCoroutine (ProcessPattern ());
	}

	IEnumerator ProcessPattern()
	{
		int circleBulletCount = 12;	//円の弾数
		int circleFrame = 12;		//円を撃つ間隔
		int bigBulletCount = 12;	//大きい矢の数

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			circleBulletCount = 9;
			circleFrame = 16;
			bigBulletCount = 8;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			circleBulletCount = 18;
			circleFrame = 8;
			bigBulletCount = 18;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % circleFrame == 0) {
				for (int i = 0; i < circleBulletCount; i++) {
					// Speeds 5, 7, 9 in turn around the ring, so each ring spreads as a flower.
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 0, i * (360 / circleBulletCount) + m_addDir, 5 + (i % 3) * 2, 0, 1.0f);
					m_bullet.ShootBullet(transform.position);
				}
				m_addDir += 7;
			}

			//大きい矢
			if (m_nowFrame % 100 == 50) {
				for (int i = 0; i < bigBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(1, 2, i * (360 / bigBulletCount), 5, 0, 3.5f);
					m_bullet.ShootBullet(transform.position);
				}
			}
			m_nowFrame++;
		}
	}
}
