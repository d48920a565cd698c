/*
 * Fires a fixed number of volleys, one every 10 unpaused frames starting at frame 0, then stops by
 * clearing isStart. Each volley fires shootBulletCount groups of three bullets with first argument
 * 1. The groups' third arguments centre on 30, 0 and -30, plus -60 on e_Hard, each with random
 * jitter.
 */
using UnityEngine;
using System.Collections;

public class SEAttack5S3Way : SEPatternBase {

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
        // The volley limit is 4 on the two easier levels and 5 by default. e_Hard fires 10 volleys
        // of four groups. For example, e_Easy fires volleys at frames 0, 10, 20 and 30, then the
        // loop ends.
        int bulletCountMax = 5;
        int shootBulletCount = 3;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy:	//easy
        case SEPatternBase.EPatternLevel.e_Easy:	//normal
            bulletCountMax = 4;
            break;
        case SEPatternBase.EPatternLevel.e_Hard:	//hard
            bulletCountMax = 10;
            shootBulletCount = 4;
            break;
        }
        while (isStart == true) {	//しゅうりょうしてないならループ
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == false) {	//止まっていないなら
                if (m_bulletCount < bulletCountMax) {	//球数が最大じゃなかったら

                    if (m_nowFrame % 10 == 0) {
                        for (int j = 0; j < shootBulletCount; ++j) {
                            for (int i = 0; i < 3; ++i) {
                                m_bullet = bulletManager.GetSEBullet();
                                // The third argument is 30 - j * 30 plus -5 to 4, and the fourth
                                // is random from 10 to 13.
                                m_bullet.AddBulletInfo(1, 5, 30 - j * 30 + Random.Range(-5, 5), Random.Range(10, 14), 0, 1f);	//プレイヤーをねらう弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                                m_bullet.ShootBullet(transform.position);
                            }
                        }
                        m_bulletCount++;	//球の数を増やす
                    }
                }

                m_nowFrame++;	//フレームを1進める
                // This check runs in the same tick as the last volley, so the loop ends on that
                // frame.
                if (m_bulletCount >= bulletCountMax) {
                    isStart = false;	//OKならパターン終了
                }
            }
        }
    }

}
