/*
 * Runs a two-stage attack in which each stage is its own coroutine with local counters.
 * ProcessPattern only starts the first stage. Pattern1 fires two rounds of twelve-way rings.
 * Pattern2 fires evenly spaced volleys with a growing offset, then starts Pattern1 again. Frame
 * counts live inside each stage, so the class's m_nowFrame plays no part in the timing once the
 * stages run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pattern1 and Pattern2 each start the other when they finish, so the attack cycles indefinitely.
/// </summary>
public class SEAttack4SMidBoss : SEPatternBase {
    /// <summary>
    /// class内で使われるNowFrame
    /// </summary>
    int m_nowFrame2 = 0;

    /// <summary>
    /// 球の数（MAXで終了）
    /// </summary>
    int m_bulletCount = 0;

    /// <summary>
    /// 球の数（MAXで終了
    /// </summary>
    int m_bulletCount2 = 0;

    int m_patternState = 0;

    // Use this for initialization
    void Start() {
        InitPattern();
    }

    /// <summary>
    /// パターンを始める時に使う
    /// </summary>
    public override void StartPattern() {
        if (isStart == true) {	//すでに始まっていたら、何もしない
            return;
        }
        isStart = true;	//OKならパターン開始
        m_nowFrame = 0;	//進行フレームを0にする
        StartCoroutine(ProcessPattern());
    }

    /// <summary>
    /// This runs once, not as a loop. It only launches Pattern1, on the first unpaused frame.
    /// </summary>
    IEnumerator ProcessPattern() {
        yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
        while (isPause == true) yield return null;	// a pause on that frame only puts the start off
        if (isPause == false) {	//止まっていないなら
            StartCoroutine(Pattern1());
            m_nowFrame++;
        }
    }

    IEnumerator Pattern1() {
        // These are the local state for one run of Pattern1. isStart here shadows the class field,
        // and every counter starts from these values again each time Pattern2 restarts Pattern1.
        bool isStart = true;
        int nowFrame = 0;
        int bulletCount = 0;
        int state = 0;
        // shootBullet is the number of copies per direction in state 0: 1 on the two easier
        // levels, 3 on e_Hard, 2 otherwise. shootBullet2 does the same for state 1: 3 on e_Hard, 2
        // otherwise.
        int shootBullet = 2;
        int shootBullet2 = 2;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy:
        case SEPatternBase.EPatternLevel.e_Easy:
            shootBullet = 1;
            break;
        case SEPatternBase.EPatternLevel.e_Hard:
            shootBullet = 3;
            shootBullet2 = 3;
            break;
        }
        while (isStart == true) {	//しゅうりょうしてないならループ
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            // The continue skips the rest of the body, including the bulletCount check and
            // nowFrame++, so the stage's timing freezes while paused.
            if (isPause == true) continue;
            if (isPause == false) {	//止まっていないなら
                if (state == 0) {
                    // State 0 fires every 5 frames in 12 directions, 30 apart. The fifth argument
                    // is 150 - nowFrame, so it falls from 150 for the ring at frame 0 to 50 for
                    // the last ring at frame 100.
                    if (nowFrame % 5 == 0) {

                        for (int j = 0; j < 12; ++j) {
                            for (int i = 0; i < shootBullet; ++i) {
                                m_bullet = bulletManager.GetSEBullet();
                                m_bullet.AddBulletInfo(0, 1, j * 30, 10, 150 - nowFrame, 0, -0.03f, 0.5f);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                                // The second step takes a random third argument from 0 to 359 and
                                // a fourth argument of 0 or 1.
                                m_bullet.AddBulletInfo(0, 4, Random.Range(0, 360), Random.Range(0, 2), 0, 0, 0.04f);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                                m_bullet.ShootBullet(transform.position);
                            }
                        }
                        bulletCount++;
                    }
                } else {
                    // State 1 holds fire until past frame 280, then fires rings at frames 285, 290
                    // and so on up to 385. Their fifth argument is 430 - nowFrame, so it falls
                    // from 145 to 45.
                    if (nowFrame > 280) {
                        if (nowFrame % 5 == 0) {

                            for (int j = 0; j < 12; ++j) {
                                for (int i = 0; i < shootBullet2; ++i) {
                                    // One random value is shared by the second and third steps of
                                    // the same bullet.
                                    int rand = Random.Range(0, 360);

                                    m_bullet = bulletManager.GetSEBullet();
                                    m_bullet.AddBulletInfo(0, 3, j * 30, 10, 430 - nowFrame, 0, -0.03f, -0.5f);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                                    m_bullet.AddBulletInfo(0, 4, rand, Random.Range(4, 6), 120, 0.8f);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                                    m_bullet.AddBulletInfo(0, 4, rand, 0, 60, 0.8f);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                                    m_bullet.AddBulletInfo(0, 4, 90, Random.Range(5, 7), 120, 0.8f);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                                    m_bullet.ShootBullet(transform.position);
                                }
                            }
                            bulletCount++;
                        }
                    }
                }
            }
            // Each state ends after 21 rings. State 0 moves to state 1 with both counters reset.
            // State 1 ends this loop and starts Pattern2.
            if (bulletCount > 20) {
                bulletCount = 0;
                nowFrame = 0;
                if (state == 0) {
                    state = 1;
                } else {
                    isStart = false;
                    StopCoroutine(Pattern1());
                    StartCoroutine(Pattern2());
                }
            }
            nowFrame++;
        }
    }

    IEnumerator Pattern2() {
        bool isLoopStart = true;
        int nowFrame = 0;
        int bulletCount = 0;
        int state = 0;

        // Volley size and start frame come from the level. Spacing is 360 / shootBulletCount in
        // integer division: 180 for 2, 120 for 3, 90 for 4 and 45 for 8.
        int shootBulletCount = 4;
        int startShootFrame = 110;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy:	//easy
            shootBulletCount = 2;
            break;
        case SEPatternBase.EPatternLevel.e_Easy:	//normal
            shootBulletCount = 3;
            break;
        case SEPatternBase.EPatternLevel.e_Hard:	//hard
            shootBulletCount = 8;
            startShootFrame = 80;
            break;
        }
        while (isLoopStart == true) {
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == true) continue;
            // Volleys fire every 3 frames, starting from the first multiple of 3 past
            // startShootFrame: frame 111 by default, or 81 on e_Hard.
            if (nowFrame > startShootFrame) {
                if (nowFrame % 3 == 0) {
                    for (int i = 0; i < shootBulletCount; ++i) {
                        m_bullet = bulletManager.GetSEBullet();
                        m_bullet.AddBulletInfo(0, 0, i * (360 / shootBulletCount) + kd, 10, 40);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.AddBulletInfo(0, 0, i * (360 / shootBulletCount) + kd, 0, 40);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.AddBulletInfo(0, 0, i * (360 / shootBulletCount) + kd + Random.Range(-7, 7), Random.Range(5, 10), 80);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.ShootBullet(transform.position);
                    }
                    // kd is increased by 3 after each volley and is not reset in this stage, so
                    // each later volley adds 3 more to the third argument.
                    kd += 3;
                }
            }

            // After 360 frames it returns to Pattern1, which re-reads the difficulty and starts
            // again at state 0.
            if (nowFrame > 360) {
                isLoopStart = false;
                StopCoroutine(Pattern2());
                StartCoroutine(Pattern1());
            }
            nowFrame++;
        }
    }

}
