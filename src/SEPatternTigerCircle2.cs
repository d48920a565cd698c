using UnityEngine;
using System.Collections;

/// <summary>
/// Awakened tiger pattern, fired while the tiger moves about: rings that curl (each ring turns
/// the other way from the last) and then fly straight, and aimed 3-way shots above easy.
/// </summary>
public class SEPatternTigerCircle2 : SEPatternBase {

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
		int ringBulletCount = 14;	//円の弾数
		int ringFrame = 20;			//円を撃つ間隔
		int targetFrame = 45;		//自機狙いの間隔 (0 = なし)

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			ringBulletCount = 10;
			ringFrame = 30;
			targetFrame = 0;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			ringBulletCount = 20;
			ringFrame = 14;
			targetFrame = 30;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % ringFrame == 0) {
				float turn = (m_nowFrame / ringFrame % 2 == 0) ? 1.5f : -1.5f;
				int addDir = Random.Range(0, 360 / ringBulletCount);
				for (int i = 0; i < ringBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					//曲がってから、まっすぐ
					m_bullet.AddBulletInfo(0, 4, i * (360 / ringBulletCount) + addDir, 6, 60, 1.0f, 0f, turn);
					m_bullet.AddBulletInfo(0, 4, i * (360 / ringBulletCount) + addDir + (int)(turn * 60), 6, 0, 1.0f);
					m_bullet.ShootBullet(transform.position);
				}
			}

			if (targetFrame > 0 && m_nowFrame % targetFrame == 0) {
				for (int i = 0; i < 3; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(1, 1, -20 + i * 20, 13, 0, 1.0f);
					m_bullet.ShootBullet(transform.position);
				}
			}
			m_nowFrame++;
		}
	}
}
