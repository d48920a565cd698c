/*
 * Every 5 unpaused frames, fires two bullets from the object's position. Their first steps use 240
 * and 300, and both second steps use 270 plus one shared random offset. On levels above e_VeryEasy
 * it also fires a ring of three-bullet clusters every 100 frames. The ring size is read once per
 * run from the level. The loop has no end condition of its own and runs while isStart stays true.
 */
using UnityEngine;
using System.Collections;

public class SEAttack4SMidCircle : SEPatternBase {

    /// <summary>
    /// class内で使われるNowFrame
    /// </summary>
    int m_nowFrame2 = 0;

    /// <summary>
    /// 球の数（MAXで終了）
    /// </summary>
    int m_bulletCount = 0;

    /// <summary>
    /// 球の数（MAXで終了）
    /// </summary>
    int m_bulletCount2 = 0;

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

    IEnumerator ProcessPattern() {
        // The ring count is 12 by default, which e_VeryEasy keeps even though it fires no rings, 4
        // on e_Easy and 16 on e_Hard.
        int circleBulletCount = 12;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy:	//easy
            break;
        case SEPatternBase.EPatternLevel.e_Easy:	//normal
            circleBulletCount = 4;
            break;
        case SEPatternBase.EPatternLevel.e_Hard:	//hard
            circleBulletCount = 16;
            break;
        }
        while (isStart == true) {	//しゅうりょうしてないならループ
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == false) {	//止まっていないなら
                if (m_nowFrame % 5 == 0) {

                    ke = transform.position;
                    // This offset is shared by both bullets' second step: -2 to 1, or -5 to 4 on
                    // e_Hard.
                    int randA = Random.Range(-2, 2);
                    if (m_difficult == SEPatternBase.EPatternLevel.e_Hard) {
                        randA = Random.Range(-5, 5);
                    }
                    m_bullet = bulletManager.GetSEBullet();
                    m_bullet.AddBulletInfo(0, 0, 240, 12, 30, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.AddBulletInfo(0, 0, 270 + randA, 12, 0, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.ShootBullet(ke);

                    ke = transform.position;
                    m_bullet = bulletManager.GetSEBullet();
                    m_bullet.AddBulletInfo(0, 0, 300, 12, 30, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.AddBulletInfo(0, 0, 270 + randA, 12, 0, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.ShootBullet(ke);
                    m_bulletCount2++;
                }

                // This compares enum values, so only levels whose value is greater than e_VeryEasy
                // fire the ring.
                if (m_difficult > SEPatternBase.EPatternLevel.e_VeryEasy) {
                    if (m_nowFrame % 100 == 0) {
                        //** circle **
                        int randB = Random.Range(0, 30);

                        // Clusters are spaced 360 / circleBulletCount apart in integer division:
                        // 90 for 4, 30 for 12 and 22 for 16. Each cluster has three bullets 2
                        // apart, offset by randB (0 to 29). The ring also fires at frame 0.
                        for (int j = 0; j < circleBulletCount; ++j) {
                            for (int i = 0; i < 3; ++i) {
                                m_bullet = bulletManager.GetSEBullet();
                                m_bullet.AddBulletInfo(0, 1, j * (360 / circleBulletCount) + i * 2 + randB, 12, 0, 1.5f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                                m_bullet.ShootBullet(transform.position);
                            }
                        }
                    }
                }
                m_nowFrame++;	//フレームを1進める
            }
        }
    }

}
