using UnityEngine;
using System.Collections;

/// <summary>
/// Spider boss pattern: spins a web. Radial threads (bullets of one heading at rising speeds) and
/// rings run out together, stop for a while as a web, then the threads fly on outward and the
/// rings drop onto the player.
/// </summary>
public class SEPatternSpiderWeb : SEPatternBase {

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
		int threadCount = 8;	//縦糸の数
		int ringCount = 3;		//横糸の数
		int webFrame = 150;		//巣を張る間隔
		int lineFrame = 30;		//自機狙いの糸の間隔

		//難易度により異なる弾幕
		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			threadCount = 6;
			ringCount = 2;
			lineFrame = 50;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			threadCount = 12;
			ringCount = 4;
			webFrame = 100;
			lineFrame = 20;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			// Frame 0 spins the first web. All its bullets move for 40 frames, hold for 60, then
			// go on, so the threads and rings keep their shape while they wait.
			if (m_nowFrame % webFrame == 0) {
				kd = Random.Range (0, 360 / threadCount);

				//縦糸：速さの違う弾が同じ方向に並ぶ
				for (int i = 0; i < threadCount; i++) {
					for (int j = 0; j < 6; j++) {
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo (0, 0, i * (360 / threadCount) + kd, 2 + j * 2, 40, 0, 0, 0);
						m_bullet.AddBulletInfo (0, 0, i * (360 / threadCount) + kd, 0, 60, 0, 0, 0);
						m_bullet.AddBulletInfo (0, 0, i * (360 / threadCount) + kd, 2, 0, 0, 0.05f, 0);
						m_bullet.ShootBullet (transform.position);
					}
				}

				//横糸：縦糸の間に円を張り、最後は自機に降ってくる
				int ringBulletCount = threadCount * 3;
				for (int r = 0; r < ringCount; r++) {
					for (int i = 0; i < ringBulletCount; i++) {
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo (0, 2, i * (360 / ringBulletCount) + kd, 4 + r * 3, 40, 0.8f, 0, 0);
						m_bullet.AddBulletInfo (0, 2, i * (360 / ringBulletCount) + kd, 0, 60 + r * 10, 0.8f, 0, 0);
						m_bullet.AddBulletInfo (1, 2, Random.Range (-20, 20), 3, 0, 0.8f, 0.03f, 0);
						m_bullet.ShootBullet (transform.position);
					}
				}
			}

			//自機狙いの糸
			if (m_nowFrame % lineFrame == 0) {
				for (int j = 0; j < 4; j++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (1, 4, 0, 6 + j, 0, 0, 0, 0);
					m_bullet.ShootBullet (transform.position);
				}
			}

			m_nowFrame++;
		}
	}
}
