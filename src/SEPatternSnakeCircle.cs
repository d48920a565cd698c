using UnityEngine;
using System.Collections;

/// <summary>
/// Snake boss pattern: a turning ring from the snake's head, and, once the two sub-objects
/// (states 1 and 2) have risen, a ring aimed at the hero from each of them.
/// </summary>
public class SEPatternSnakeCircle : SEPatternBase {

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
		int circleBulletCount = 16;	//頭から撃つ円の弾数
		int circleFrame = 30;		//頭から撃つ間隔
		int subBulletCount = 12;	//子オブジェクトから撃つ円の弾数
		int subFrame = 90;			//子オブジェクトから撃つ間隔

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			circleBulletCount = 10;
			circleFrame = 40;
			subBulletCount = 8;
			subFrame = 120;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			circleBulletCount = 24;
			circleFrame = 20;
			subBulletCount = 18;
			subFrame = 60;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			//頭から回る円
			if (m_nowFrame % circleFrame == 0) {
				shootVec = transform.position;
				shootVec.y += 2.5f;
				for (int i = 0; i < circleBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 0, i * (360 / circleBulletCount) + m_addDir, 6, 0, 1.2f);
					m_bullet.ShootBullet(shootVec);
				}
				m_addDir += 7;
			}

			// The sub-objects need about 60 frames to rise, so their rings wait until then.
			if (m_nowFrame > 60 && m_nowFrame % subFrame == 0) {
				Object[] subObjects = FindObjectsOfType (typeof(SnakeSubObject));
				foreach (SnakeSubObject subObject in subObjects) {
					for (int i = 0; i < subBulletCount; i++) {
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo(1, 4, i * (360 / subBulletCount), 8, 0, 1.0f);
						m_bullet.ShootBullet(subObject.transform.position);
					}
				}
			}
			m_nowFrame++;
		}
	}
}
