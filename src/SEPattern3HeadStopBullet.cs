using UnityEngine;
using System.Collections;

/// <summary>
/// Awake three-head pattern: each head fires a ring that runs out, stops, and sets off again
/// accelerating. The centre head's ring leaves first and the side heads' follow, 15 frames apart.
/// </summary>
public class SEPattern3HeadStopBullet : SEPatternBase {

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
		int ringFrame = 90;		//円を撃つ間隔
		int ringCount = 24;		//一つの円の弾数

		//難易度により異なる弾幕
		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			ringFrame = 120;
			ringCount = 16;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			ringFrame = 60;
			ringCount = 36;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % ringFrame == 0) {
				for (int head = 0; head < 3; head++) {
					//頭の位置：真ん中、左、右
					shootVec = transform.position;
					if (head > 0) {
						shootVec.x += (head == 1) ? -1.1f : 1.1f;
						shootVec.y += 1.2f;
					}
					for (int i = 0; i < ringCount; i++) {
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo (0, head, i * (360 / ringCount) + kd, 8, 25, 1.0f, 0, 0);
						m_bullet.AddBulletInfo (0, head, i * (360 / ringCount) + kd, 0, 50 + head * 15, 1.0f, 0, 0);
						m_bullet.AddBulletInfo (0, head, i * (360 / ringCount) + kd, 1, 0, 1.0f, 0.04f, 0);
						m_bullet.ShootBullet (shootVec);
					}
				}
				kd += 7;
			}

			m_nowFrame++;
		}
	}
}
