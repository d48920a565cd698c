using UnityEngine;
using System.Collections;

/// <summary>
/// Awake three-head pattern: for 60 frames of each 120 the heads take turns scattering bullets,
/// which stop where they are; at frame 100 of the cycle they all turn on the player at once.
/// </summary>
public class SEPattern3HeadStopTarget : SEPatternBase {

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
		int attackFrame = 4;	//撒く間隔
		int attackBulletCount = 4;	//一度に撒く弾数
		int targetSpeed = 7;

		//難易度により異なる弾幕
		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			attackFrame = 6;
			attackBulletCount = 3;
			targetSpeed = 5;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			attackFrame = 3;
			attackBulletCount = 5;
			targetSpeed = 9;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			int cycleFrame = m_nowFrame % 120;
			if (cycleFrame < 60 && cycleFrame % attackFrame == 0) {
				//撃つ頭を順番に替える：真ん中、左、右
				int head = (cycleFrame / attackFrame) % 3;
				shootVec = transform.position;
				if (head > 0) {
					shootVec.x += (head == 1) ? -1.1f : 1.1f;
					shootVec.y += 1.2f;
				}
				for (int i = 0; i < attackBulletCount; i++) {
					// Each bullet moves 20 frames and then waits 80 - cycleFrame, so every bullet
					// of the cycle aims at cycle frame 100.
					int dir = Random.Range (0, 360);
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, 4, dir, Random.Range (5, 10), 20, 0, 0, 0);
					m_bullet.AddBulletInfo (0, 4, dir, 0, 80 - cycleFrame, 0, 0, 0);
					m_bullet.AddBulletInfo (1, 4, Random.Range (-3, 4), targetSpeed, 0, 0, 0, 0);
					m_bullet.ShootBullet (shootVec);
				}
			}

			m_nowFrame++;
		}
	}
}
