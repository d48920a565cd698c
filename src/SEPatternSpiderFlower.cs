using UnityEngine;
using System.Collections;

/// <summary>
/// Spider boss pattern: a turning flower. Each volley sends pairs of bullets that curve in
/// opposite directions for 60 frames, so the pairs cross and draw petals, then fly straight on.
/// Hard adds an aimed three-way shot.
/// </summary>
public class SEPatternSpiderFlower : SEPatternBase {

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
		int petalCount = 8;		//花びらの数
		int attackFrame = 20;	//花を撃つ間隔

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			petalCount = 6;
			attackFrame = 30;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			petalCount = 12;
			attackFrame = 15;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % attackFrame == 0) {
				for (int i = 0; i < petalCount; i++) {
					// Turning 1.5 degrees a frame for 60 frames bends each bullet by 90 degrees,
					// so its straight part leaves at dir + 90 or dir - 90.
					int dir = i * (360 / petalCount) + m_addDir;
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, 3, dir, 6, 60, 1.0f, 0, 1.5f);
					m_bullet.AddBulletInfo (0, 3, dir + 90, 6, 0, 1.0f, 0, 0);
					m_bullet.ShootBullet (transform.position);

					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, 4, dir, 6, 60, 1.0f, 0, -1.5f);
					m_bullet.AddBulletInfo (0, 4, dir - 90, 6, 0, 1.0f, 0, 0);
					m_bullet.ShootBullet (transform.position);
				}
				//花が少しずつ回る
				m_addDir += 7;
			}

			//Hardのみ自機狙い
			if (m_difficult == (int)DIFFICULT.HARD && m_nowFrame % 60 == 30) {
				for (int i = 0; i < 3; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (1, 1, -15 + i * 15, 9, 0, 0, 0, 0);
					m_bullet.ShootBullet (transform.position);
				}
			}

			m_nowFrame++;
		}
	}
}
