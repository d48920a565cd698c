using UnityEngine;
using System.Collections;

/// <summary>
/// Awakened snake pattern: strikes. Every 90 frames the head spits a fan of venom downwards,
/// then strikes at the hero with a run of fast arrows.
/// </summary>
public class SEPatternSnakeAttack : SEPatternBase {

	void Start () {
		InitPattern();
	}

	public override void StartPattern()
	{
		isStart = true;
		m_nowFrame = 0;
		StartCoroutine (ProcessPattern ());
	}

	IEnumerator ProcessPattern()
	{
		int fanBulletCount = 15;	//毒の弾数
		int strikeCount = 6;		//自機狙いの矢の数
		int strikeFrame = 4;		//矢の間隔

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			fanBulletCount = 9;
			strikeCount = 4;
			strikeFrame = 6;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			fanBulletCount = 24;
			strikeCount = 10;
			strikeFrame = 3;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			shootVec = transform.position;
			shootVec.y += 2.5f;
			int cycleFrame = m_nowFrame % 90;

			//毒 (200..340度、速さはばらばら)
			if (cycleFrame == 0) {
				for (int i = 0; i < fanBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, Random.Range(3, 5), 200 + i * (140 / fanBulletCount), Random.Range(4, 9), 0, 1.0f);
					m_bullet.ShootBullet(shootVec);
				}
			}

			//噛みつき
			if (cycleFrame >= 30 && cycleFrame < 30 + strikeCount * strikeFrame && (cycleFrame - 30) % strikeFrame == 0) {
				m_bullet = bulletManager.GetSEBullet ();
				m_bullet.AddBulletInfo(1, 1, Random.Range(-3, 4), 16, 0, 1.2f);
				m_bullet.ShootBullet(shootVec);
			}
			m_nowFrame++;
		}
	}
}
