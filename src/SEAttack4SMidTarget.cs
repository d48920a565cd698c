/*
 * Fires bursts of bullets with first argument 1 at a fixed interval set by the level, starting at
 * frame 0 and running while isStart stays true. The interval, count and size are read once when
 * the coroutine starts.
 */
using UnityEngine;
using System.Collections;

public class SEAttack4SMidTarget : SEPatternBase {

    /// <summary>
    /// 球の数（MAXで終了）
    /// </summary>
    int m_bulletCount = 0;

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
        // The defaults are 45 frames, 7 bullets and size 1.5. The two easier levels use 60 frames
        // and 1.2, and e_Hard uses 40 frames and 9 bullets.
        int shootBulletFrame = 45;
        float bulletSize = 1.5f;
        int shootBulletCount = 7;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy:	//easy
        case SEPatternBase.EPatternLevel.e_Easy:	//normal
            shootBulletFrame = 60;
            bulletSize = 1.2f;
            break;
        case SEPatternBase.EPatternLevel.e_Hard:	//hard
            shootBulletFrame = 40;
            shootBulletCount = 9;
            break;
        }
        while (isStart == true) {	//しゅうりょうしてないならループ
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == false) {	//止まっていないなら
                // If bulletManager is null, frames still advance but nothing fires.
                if (bulletManager != null) {
                    if (m_nowFrame % shootBulletFrame == 0) {

                        for (int i = 0; i < shootBulletCount; ++i) {
                            m_bullet = bulletManager.GetSEBullet();
                            // The third argument is i * 2: 0, 2, …, 12 for seven bullets, or up to
                            // 16 for nine.
                            m_bullet.AddBulletInfo(1, 0, i * 2, 10, 0, bulletSize);	//プレイヤーをねらう弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                            m_bullet.ShootBullet(transform.position);
                        }
                    }
                }
                m_nowFrame++;	//フレームを1進める
            }
        }
    }

}
