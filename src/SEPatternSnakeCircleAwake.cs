/*
 * Runs the pattern as a coroutine started by StartPattern. Ring size, ring interval and big-ring
 * size are chosen once from m_difficult. Every unpaused frame re-reads the boss position, fires
 * rings whenever m_nowFrame hits the interval, and fires the big ring at frame 50 of each 100.
 * Each bullet is taken from the SEBullet pool and given a single segment with changeFrame 0, so it
 * flies straight until it leaves the screen.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Awakened snake pattern: two rings from the head turning the opposite ways, and a slow ring of
/// big bullets every 100 frames.
/// </summary>
public class SEPatternSnakeCircleAwake : SEPatternBase {

	int m_addDir = 0;

	void Start () {
		InitPattern();
	}

	public override void StartPattern()
	{
		isStart = true;
		m_nowFrame = 0;
		m_addDir = 0;
		StartCoroutine (ProcessPattern ());
	}

	IEnumerator ProcessPattern()
	{
		int circleBulletCount = 12;	//円の弾数
		int circleFrame = 12;		//円を撃つ間隔
		int bigBulletCount = 10;	//大きい弾の数

		// Any difficulty value other than the three listed keeps the NORMAL defaults.
		switch (m_difficult) {
		case (int)DIFFICULT.EASY:	//easy
			circleBulletCount = 8;
			circleFrame = 20;
			bigBulletCount = 6;
			break;
		case (int)DIFFICULT.NORMAL:		//normal
			break;
		case (int)DIFFICULT.HARD:		//hard
			circleBulletCount = 18;
			circleFrame = 8;
			bigBulletCount = 15;
			break;
		}

		while (isStart) {
			yield return null;
			if (isPause) {
				continue;
			}

			shootVec = transform.position;
			// Shots start 2.5 units above the pattern object's position, and the origin follows it
			// every frame.
			shootVec.y += 2.5f;

			// m_nowFrame counts only unpaused frames and starts at 0, so the first rings fire on
			// the first unpaused frame. After that they fire every circleFrame frames, for example
			// 12 on normal.
			if (m_nowFrame % circleFrame == 0) {
				for (int i = 0; i < circleBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					// The spacing uses integer division: 12 bullets give 30 degrees, 8 give 45 and
					// 18 give 20. Speed 7 means 0.07 units per frame. The second ring uses picture
					// 5 and subtracts m_addDir, which mirrors the spin.
					m_bullet.AddBulletInfo(0, 0, i * (360 / circleBulletCount) + m_addDir, 7, 0, 1.0f);
					m_bullet.ShootBullet(shootVec);

					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 5, i * (360 / circleBulletCount) - m_addDir, 7, 0, 1.0f);
					m_bullet.ShootBullet(shootVec);
				}
				// Each volley turns both rings 5 degrees further. m_addDir is reset only by
				// StartPattern.
				m_addDir += 5;
			}

			//大きい弾の円
			if (m_nowFrame % 100 == 50) {
				for (int i = 0; i < bigBulletCount; i++) {
					m_bullet = bulletManager.GetSEBullet ();
					m_bullet.AddBulletInfo(0, 3, i * (360 / bigBulletCount) + Random.Range(0, 10), 4, 0, 2.5f);
					m_bullet.ShootBullet(shootVec);
				}
			}
			m_nowFrame++;
		}
	}
}
