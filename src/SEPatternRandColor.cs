using UnityEngine;
using System.Collections;

/// <summary>
/// Awake spider pattern: bullets of random colour sprayed downward at random headings and speeds,
/// and every 60 frames a ring whose bullets each take a random colour and a speed set by that
/// colour, so the ring breaks up into layers of colour.
/// </summary>
public class SEPatternRandColor : SEPatternBase {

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
		int attackFrame = 4;	//ばらまきの間隔
		int attackBulletCount = 3;	//一度にばらまく弾数
		int ringCount = 24;		//円の弾数

		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			attackFrame = 6;
			attackBulletCount = 2;
			ringCount = 18;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
		case (int)DIFFICULT.HARD:
			attackFrame = 3;
			attackBulletCount = 4;
			ringCount = 36;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			//色も方向も速さもランダム
			if (m_nowFrame % attackFrame == 0) {
				for (int i = 0; i < attackBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, Random.Range (0, 6), Random.Range (200, 341), Random.Range (4, 10), 0, 0, 0, 0);
					m_bullet.ShootBullet (transform.position);
				}
			}

			// The picture index 0..5 also sets the speed 4..9.
			if (m_nowFrame % 60 == 0) {
				int d = Random.Range (0, 360 / ringCount);
				for (int i = 0; i < ringCount; i++) {
					int color = Random.Range (0, 6);
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo (0, color, i * (360 / ringCount) + d, 4 + color, 0, 1.0f, 0, 0);
					m_bullet.ShootBullet (transform.position);
				}
			}

			m_nowFrame++;
		}
	}
}
