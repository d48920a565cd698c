using UnityEngine;
using System.Collections;

/// <summary>
/// Snake boss pattern: the six sub-objects (states 3 to 8, an arc over the head) fire rings in
/// turn, one sub-object per volley. A ring spreads fast, then slows down, so the rings lie over
/// the screen as a net.
/// </summary>
public class SEPatternSnakeSubCircle : SEPatternBase {

	int m_subIndex = 0;
	int m_addDir = 0;

	void Start () {
		InitPattern();
	}

	public override void StartPattern()
	{
		isStart = true;
		m_nowFrame = 0;
		m_subIndex = 0;
		m_addDir = 0;
		StartCoroutine (ProcessPattern ());
	}

	IEnumerator ProcessPattern()
	{
		int ringBulletCount = 12;	//円の弾数
		int ringFrame = 15;			//円を撃つ間隔
		int targetFrame = 60;		//頭からの自機狙い (0 = なし)

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			ringBulletCount = 8;
			ringFrame = 25;
			targetFrame = 0;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			ringBulletCount = 18;
			ringFrame = 10;
			targetFrame = 40;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % ringFrame == 0) {
				Object[] subObjects = FindObjectsOfType (typeof(SnakeSubObject));
				if (subObjects.Length > 0) {
					if (m_subIndex >= subObjects.Length) {
						m_subIndex = 0;
					}
					SnakeSubObject subObject = (SnakeSubObject)subObjects[m_subIndex];
					for (int i = 0; i < ringBulletCount; i++) {
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo(0, 4, i * (360 / ringBulletCount) + m_addDir, 9, 30, 1.0f);
						m_bullet.AddBulletInfo(0, 4, i * (360 / ringBulletCount) + m_addDir, 3, 0, 1.0f);
						m_bullet.ShootBullet(subObject.transform.position);
					}
					m_subIndex++;
					m_addDir += 11;
				}
			}

			//頭から自機狙い
			if (targetFrame > 0 && m_nowFrame % targetFrame == 0) {
				shootVec = transform.position;
				shootVec.y += 2.5f;
				m_bullet = bulletManager.GetSEBullet ();
				m_bullet.AddBulletInfo(1, 2, 0, 14, 0, 2.0f);
				m_bullet.ShootBullet(shootVec);
			}
			m_nowFrame++;
		}
	}
}
