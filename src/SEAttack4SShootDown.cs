/*
 * Fires one fan of bullets on the first unpaused frame after StartPattern, then ends and clears
 * isLoop, so later StartPattern calls return at once. On the two easier levels the run can instead
 * end before firing.
 */
using UnityEngine;
using System.Collections;

public class SEAttack4SShootDown : SEPatternBase {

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

    IEnumerator ProcessPattern() {
        // Random.Range(0, 100) gives 0 to 99, so values 91 to 99, 9 chances in 100, cancel the
        // run. isStart goes false, the while loop never runs and isLoop stays set, so a later
        // StartPattern can try again.
        if (m_difficult <= SEPatternBase.EPatternLevel.e_Easy) {	//難しさがノーマル以下なら
            if (Random.Range(0, 100) > 90) {
                isStart = false;	//OKならパターン終了
                StopCoroutine(ProcessPattern());
            }
        }
        while (isStart == true) {	//しゅうりょうしてないならループ
            yield return null;	//1フレーム（次のフレームトップからまたがってループ）待つ
            if (isPause == false) {	//止まっていないなら
                if (bulletManager != null) {
                    // e_Hard fires seven bullets at 180, 210, …, 360; other levels fire three at
                    // 240, 270 and 300.
                    if (m_difficult == SEPatternBase.EPatternLevel.e_Hard) {
                        for (int i = 0; i < 7; ++i) {
                            m_bullet = bulletManager.GetSEBullet();
                            m_bullet.AddBulletInfo(0, 4, 180 + i * 30, 8, 0);
                            m_bullet.ShootBullet(transform.position);
                        }
                    } else {
                        for (int i = 0; i < 3; ++i) {
                            m_bullet = bulletManager.GetSEBullet();
                            m_bullet.AddBulletInfo(0, 4, 240 + i * 30, 9, 0);	//まっすぐ進む弾（方向,弾の速さ、弾を出してからの待ちフレーム数、サイズ）
                            m_bullet.ShootBullet(transform.position);
                        }
                    }

                    // Clearing both flags after one fan ends the loop and blocks restarts. If
                    // bulletManager is null, this is never reached and the loop keeps waiting.
                    isLoop = false;
                    isStart = false;	//OKならパターン終了
                }
            }
        }
    }

}
