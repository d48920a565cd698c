using UnityEngine;
using System.Collections;

/// <summary>
/// Snake boss pattern: crosses. Each volley sends four arms from the head, every arm a line of
/// bullets of rising speed. The arms stop, then slide sideways, so the cross turns like a
/// pinwheel. The next cross is turned 45 degrees (+ and x in turn).
/// </summary>
public class SEPatternSnakeCross : SEPatternBase {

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
		int armLength = 6;		//腕一本の弾数
		int crossFrame = 40;	//十字を撃つ間隔
		int targetFrame = 0;	//自機狙い (0 = なし)

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			armLength = 4;
			crossFrame = 50;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			targetFrame = 60;
			break;
		case (int)DIFFICULT.HARD:		//hard
			armLength = 8;
			crossFrame = 30;
			targetFrame = 30;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			shootVec = transform.position;
			shootVec.y += 2.5f;

			if (m_nowFrame % crossFrame == 0) {
				for (int arm = 0; arm < 4; arm++) {
					int dir = arm * 90 + kd;
					for (int i = 0; i < armLength; i++) {
						m_bullet = bulletManager.GetSEBullet ();
						// Out for 40 frames, still for 20, then sideways (the same way for every
						// arm, so the whole cross turns).
						m_bullet.AddBulletInfo(0, 5, dir, 4 + i * 2, 40, 1.0f);
						m_bullet.AddBulletInfo(0, 5, dir, 0, 20, 1.0f);
						m_bullet.AddBulletInfo(0, 5, dir + 90, 3, 0, 1.0f, 0.05f, 0f);
						m_bullet.ShootBullet(shootVec);
					}
				}
				kd += 45;
			}

			// Normal and hard: a 3-way shot at the hero between the crosses.
			if (targetFrame > 0 && m_nowFrame % targetFrame == targetFrame / 2) {
				for (int i = 0; i < 3; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(1, 1, -15 + i * 15, 12, 0, 1.0f);
					m_bullet.ShootBullet(shootVec);
				}
			}
			m_nowFrame++;
		}
	}
}
