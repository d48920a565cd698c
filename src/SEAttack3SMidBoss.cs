/*
 * Drives a two-phase bullet pattern from one coroutine that ticks once per unpaused frame. m_state
 * picks the phase and m_nowFrame counts frames inside it. Phase 0 (Pattern1) fires mirrored pairs
 * of two-step bullets whose third argument sweeps with m_dir, and adds five-way bursts late in the
 * phase, then hands over to phase 1 after frame 400. Phase 1 (Pattern2) starts a short-lived
 * ShootArrow coroutine every other frame and adds seven-way bursts, then returns to phase 0 after
 * frame 600. StartPattern begins the loop, but only when isLoop is set and the pattern is not
 * already running.
 */
using UnityEngine;
using System.Collections;

public class SEAttack3SMidBoss : SEPatternBase {

    /// <summary>
    /// 球の数（MAXで終了）
    /// </summary>
    int m_bulletCount = 0;

    /// <summary>
    /// 向き
    /// </summary>
    int m_dir = 0;

    /// <summary>
    /// 状態
    /// </summary>
    int m_state = 0;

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
        if (isLoop == false) {	//してしないなら、何もしない
            return;
        }
        isStart = true;	//OKならパターン開始
        m_nowFrame = 0;	//進行フレームを0にする
        StartCoroutine(ProcessPattern());
    }

    /// <summary>
    /// パターンを作る場所
    /// </summary>
    /// <returns>The pattern.</returns>
    IEnumerator ProcessPattern() {
        // A pause only holds back the firing and the frame count; the loop keeps yielding, so on
        // resume the phase picks up at the same m_nowFrame.
        while (isStart == true) {
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == false) {	//止まっていないなら
                if (m_state == 0) {
                    Pattern1();
                } else {
                    Pattern2();
                }

                m_nowFrame++;	//フレームを1進める
            }
        }
    }

    /// <summary>
    /// パターン１
    /// </summary>
    void Pattern1() {
        // Shot interval in frames, with 2 kept for any level not listed below. For example, on
        // e_Easy the interval is 4, so frames 0, 4, 8 and so on fire.
        int oneShootFrame = 2;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy: //イージー
            oneShootFrame = 8;
            break;
        case SEPatternBase.EPatternLevel.e_Easy:    //ノーマル
            oneShootFrame = 4;
            break;

        case SEPatternBase.EPatternLevel.e_Hard:    //ハード
            oneShootFrame = 1;
            break;
        }

        // Everything else in Pattern1, including the phase switch, runs only on shot frames. The
        // switch therefore comes on the first shot frame past 400: 401 with an interval of 1, 402
        // with 2, 404 with 4 and 408 with 8.
        if (m_nowFrame % oneShootFrame == 0) {
            if (m_nowFrame < 200) {
                m_bullet = bulletManager.GetSEBullet();
                // Each shot frame fires two bullets, one at 180 + m_dir and one at 360 - m_dir, so
                // the pair sweeps in opposite senses as m_dir grows by 8. The second AddBulletInfo
                // on each adds a follow-up step with a random offset of -5 to 4.
                m_bullet.AddBulletInfo(0, 0, 180 + m_dir, 14, 30, 1.3f);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                m_bullet.AddBulletInfo(0, 0, 180 + m_dir + Random.Range(-5, 5), 10, 0, 1.3f);
                m_bullet.ShootBullet(transform.position);

                m_bullet = bulletManager.GetSEBullet();
                m_bullet.AddBulletInfo(0, 0, 360 - m_dir, 14, 30, 1.3f);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                m_bullet.AddBulletInfo(0, 0, 360 - m_dir + Random.Range(-5, 5), 10, 0, 1.3f);
                m_bullet.ShootBullet(transform.position);
                m_dir += 8;
            }

            // m_dir steps 0, 8, …, 176, 184, and 184 is the first value at or above 180, so it is
            // reset there and the sweep starts over.
            if (m_dir >= 180) {
                m_dir = 0;
            }

            // From frame 151, overlapping the sweep until frame 199, each shot frame adds five
            // bullets spaced 36 apart starting at 18. On e_Hard, frames that are also multiples of
            // 3 fire a second copy of each.
            if (m_nowFrame > 150) {
                for (int i = 0; i < 5; ++i) {
                    m_bullet = bulletManager.GetSEBullet();
                    m_bullet.AddBulletInfo(0, 5, 18 + i * 36, 20, 20);
                    m_bullet.AddBulletInfo(0, 5, Random.Range(0, 360), 5, 0, 0, 0.02f);
                    m_bullet.ShootBullet(transform.position);

                    if (m_difficult == SEPatternBase.EPatternLevel.e_Hard) {
                        if (m_nowFrame % 3 == 0) {
                            m_bullet = bulletManager.GetSEBullet();
                            m_bullet.AddBulletInfo(0, 5, 18 + i * 36, 20, 20);
                            m_bullet.AddBulletInfo(0, 5, Random.Range(0, 360), 5, 0, 0, 0.02f);
                            m_bullet.ShootBullet(transform.position);
                        }
                    }
                }

            }

            // m_nowFrame and m_dir are reset together with the state change, so Pattern2 starts
            // its own timeline at frame 0 on the next tick.
            if (m_nowFrame > 400) {
                m_nowFrame = 0;
                m_state = 1;
                m_dir = 0;
            }
        }
    }

    /// <summary>
    /// 矢印を表示
    /// </summary>
    IEnumerator ShootArrow(int dir) {
        // These locals shadow the class's isStart and counters, so ending one arrow does not touch
        // the main loop or other arrows.
        bool isStart = true;
        int nowFrame = 0;
        int bulletCount = 0;
        int addRandDir = 0;
        while (isStart == true) {
            yield return null;

            // Fires one bullet every 5 frames at 360 - dir. On e_Hard it adds a random offset of
            // -3 to 2; on other levels addRandDir stays 0. This loop does not check isPause.
            if (nowFrame % 5 == 0) {
                switch (m_difficult) {
                case SEPatternBase.EPatternLevel.e_Hard:	//hardの時
                {
                    addRandDir = Random.Range(-3, 3);
                }
                break;
                }

                m_bullet = bulletManager.GetSEBullet();
                m_bullet.AddBulletInfo(0, 4, 360 - dir + addRandDir, 14, 0, 0.8f);       //まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                m_bullet.ShootBullet(transform.position);

                bulletCount++;
            }

            // bulletCount passes 5 with the sixth bullet, fired at nowFrame 25, so each arrow
            // fires six bullets over about 26 frames before its loop ends.
            if (bulletCount > 5) {
                isStart = false;
                StopCoroutine(ShootArrow(0));
            }
            nowFrame++;
        }
    }

    /// <summary>
    /// パターン２
    /// </summary>
    void Pattern2() {
        // Nothing fires for the first 100 frames of this phase. The reset at frame 600 sits
        // outside this check.
        if (m_nowFrame >= 100) {
            // num is the interval for the seven-way bursts: 20 on e_VeryEasy, 12 on e_Easy and 6
            // on every other level.
            int num = 6;
            switch (m_difficult) {
            case SEPatternBase.EPatternLevel.e_VeryEasy:
                num = 20;
                break;
            case SEPatternBase.EPatternLevel.e_Easy:
                num = 12;
                break;
            default:
                num = 6;
                break;
            }

            // Every other frame a new ShootArrow starts with dir = m_bulletCount * 12, giving 0,
            // 12, 24 and so on. Nothing shown resets m_bulletCount, so dir keeps growing across
            // cycles. Since each arrow lasts about 26 frames, about 13 arrows run at once.
            if (m_nowFrame % 2 == 0) {
                StartCoroutine(ShootArrow(m_bulletCount * 12));
                ++m_bulletCount;
            }

            // From frame 201, whenever m_nowFrame is a multiple of num, a burst of seven bullets
            // fires, spaced 18 apart and starting at 36.
            if (m_nowFrame > 200) {
                if (m_nowFrame % num == 0) {
                    for (int i = 0; i < 7; ++i) {
                        m_bullet = bulletManager.GetSEBullet();
                        m_bullet.AddBulletInfo(0, 5, 36 + i * 18, 20, 20);
                        m_bullet.AddBulletInfo(0, 5, Random.Range(0, 360), 5, 0, 0, 0.02f);
                        m_bullet.ShootBullet(transform.position);
                    }
                }
            }
        }
        // After frame 600 the pattern goes back to state 0 with a fresh frame count and sweep
        // angle, so the two phases alternate for as long as isStart stays true.
        if (m_nowFrame > 600) {
            m_nowFrame = 0;
            m_state = 0;
            m_dir = 0;
        }
    }
}
