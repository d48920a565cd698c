/*
 * Fires a stream of three-step bullets from the object's position at an interval set by the level,
 * plus a fixed twelve-way ring every 100 frames, looping while isStart stays true. Each stream
 * shot fires two groups. In one group the bullets start at 30 and 330; in the other they start at
 * 150 and 210. Each bullet ends in a randomly aimed step. The 330 and 210 bullets fire only on
 * levels above e_Easy.
 */
using UnityEngine;
using System.Collections;

public class SEAttack4SMidCricle2 : SEPatternBase {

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
        // The stream interval is 6 frames, or 3 on e_Hard. At 3 it fires on frames 0, 3, 6 and so
        // on.
        int shootBulletFrame = 6;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy:
        case SEPatternBase.EPatternLevel.e_Easy:
            break;
        case SEPatternBase.EPatternLevel.e_Hard:
            shootBulletFrame = 3;
            break;
        }
        while (isStart == true) {	//しゅうりょうしてないならループ
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == false) {	//止まっていないなら
                if (m_nowFrame % shootBulletFrame == 0) {

                    ke = transform.position;
                    m_bullet = bulletManager.GetSEBullet();
                    // Each bullet has three steps. The first two have fifth argument 20 and third
                    // arguments 30 then 0. The third step draws its third argument from -120 to
                    // 119; for the 150 and 210 group it draws from 60 to 299 instead.
                    m_bullet.AddBulletInfo(0, 0, 30, 12, 20, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.AddBulletInfo(0, 0, 0, 12, 20, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.AddBulletInfo(0, 3, Random.Range(-120, 120), 7, 0, 0.9f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.ShootBullet(ke);

                    // Only levels with an enum value above e_Easy fire the second bullet of each
                    // group, which doubles the stream.
                    if (m_difficult > SEPatternBase.EPatternLevel.e_Easy) {
                        ke = transform.position;
                        m_bullet = bulletManager.GetSEBullet();
                        m_bullet.AddBulletInfo(0, 0, 330, 12, 20, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.AddBulletInfo(0, 0, 0, 12, 20, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.AddBulletInfo(0, 3, Random.Range(-120, 120), 7, 0, 0.9f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.ShootBullet(ke);
                    }

                    ke = transform.position;
                    m_bullet = bulletManager.GetSEBullet();
                    m_bullet.AddBulletInfo(0, 0, 150, 12, 20, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.AddBulletInfo(0, 0, 180, 12, 20, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.AddBulletInfo(0, 3, Random.Range(60, 300), 7, 0, 0.9f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                    m_bullet.ShootBullet(ke);

                    if (m_difficult > SEPatternBase.EPatternLevel.e_Easy) {
                        ke = transform.position;
                        m_bullet = bulletManager.GetSEBullet();
                        m_bullet.AddBulletInfo(0, 0, 210, 12, 20, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.AddBulletInfo(0, 0, 180, 12, 20, 0.8f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.AddBulletInfo(0, 3, Random.Range(60, 300), 7, 0, 0.9f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.ShootBullet(ke);
                    }
                    m_bulletCount2++;
                }

                // The ring does not depend on the stream interval. It fires at frame 0 and every
                // 100 frames after: 12 clusters 30 apart, three bullets 2 apart in each, 36
                // bullets in all.
                if (m_nowFrame % 100 == 0) {
                    //** circle **
                    for (int j = 0; j < 12; ++j) {
                        for (int i = 0; i < 3; ++i) {
                            m_bullet = bulletManager.GetSEBullet();
                            m_bullet.AddBulletInfo(0, 1, j * 30 + i * 2, 12, 0, 1.5f);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                            m_bullet.ShootBullet(transform.position);
                        }
                    }
                }
                m_nowFrame++;	//フレームを1進める
            }
        }
    }

}
