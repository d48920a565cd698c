using UnityEngine;
using System.Collections;

/// <summary>
/// Awakened snake pattern: left and right. The head swings its stream from left to right and
/// back, and every 150 frames throws walls to both sides that then fall as curtains.
/// </summary>
public class SEPatternSnakeLeftRight : SEPatternBase {

	int m_addDir = 3;

	void Start () {
		InitPattern();
	}

	public override void StartPattern()
	{
		isStart = true;
		m_nowFrame = 0;
		kd = 200;
		m_addDir = 3;
		StartCoroutine (ProcessPattern ());
	}

	IEnumerator ProcessPattern()
	{
		int streamFrame = 4;		//首振りの間隔
		int streamBulletCount = 2;	//一度に撃つ弾数
		int wallBulletCount = 8;	//左右の壁の弾数

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			streamFrame = 6;
			streamBulletCount = 1;
			wallBulletCount = 5;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			streamFrame = 3;
			streamBulletCount = 3;
			wallBulletCount = 12;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			shootVec = transform.position;
			shootVec.y += 2.5f;

			//首振り : kd moves between 200 and 340 degrees and turns back at each end.
			if (m_nowFrame % streamFrame == 0) {
				for (int i = 0; i < streamBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 1, kd + i * 8, 11, 0, 1.0f);
					m_bullet.ShootBullet(shootVec);
				}
				kd += m_addDir;
				if (kd >= 340 || kd <= 200) {
					m_addDir = -m_addDir;
				}
			}

			//左右の壁
			if (m_nowFrame % 150 == 75) {
				for (int i = 0; i < wallBulletCount; i++) {
					// Each bullet goes its own distance sideways, then falls.
					int frame = 10 + i * (100 / wallBulletCount);
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 4, 180, 8, frame, 1.0f);
					m_bullet.AddBulletInfo(0, 4, 270, 4, 0, 1.0f);
					m_bullet.ShootBullet(shootVec);

					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 4, 0, 8, frame, 1.0f);
					m_bullet.AddBulletInfo(0, 4, 270, 4, 0, 1.0f);
					m_bullet.ShootBullet(shootVec);
				}
			}
			m_nowFrame++;
		}
	}
}
