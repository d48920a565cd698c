/*
 * Runs a per-frame coroutine, started by StartPattern, that fires mirrored fans of bullets from
 * points left and right above the enemy every attackFrame frames, plus a ring from the enemy's
 * centre every 120 frames. Difficulty changes only the fan interval, angle step, fan size and ring
 * size. kd grows with each fan volley and is reset once it passes 150. transCount counts those
 * resets and decides which way the fans sweep. Paused frames neither fire nor advance m_nowFrame.
 */
using UnityEngine;
using System.Collections;

/**
 * 敵の指定方向に向けて発射するパターン
 *  @date 2014/10/27
 */
public class SEPattern3HeadLeftRight : SEPatternBase {

	private int 	m_bulletCount;

	void Start() {
		InitPattern();
	}

	public override void StartPattern() {
		isStart = true;

		StartCoroutine(ProcessPattern());
	}

	/**
	 * パターン制御
	 */
	IEnumerator ProcessPattern() {
		m_nowFrame = 0;

		// 難易度ごとの速度設定取得
		int 		transCount = 0;
		int 		circleBulletCount = 45;
		// 自機狙いの発射フレーム
		int			attackFrame = 5;
		// 発射する角度の増加値
		int			addDirValue = 6;
		// 発射する弾の数
		int			attackBulletCount1 = 5;

		// Levels without a case here keep the defaults above.
		switch (m_difficult) {
		// easy
		case SEPatternBase.EPatternLevel.e_VeryEasy:
			attackFrame = 8;
			addDirValue = 8;
			attackBulletCount1 = 4;
			circleBulletCount = 24;
			break;
		// normal
		case SEPatternBase.EPatternLevel.e_Easy:
			attackFrame = 8;
			addDirValue = 8;
			attackBulletCount1 = 4;
			circleBulletCount = 30;
			break;
		// hard
		case SEPatternBase.EPatternLevel.e_Hard:
			attackFrame = 4;
			addDirValue = 5;
			attackBulletCount1 = 6;
			circleBulletCount = 60;
			break;
		}

		// The loop waits one frame first, so the first volley comes the frame after StartPattern;
		// setting isStart false ends it.
		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			// 連射
			if (m_nowFrame % attackFrame == 0) {
				// With the defaults, kd rises by 6 per volley: 6, 12, … until it passes 150 at
				// 156.
				kd += addDirValue;
				// Each pass fires one bullet per side. With 5 bullets the left angles are 80, 105,
				// 130, 155, 180 and the right are 110, 85, 60, 35, 10.
				for (int i = 0; i < attackBulletCount1; ++i) {
					// 連中の弾を発射
					throwV3 = transform.position;	// 発射位置
					throwV3.x -= 1.1f;
					throwV3.y += 1.2f;

					// 通常中を設定
					m_bullet = bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(
						0, 5, 80 + (i * 25), 10, 80,
						1.0f,
						0.0f,
						2.0f
					);

					// For transCount 0 and 1 the left fan's second entry subtracts kd; for 2 and 3
					// it adds it. The right fan does the opposite, so the sweep reverses after
					// every two resets.
					if (transCount >= 2) {
						m_bullet.AddBulletInfo(
							0, 5, 80 + (i * 25) + kd, 1, 0,
							1.0f,
							0.05f,
							0.0f);
					} else {
						m_bullet.AddBulletInfo(
							0, 5, 80 + (i * 25) - kd, 1, 0,
							1.0f,
							0.05f,
							0.0f);
					}
					// 発射
					m_bullet.ShootBullet(throwV3);

					// 連中の弾を発射
					throwV3 = transform.position;	// 発射位置
					throwV3.x += 1.1f;
					throwV3.y += 1.2f;

					// 通常中を設定
					m_bullet = bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(
						0, 5, 110 - (i * 25), 10, 80,
						1.0f,
						0.0f,
						-2.0f
					);
					if (transCount >= 2) {
						m_bullet.AddBulletInfo(
							0, 5, 110 - (i * 25) - kd, 1, 0,
							1.0f,
							0.05f,
							0.0f);
					} else {
						m_bullet.AddBulletInfo(
							0, 5, 110 - (i * 25) + kd, 1, 0,
							1.0f,
							0.05f,
							0.0f);
					}
					// 発射
					m_bullet.ShootBullet(throwV3);
				}

				if (kd > 150) {
					// 方向をもとにもどして左へ
					kd = 0;
					// transCount cycles 0, 1, 2, 3, 0.
					transCount++;
					if (transCount >= 4) {
						transCount=0;
					}
				}
			}

			// ばらまきの弾を発射
			if (m_nowFrame % 120 == 0) {
				int cnt = 0;
				int max = 4;
				// The integer Range excludes its upper bound, so the ring's rotation offset is 0
				// to 4 degrees.
				int d = UnityEngine.Random.Range(0, 5);
				for (int i = 0; i < circleBulletCount; ++i) {
					// 中の弾を設定
					m_bullet = bulletManager.GetSEBullet();
					// Integer division sets the spacing: 45 bullets gives 8 degrees, 24 gives 15,
					// 30 gives 12, 60 gives 6, which covers 360 degrees for each level.
					m_bullet.AddBulletInfo(
						1, 4, (i * (360 / circleBulletCount)) + d, 6, 60,
						0.0f,
						0.0f,
						0.0f
					);

					// cnt repeats 0 to 3, so this entry's fourth value runs 10, 9, 8, 7 around the
					// ring.
					m_bullet.AddBulletInfo(
						1, 4, (i * (360 / circleBulletCount)) + d, 6 + max - cnt, 30,
						0.0f,
						0.0f,
						0.0f
					);

					m_bullet.AddBulletInfo(
						1, 4, (i * (360 / circleBulletCount)) + d, 6, 60,
						0.0f,
						0.0f,
						0.0f
					);

					// 発射
					m_bullet.ShootBullet(transform.position);

					cnt++;
					if (cnt >= 4) {
						cnt = 0;
					}
				}
			}

			m_nowFrame++;
		}
	}
}
