using UnityEngine;
using System.Collections;

/// <summary>
/// Spider boss pattern played while it zigzags up the screen (SEMoveSpiderLR): a steady cross of
/// bullets straight up and down, so it leaves vertical lines behind it, and bursts tossed upward
/// that stop and rain back down. Hard also fires left and right.
/// </summary>
public class SEPatternSpiderUpDown : SEPatternBase {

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
		int attackFrame = 6;	//上下に撃つ間隔
		int tossFrame = 40;		//上に投げる間隔
		int tossCount = 5;		//上に投げる弾数

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			attackFrame = 10;
			tossCount = 3;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			attackFrame = 4;
			tossFrame = 30;
			tossCount = 8;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			//上下
			if (m_nowFrame % attackFrame == 0) {
				for (int i = 0; i < 4; i++) {
					// 90 and 270 always, 0 and 180 only on hard.
					if (i % 2 == 0 && m_difficult != (int)DIFFICULT.HARD) {
						continue;
					}
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, 1, i * 90, 9, 0, 0, 0, 0);
					m_bullet.ShootBullet (transform.position);
				}
			}

			//上に投げて、止まって、降らせる
			if (m_nowFrame % tossFrame == 0) {
				for (int i = 0; i < tossCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, 3, Random.Range (60, 121), Random.Range (6, 11), 30, 1.2f, 0, 0);
					m_bullet.AddBulletInfo (0, 3, 270, 0, 15, 1.2f, 0, 0);
					m_bullet.AddBulletInfo (0, 3, 270 + Random.Range (-10, 11), Random.Range (3, 7), 0, 1.2f, 0.02f, 0);
					m_bullet.ShootBullet (transform.position);
				}
			}

			m_nowFrame++;
		}
	}
}
