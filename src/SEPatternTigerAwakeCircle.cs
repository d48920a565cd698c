using UnityEngine;
using System.Collections;

/// <summary>
/// Tiger pattern: roars. Every ringFrame frames a ring of big bullets spreads, stops, and then
/// every bullet rushes at the hero from where it stopped.
/// </summary>
public class SEPatternTigerAwakeCircle : SEPatternBase {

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
		int ringBulletCount = 16;	//円の弾数
		int ringFrame = 50;			//円を撃つ間隔
		int speed = 10;				//自機へ向かう速さ

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			ringBulletCount = 10;
			ringFrame = 70;
			speed = 8;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			ringBulletCount = 24;
			ringFrame = 40;
			speed = 12;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % ringFrame == 0) {
				for (int i = 0; i < ringBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 3, i * (360 / ringBulletCount) + m_addDir, 8, 30, 2.0f);
					m_bullet.AddBulletInfo(0, 3, i * (360 / ringBulletCount) + m_addDir, 0, 30, 2.0f);
					m_bullet.AddBulletInfo(1, 3, 0, speed, 0, 2.0f);
					m_bullet.ShootBullet(transform.position);
				}
				m_addDir += 360 / ringBulletCount / 2;
			}
			m_nowFrame++;
		}
	}
}
