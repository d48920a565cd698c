using UnityEngine;
using System.Collections;

/// <summary>
/// Spider pattern "MAN": aimed web threads (a line of bullets of one heading at rising speeds)
/// and two streams swinging in opposite directions. It never ends by itself: the awake spider
/// runs it as its last pattern below 40% HP.
/// </summary>
public class SEPatternMAN : SEPatternBase {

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
		int lineFrame = 40;		//糸を撃つ間隔
		int lineBulletCount = 8;	//一本の糸の弾数
		int lineCount = 1;		//糸の本数
		int swingFrame = 4;		//振り回す弾の間隔

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			lineFrame = 60;
			lineBulletCount = 5;
			swingFrame = 8;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			lineFrame = 30;
			lineBulletCount = 10;
			lineCount = 3;
			swingFrame = 3;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			//自機狙いの糸（Hardは3本）
			if (m_nowFrame % lineFrame == 0) {
				for (int i = 0; i < lineCount; i++) {
					for (int j = 0; j < lineBulletCount; j++) {
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo (1, 0, (i - lineCount / 2) * 20, 5 + j, 0, 0, 0, 0);
						m_bullet.ShootBullet (transform.position);
					}
				}
			}

			//左右に振り回す弾
			if (m_nowFrame % swingFrame == 0) {
				// kd sweeps 0..359 one way, the second stream mirrors it.
				kd = (kd + 13) % 360;
				m_bullet = bulletManager.GetSEBullet ();
				m_bullet.AddBulletInfo (0, 2, kd, 7, 0, 0, 0, 0);
				m_bullet.ShootBullet (transform.position);

				m_bullet = bulletManager.GetSEBullet ();
				m_bullet.AddBulletInfo (0, 5, 180 - kd, 7, 0, 0, 0, 0);
				m_bullet.ShootBullet (transform.position);
			}

			m_nowFrame++;
		}
	}
}
