/*
 * Combines two repeating emissions from the object's position while isStart stays true. A ring of
 * clustered bullets fires every 100 frames from frame 0. From frame 110, a spray of randomly aimed
 * bullets fires every 10 frames. The counts are read from the level once when the coroutine
 * starts.
 */
using UnityEngine;
using System.Collections;

public class SEAttack5SCircle : SEPatternBase {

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
        // The spray and cluster sizes are 5 and 10 by default, 4 and 8 on e_VeryEasy, 5 and 8 on
        // e_Easy, and 9 and 11 on e_Hard.
        int shootBulletCount = 5;
        int circleBulletCount = 10;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy:	//easy
            shootBulletCount = 4;
            circleBulletCount = 8;
            break;
        case SEPatternBase.EPatternLevel.e_Easy:	//normal
            circleBulletCount = 8;
            break;
        case SEPatternBase.EPatternLevel.e_Hard:	//hard
            shootBulletCount = 9;
            circleBulletCount = 11;
            break;
        }
        while (isStart == true) {	//しゅうりょうしてないならループ
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == false) {	//止まっていないなら
                // The spray starts at frame 110, the first multiple of 10 past 100. Each bullet
                // gets a third argument from 0 to 359 and a fourth from 5 to 11.
                if (m_nowFrame > 100) {
                    if (m_nowFrame % 10 == 0) {

                        //** fire **
                        for (int i = 0; i < shootBulletCount; ++i) {
                            m_bullet = bulletManager.GetSEBullet();
                            m_bullet.AddBulletInfo(0, 1, Random.Range(0, 360), Random.Range(5, 12), 0, 1f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                            m_bullet.ShootBullet(transform.position);
                        }
                    }
                }

                if (m_nowFrame % 100 == 0) {
                    //** circle **
                    int rand = Random.Range(0, 360);
                    // Ten clusters fire 36 apart from a random base, each with circleBulletCount
                    // bullets 2 apart. For example, on e_Hard the 11 bullets of a cluster span
                    // offsets 0 to 20, and a ring has 110 bullets.
                    for (int j = 0; j < 10; j++) {
                        for (int i = 0; i < circleBulletCount; ++i) {
                            m_bullet = bulletManager.GetSEBullet();
                            m_bullet.AddBulletInfo(0, 0, rand + j * 36 + i * 2, 8, 0, 1.5f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                            m_bullet.ShootBullet(transform.position);
                        }
                    }
                }
                m_nowFrame++;	//フレームを1進める
            }
        }
    }

}
