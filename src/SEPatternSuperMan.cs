using UnityEngine;
using System.Collections;

/// <summary>
/// Awake spider pattern, the stronger MAN: a turning multi-way spiral, aimed web threads in a
/// three-way fan, and every 200 frames a ring that stops and then turns on the player together.
/// </summary>
public class SEPatternSuperMan : SEPatternBase {

	void Start () {
		InitPattern();
	}

	public override void StartPattern()
	{
		isStart = true;
		m_nowFrame = 0;
		kd = 0;
		StartCoroutine (ProcessPattern ());
	}

	IEnumerator ProcessPattern()
	{
		int spiralCount = 4;	//螺旋の本数
		int spiralFrame = 6;	//螺旋の間隔
		int lineBulletCount = 6;	//一本の糸の弾数
		int ringCount = 24;		//止まる円の弾数

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			spiralCount = 3;
			spiralFrame = 8;
			lineBulletCount = 4;
			ringCount = 18;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			spiralCount = 6;
			spiralFrame = 4;
			lineBulletCount = 8;
			ringCount = 36;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			//螺旋
			if (m_nowFrame % spiralFrame == 0) {
				for (int i = 0; i < spiralCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, 2, i * (360 / spiralCount) + kd, 7, 0, 0, 0, 0);
					m_bullet.ShootBullet (transform.position);
				}
				kd += 11;
			}

			//自機狙いの糸三本
			if (m_nowFrame % 50 == 0) {
				for (int i = 0; i < 3; i++) {
					for (int j = 0; j < lineBulletCount; j++) {
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo (1, 0, (i - 1) * 25, 6 + j, 0, 0, 0, 0);
						m_bullet.ShootBullet (transform.position);
					}
				}
			}

			// The ring opens for 30 frames, holds 40, then every bullet aims at the player from
			// where it stopped.
			if (m_nowFrame % 200 == 100) {
				for (int i = 0; i < ringCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, 5, i * (360 / ringCount), 6, 30, 1.2f, 0, 0);
					m_bullet.AddBulletInfo (0, 5, i * (360 / ringCount), 0, 40, 1.2f, 0, 0);
					m_bullet.AddBulletInfo (1, 5, 0, 8, 0, 1.2f, 0, 0);
					m_bullet.ShootBullet (transform.position);
				}
			}

			m_nowFrame++;
		}
	}
}
