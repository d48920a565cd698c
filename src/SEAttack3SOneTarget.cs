/*
 * Fires a short volley of bullets, one every 5 unpaused frames, and stops once the count passes a
 * limit set by the level. The limit, size and speed are read once when the coroutine starts.
 * Clearing isLoop at the end makes later StartPattern calls return without firing.
 */
using UnityEngine;
using System.Collections;

public class SEAttack3SOneTarget : SEPatternBase {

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
        // These defaults apply to any level not listed. For example, on e_Easy the limit is 4, so
        // bullets fire at frames 0 to 20 until m_bulletCount reaches 5: five bullets.
        int maxBulletCount = 8;
        float bulletSize = 0f;
        int speed = 6;
        switch (m_difficult) {
        case SEPatternBase.EPatternLevel.e_VeryEasy:	//easy
            maxBulletCount = 3;
            break;
        case SEPatternBase.EPatternLevel.e_Easy:	//normal
            maxBulletCount = 4;
            break;
        case SEPatternBase.EPatternLevel.e_Hard:	//hard
            maxBulletCount = 20;
            bulletSize = 1.2f;
            // On e_Hard the speed is drawn once per run, 6 or 7, and every bullet of the run uses
            // it.
            speed = Random.Range(6, 8);
            break;
        }
        while (isStart == true) {
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == false) {	//止まっていないなら

                // If bulletManager is null, no bullets fire and m_bulletCount never grows, so the
                // loop keeps running without end.
                if (bulletManager != null) {
                    if (m_nowFrame % 5 == 0) {
                        m_bullet = bulletManager.GetSEBullet();
                        // The third argument is a random offset from -10 to 9.
                        m_bullet.AddBulletInfo(1, 0, Random.Range(-10, 10), speed, 0, bulletSize);       //プレイヤーをねらう弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                        m_bullet.ShootBullet(transform.position);
                        m_bulletCount++;
                    }
                }

                if (m_bulletCount > maxBulletCount) {
                    isStart = false;	//OKならパターン終了
                    isLoop = false;
                }
                m_nowFrame++;	//フレームを1進める
            }
        }
    }
}
