using UnityEngine;
using System.Collections;

/// <summary>
/// Tiger pattern: claw lines. Every lineFrame frames the tiger slashes at the hero from its
/// left or right paw (in turn): a few lines aimed around the hero, each line a row of bullets
/// of rising speed in one direction. SEPatternTigerLine2 is the fan pattern beside it.
/// </summary>
public class SEPatternTigerLine : SEPatternBase {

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
		int lineCount = 3;		//線の数
		int lineLength = 6;		//一本の弾数
		int lineFrame = 40;		//撃つ間隔

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			lineCount = 2;
			lineLength = 4;
			lineFrame = 60;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			lineCount = 5;
			lineLength = 8;
			lineFrame = 30;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % lineFrame == 0) {
				throwV3 = transform.position;
				throwV3.x += (m_nowFrame / lineFrame % 2 == 0) ? -1.2f : 1.2f;
				throwV3.y -= 0.5f;
				for (int j = 0; j < lineCount; j++) {
					// Lines 20 degrees apart, centred on the hero.
					int dir = (j - lineCount / 2) * 20 + ((lineCount % 2 == 0) ? 10 : 0);
					for (int i = 0; i < lineLength; i++) {
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo(1, 1, dir, 8 + i * 2, 0, 1.0f);
						m_bullet.ShootBullet(throwV3);
					}
				}
			}
			m_nowFrame++;
		}
	}
}
