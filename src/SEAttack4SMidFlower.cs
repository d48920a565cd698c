/*
 * Fires bullets from random points along a line just below the top bound in EnvValue, at an
 * interval set by the level. On e_Hard it adds a five-bullet fan from the object itself every 60
 * frames. For the falling bullets, ShootBullet gets the position built from the EnvValue bounds
 * rather than transform.position.
 */
using UnityEngine;
using System.Collections;

public class SEAttack4SMidFlower : SEPatternBase {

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
        // The count and interval per shot frame are 3 every 3 frames by default and on e_Hard, 2
        // every 5 on e_VeryEasy, and 2 every 4 on e_Easy.
        int shootBulletCount = 3;
        int shootBulletFrame = 3;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy:	//easy
            shootBulletCount = 2;
            shootBulletFrame = 5;
            break;
        case SEPatternBase.EPatternLevel.e_Easy:	//normal
            shootBulletCount = 2;
            shootBulletFrame = 4;
            break;
        case SEPatternBase.EPatternLevel.e_Hard:	//hard
            shootBulletCount = 3;
            break;
        }
        while (isStart == true) {	//しゅうりょうしてないならループ
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == false) {	//止まっていないなら
                if (m_nowFrame % shootBulletFrame == 0) {
                    for (int i = 0; i < shootBulletCount; ++i) {
                        // Only x and y are set: x is random between the left and right bounds, and
                        // y sits 0.1 below the top bound.
                        ke.x = Random.Range(EnvValue.BULLET_END_POS_LEFT, EnvValue.BULLET_END_POS_RIGHT);
                        ke.y = EnvValue.BULLET_END_POS_UP - 0.1f;
                        // rand (5 to 14) is shared by both steps. The second step gets rand + 2
                        // and a third argument of 270 minus 0 to 9.
                        int rand = Random.Range(5, 15);

                        m_bullet = bulletManager.GetSEBullet();
                        m_bullet.AddBulletInfo(0, 5, 270, rand, 60, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.AddBulletInfo(0, 5, 270 - Random.Range(0, 10), rand + 2, 60, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.ShootBullet(ke);
                    }
                }
                if (m_difficult == SEPatternBase.EPatternLevel.e_Hard) {
                    // The fan fires at frames 0, 60, 120 and so on, with first argument 1 and
                    // third arguments -30, -15, 0, 15 and 30.
                    if (m_nowFrame % 60 == 0) {
                        for (int i = 0; i < 5; ++i) {
                            m_bullet = bulletManager.GetSEBullet();
                            m_bullet.AddBulletInfo(1, 4, -30 + i * 15, 9, 0, 0);	//プレイヤーをねらう弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                            m_bullet.ShootBullet(transform.position);
                        }
                    }
                }
                m_nowFrame++;	//フレームを1進める
            }

        }
    }

}
