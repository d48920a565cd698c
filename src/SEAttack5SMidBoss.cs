/*
 * A mid-boss bullet pattern that cycles three sub-patterns in the order 0, 1, 2 and back to 0.
 * ProcessPattern waits, starts the coroutine for m_state, then idles while m_isChangePattern is
 * set. Each sub-pattern clears that flag and sets the next m_state when it ends, so they never
 * overlap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SEAttack5SMidBoss : SEPatternBase {
    private int m_nowFrame2;
    private int m_bulletCount;
    private int m_bulletCount2;

    private bool m_isChangePattern;
    private int m_state;
    
    void Start () {
        InitPattern();
    }
	
	public override void StartPattern() {
        // Repeated calls while running are ignored, so only one ProcessPattern coroutine runs.
        if (this.isStart) return;
        this.isStart = true;
        this.m_nowFrame = 0;
        StartCoroutine(ProcessPattern());
    }

    IEnumerator ProcessPattern() {
        while (this.isStart) {
            yield return null;
            if (isPause || m_isChangePattern == true) continue;
            // m_nowFrame counts from 0 to 30 here, so each sub-pattern starts on the 32nd unpaused
            // frame after the previous one ended.
            if (m_nowFrame <= 30) {
                m_nowFrame++;
                continue;
            }

            switch (m_state) {
                case 0: StartCoroutine(Pattern1()); break;
                case 1: StartCoroutine(Pattern2()); break;
                case 2: StartCoroutine(Pattern3()); break;
            }

            m_isChangePattern = true;
            m_nowFrame = 0;
        }
        yield break;
    }


    /// <summary>
    /// 指定方向への連弾
    /// </summary>
    IEnumerator Pattern1() {
        // This local isStart hides the field of the same name, so clearing it ends only this
        // sub-pattern.
        bool isStart = true;
        int nowFrame = 0;
        int addDir = 0;
        bool isReverse = false;

        // Rows are 5 bullets wide by default, 4 on Easy and VeryEasy, and 6 on Hard.
        int shootBulletCount = 5;
        switch (m_difficult) {
            case SEPatternBase.EPatternLevel.e_VeryEasy:
            case SEPatternBase.EPatternLevel.e_Easy: shootBulletCount = 4; break;
            case SEPatternBase.EPatternLevel.e_Hard: shootBulletCount = 6; break;
        }

        while (isStart) {
            yield return null;

            if (isPause) continue;

            if (nowFrame % 3 == 0) {
                for (int i = 0; i < shootBulletCount; i++) {
                    Vector3 shotPos = transform.position;
                    shotPos.x += -1.5f;
                    shotPos.x += i * 0.7f;

                    m_bullet = bulletManager.GetSEBullet();
                    // The integer Random.Range excludes its upper bound, so the jitter is -2 to 1
                    // degrees.
                    m_bullet.AddBulletInfo(0, 0, 190 + addDir + UnityEngine.Random.Range(-2, 2), 10, 0, 0);
                    m_bullet.ShootBullet(shotPos);
                }

                // The sweep steps 11 degrees. Rising from 0 it passes 176 to 187 and turns back;
                // falling it reaches -11 and turns again, so shots aim from 179 to 377 degrees.
                if (!isReverse) {
                    addDir += 11;
                    if (addDir > 180) isReverse = true;
                } else {
                    addDir -= 11;
                    if (addDir < 0) isReverse = false;
                }
            }

            nowFrame++;

            // nowFrame advances before this check, so the sub-pattern lasts 241 unpaused frames.
            if (nowFrame > 240) {
                isStart = false;
                m_isChangePattern = false;
                m_state = 1;
            }
        }


    }

    /// <summary>
    /// 全方位弾
    /// </summary>
    IEnumerator Pattern2() {
        bool isStart = true;
        int nowFrame = 0;
        int addDir = 0;
        int bulletCount = 0;
        bool isReverse = false;

        while (isStart) {
            yield return null;
            if (isPause) continue;

            // There are twenty volleys, one every 5 frames. Each fires 12 directions 30 degrees
            // apart with 5 bullets each, 60 in all.
            if ((bulletCount < 20) && (nowFrame % 5 == 0)) {
                for (int i = 0; i < 12; i++) {
                    for (int j = 0; j < 5; j++ ) {
                        int rand = UnityEngine.Random.Range(-10, 10);

                        m_bullet = bulletManager.GetSEBullet();
                        // The second entry jitters the same direction by -10 to 9 degrees. The
                        // fifth argument drops by 5 per volley, from 60 on the first to -35 on the
                        // twentieth.
                        m_bullet.AddBulletInfo(0, 2, i * 30, 14, 60 - 5 * bulletCount);
                        m_bullet.AddBulletInfo(0, 2, i * 30 + rand, 7, 60 - 5 * bulletCount);
                        m_bullet.ShootBullet(transform.position);
                    }
                }

                bulletCount++;
            }


            // Twin shots at x - 1.5 and x + 1.5 follow the same 11-degree sweep as Pattern1.
            if (nowFrame % 3 == 0) {
                for (int i = 0; i < 2; i++) {
                    Vector3 shotPos = transform.position;
                    shotPos.x += -1.5f;
                    shotPos.x += i * 3;

                    m_bullet = bulletManager.GetSEBullet();
                    m_bullet.AddBulletInfo(0, 0, 190 + addDir, 10, 0, 1.4f);
                    m_bullet.ShootBullet(shotPos);
                }

                if (!isReverse) {
                    addDir += 11;
                    if (addDir > 180) isReverse = true;
                } else {
                    addDir -= 11;
                    if (addDir < 0) isReverse = false;
                }

            }

            // On Hard only, a 36-bullet ring fires every 80 frames, rotated by a random 0 to 9
            // degrees.
            if ((m_difficult == SEPatternBase.EPatternLevel.e_Hard) && (nowFrame % 80 == 0)) {
                int rand = UnityEngine.Random.Range(0, 10);
                for (int i = 0; i < 36; i++) {
                    m_bullet = bulletManager.GetSEBullet();
                    m_bullet.AddBulletInfo(0, 3, i * 10 + rand, 9, 0, 1.5f);
                    m_bullet.ShootBullet(transform.position);
                }
            }

            //5秒経ったら終わり
            if (nowFrame > 300) {
                // The check comes before the increment, so this sub-pattern lasts 302 unpaused
                // frames.
                isStart = false;
                m_isChangePattern = false;
                m_state = 2;
            }

            nowFrame++;
        }

    }

    /// <summary>
    /// 保弾と偶数列加速弾
    /// </summary>
    IEnumerator Pattern3() {
        bool isStart = true;
        int nowFrame = 0;
        int addDir = 0;
        int bulletCount = 0;
        bool isReverse = false;

        // The defaults are 7 bullets and addSpeed 0.02. VeryEasy uses 5 and 0.01, Easy 6 and 0.01,
        // and Hard 10 and 0.007, with twin shots every 2 frames instead of 3.
        int shootBulletCount = 7;
        int shootBulletFrame = 3;
        float addSpeed = 0.02f;
        switch (m_difficult) {
            case SEPatternBase.EPatternLevel.e_VeryEasy: shootBulletCount = 5; addSpeed = 0.01f; break;
            case SEPatternBase.EPatternLevel.e_Easy: shootBulletCount = 6; addSpeed = 0.01f; break;
            case SEPatternBase.EPatternLevel.e_Hard: shootBulletCount = 10; addSpeed = 0.007f; shootBulletFrame = 2; break;
        }

        while (isStart) {
            yield return null;

            if (isPause) continue;

            // bulletCount rises on every unpaused frame, so this burst covers only the first 20
            // frames. All bullets in one frame share the random first direction.
            int rand = UnityEngine.Random.Range(0, 360);
            if (bulletCount < 20) {
                for (int i = 0; i < shootBulletCount; i++) {
                    m_bullet = bulletManager.GetSEBullet();
                    m_bullet.AddBulletInfo(0, 0, rand, 10, 60, 2.5f);
                    m_bullet.AddBulletInfo(0, 0, UnityEngine.Random.Range(0, 180), 5, 60, 2.5f);
                    m_bullet.AddBulletInfo(0, 0, UnityEngine.Random.Range(170, 360), 4, 60, 2.5f, addSpeed);
                    m_bullet.ShootBullet(transform.position);
                }
            }
            bulletCount++;


            if (nowFrame % shootBulletFrame == 0) {
                for (int i = 0; i < 2; i++) {
                    Vector3 shotPos = transform.position;
                    shotPos.x += -1.5f;
                    shotPos.x += i * 3;

                    m_bullet = bulletManager.GetSEBullet();
                    // The left shot sweeps from 190 + addDir and the right from 350 - addDir, so
                    // the pair mirror each other.
                    if (i == 0) {
                        m_bullet.AddBulletInfo(0, 3, 190 + addDir, 10, 0, 1.1f);
                    } else {
                        m_bullet.AddBulletInfo(0, 3, 350 - addDir, 10, 0, 1.1f);
                    }
                    m_bullet.ShootBullet(shotPos);
                }

                if (!isReverse) {
                    addDir += 11;
                    if (addDir > 180) isReverse = true;
                } else {
                    addDir -= 11;
                    if (addDir < 0) isReverse = false;
                }

            }

            //5秒経ったら終わり
            if (nowFrame > 300) {
                isStart = false;
                m_isChangePattern = false;
                m_state = 0;
            }

            nowFrame++;
        }

    }

}
