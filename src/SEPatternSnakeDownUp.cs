using UnityEngine;
using System.Collections;

/// <summary>
/// Awakened snake pattern: down and up. The two sub-objects (states 11 and 12, at the sides)
/// drop fans that fall, stop, and then rise again; the head throws bullets up that come down as
/// rain.
/// </summary>
public class SEPatternSnakeDownUp : SEPatternBase {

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
		int dropBulletCount = 5;	//子オブジェクトの扇の弾数
		int dropFrame = 40;			//子オブジェクトの間隔
		int rainBulletCount = 6;	//雨の弾数
		int rainFrame = 30;			//雨の間隔

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			dropBulletCount = 3;
			dropFrame = 60;
			rainBulletCount = 4;
			rainFrame = 45;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			dropBulletCount = 7;
			dropFrame = 25;
			rainBulletCount = 9;
			rainFrame = 20;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			// The sub-objects need about 60 frames to rise first.
			if (m_nowFrame > 60 && m_nowFrame % dropFrame == 0) {
				Object[] subObjects = FindObjectsOfType (typeof(SnakeSubObject));
				foreach (SnakeSubObject subObject in subObjects) {
					for (int i = 0; i < dropBulletCount; i++) {
						int dir = 270 - (dropBulletCount / 2) * 12 + i * 12;
						m_bullet = bulletManager.GetSEBullet ();
						//下へ、止まって、上へ
						m_bullet.AddBulletInfo(0, 4, dir, 8, 50, 1.0f);
						m_bullet.AddBulletInfo(0, 4, dir, 0, 20, 1.0f);
						m_bullet.AddBulletInfo(0, 4, 360 - dir, 2, 0, 1.0f, 0.05f, 0f);
						m_bullet.ShootBullet(subObject.transform.position);
					}
				}
			}

			//上へ投げて、雨として落ちる
			if (m_nowFrame % rainFrame == 0) {
				shootVec = transform.position;
				shootVec.y += 2.5f;
				for (int i = 0; i < rainBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 0, Random.Range(50, 131), Random.Range(6, 10), 25, 1.0f);
					m_bullet.AddBulletInfo(0, 0, 270 + Random.Range(-10, 11), 1, 0, 1.0f, 0.04f, 0f);
					m_bullet.ShootBullet(shootVec);
				}
			}
			m_nowFrame++;
		}
	}
}
