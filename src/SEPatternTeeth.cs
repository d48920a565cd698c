using UnityEngine;
using System.Collections;

/// <summary>
/// Awakened tiger pattern: bites. Every biteFrame frames a row of teeth (a zigzag front: the
/// bullets of the fan go fast and slow in turn) spreads downwards, and two fangs, one from each
/// side of the mouth, curve in towards each other on the hero.
/// </summary>
public class SEPatternTeeth : SEPatternBase {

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
		int teethCount = 14;	//歯の弾数
		int biteFrame = 60;		//噛みつきの間隔
		int fangLength = 5;		//牙一本の弾数

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			teethCount = 10;
			biteFrame = 80;
			fangLength = 3;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			teethCount = 20;
			biteFrame = 45;
			fangLength = 7;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % biteFrame == 0) {
				//歯 : 200..340度
				for (int i = 0; i < teethCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 0, 200 + i * (140 / (teethCount - 1)), (i % 2 == 0) ? 9 : 6, 0, 1.2f);
					m_bullet.ShootBullet(transform.position);
				}
			}

			//牙 : half a bite later, aimed 30 degrees off the hero, turning in for 30 frames, then
			// aimed at the hero again.
			if (m_nowFrame % biteFrame == biteFrame / 2) {
				for (int i = 0; i < fangLength; i++) {
					throwV3 = transform.position;
					throwV3.x -= 1.0f;
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(1, 2, -30, 10 + i, 30, 2.0f, 0f, 1.0f);
					m_bullet.AddBulletInfo(1, 2, 0, 10 + i, 0, 2.0f);
					m_bullet.ShootBullet(throwV3);

					throwV3 = transform.position;
					throwV3.x += 1.0f;
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(1, 2, 30, 10 + i, 30, 2.0f, 0f, -1.0f);
					m_bullet.AddBulletInfo(1, 2, 0, 10 + i, 0, 2.0f);
					m_bullet.ShootBullet(throwV3);
				}
			}
			m_nowFrame++;
		}
	}
}
