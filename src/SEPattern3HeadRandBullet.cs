/*
 * Every attackFrame frames, fires a burst of bullets with random angles and values from the
 * enemy's position. Each burst also starts a separate coroutine that fires a line of bullets in
 * one random direction. Those line coroutines run on their own and stop only after their last
 * bullet, even after isStart is cleared. Pausing freezes both loops.
 */
using UnityEngine;
using System.Collections;

/**
 * 敵の指定方向に向けて発射するパターン
 *  @date 2014/10/27
 */
public class SEPattern3HeadRandBullet : SEPatternBase {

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

		int 		attackFrame = 3;
		int 		attackBulletCount = 12;

		switch (m_difficult) {
		// easy
		case SEPatternBase.EPatternLevel.e_VeryEasy:
			attackFrame = 5;
			attackBulletCount = 7;
			break;
		// normal
		case SEPatternBase.EPatternLevel.e_Easy:
			attackFrame = 5;
			attackBulletCount = 10;
			break;
		// hard
		case SEPatternBase.EPatternLevel.e_Hard:
			attackFrame = 2;
			attackBulletCount = 13;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			if (m_nowFrame % attackFrame == 0) {
				for (int i = 0; i < attackBulletCount; ++i) {
					// 中の弾を設定
					m_bullet = bulletManager.GetSEBullet();
					// Integer Range excludes its upper bound: the values are 0–4, 0–359 and 5–12.
					// The float Range includes 0.7 and 1.3.
					m_bullet.AddBulletInfo(
						0, Random.Range(0, 5), Random.Range(0, 360), Random.Range(5, 13), 0,
						Random.Range(0.7f, 1.3f),
						0.0f,
						0.0f
					);

					// 発射
					m_bullet.ShootBullet(transform.position);
				}

				// Each line fires at 5-frame spacing across 31 frames by default. The hard level
				// starts a new one every 2 frames, so many overlap.
				StartCoroutine(ProcessArrowBullet(Random.Range(0, 360)));
			}

			m_nowFrame++;
		}
	}

	/**
	 * 大きな矢を発射
	 */
	IEnumerator ProcessArrowBullet(int dir) {
		bool isLoop = true;
		int arrowFrame = 0;
		int arrowBulletCount = 0;
		int arrowShootFrame = 5;
		int arrowMaxCount = 6;

		switch (m_difficult) {
		// easy
		case SEPatternBase.EPatternLevel.e_VeryEasy:
			arrowMaxCount = 5;
			arrowShootFrame = 10;
			break;
		// normal
		case SEPatternBase.EPatternLevel.e_Easy:
			arrowMaxCount = 5;
			break;
		// hard
		case SEPatternBase.EPatternLevel.e_Hard:
			// Hard keeps the defaults: 7 bullets, 5 frames apart.
			break;
		}

		while (isLoop) {
			yield return null;
			// Paused frames do not advance arrowFrame, so the spacing holds across a pause.
			if (isPause) {
				continue;
			}
			if (arrowFrame % arrowShootFrame == 0) {
				// 通常中を設定
				m_bullet = bulletManager.GetSEBullet();
				m_bullet.AddBulletInfo(
					0, 4, dir, 12, 0,
					0.0f,
					0.0f,
					0.0f
				);

				// 発射
				m_bullet.ShootBullet(transform.position);

				arrowBulletCount += 1;
				// The check runs after the increment, so the line has arrowMaxCount + 1 bullets,
				// e.g. 6 on the easy levels.
				if (arrowBulletCount > arrowMaxCount) {
					isLoop = false;
				}
			}

			arrowFrame++;
		}
	}
}
