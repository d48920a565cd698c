using UnityEngine;
using System.Collections;

/// <summary>
/// Awake spider pattern played while it moves along the top (SEMoveSpiderTop): the eight legs
/// fire in turn, one pair a volley from the front legs to the back, each a small fan along the
/// leg's own heading. Hard adds an aimed shot from the body.
/// </summary>
public class SEPatternSpiderLeg : SEPatternBase {

	// 足の位置（左側。右側は x を反転）と向き
	private float[] m_legX = { -0.8f, -1.3f, -1.8f, -2.3f };
	private float[] m_legY = { 0.6f, 0.2f, -0.2f, -0.6f };
	private int[] m_legDir = { 200, 220, 240, 260 };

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
		int attackFrame = 8;	//足一組が撃つ間隔
		int fanCount = 3;		//一本の足が撃つ弾数

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			attackFrame = 12;
			fanCount = 2;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			attackFrame = 5;
			fanCount = 5;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % attackFrame == 0) {
				// The leg pairs 0..3 take turns, front to back.
				int leg = m_nowFrame / attackFrame % 4;
				for (int side = -1; side <= 1; side += 2) {
					throwV3 = transform.position;
					throwV3.x -= m_legX [leg] * side;
					throwV3.y += m_legY [leg];
					// Left legs point 200..260, right legs mirror them to 340..280.
					int dir = (side < 0) ? m_legDir [leg] : 540 - m_legDir [leg];
					for (int i = 0; i < fanCount; i++) {
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo (0, 1, dir + (i - fanCount / 2) * 10, 8, 0, 0, 0, 0);
						m_bullet.ShootBullet (throwV3);
					}
				}
			}

			//Hardのみ胴体から自機狙い
			if (m_difficult == (int)DIFFICULT.HARD && m_nowFrame % 30 == 0) {
				m_bullet = bulletManager.GetSEBullet ();
				m_bullet.AddBulletInfo (1, 4, 0, 10, 0, 1.2f, 0, 0);
				m_bullet.ShootBullet (transform.position);
			}

			m_nowFrame++;
		}
	}
}
