/*
 * A repeating fan attack. ProcessPattern counts unpaused frames and resets every 181 frames.
 * Volleys fire every 10 frames until maxBulletCount volleys have gone out: 5 on VeryEasy, 6 on
 * Easy, 7 by default and 12 on Hard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SEattack5S4Way : SEPatternBase {
    private int m_nowFrame2;
    private int m_bulletCount;
    private int m_bulletCount2;

    void Start () {
        InitPattern();
    }
	
	public override void StartPattern() {
        if (this.isStart) return;
        this.isStart = true;
        this.m_nowFrame = 0;
        StartCoroutine(ProcessPattern());
    }

    IEnumerator ProcessPattern() {
        int maxBulletCount = 7;
        switch (m_difficult) {
            case SEPatternBase.EPatternLevel.e_VeryEasy: maxBulletCount = 5; break;
            case SEPatternBase.EPatternLevel.e_Easy: maxBulletCount = 6; break;
            case SEPatternBase.EPatternLevel.e_Hard: maxBulletCount = 12; break;
        }

        while (this.isStart) {
            yield return null;
            if (isPause) continue;
            if ((m_bulletCount < maxBulletCount) && (m_nowFrame % 10 == 0)) {
                // Four directions at -45, -15, 15 and 45 degrees, each jittered by -5 to 4, carry
                // two bullets with a random fourth argument of 10 to 13, making 8 bullets per
                // volley.
                for (int i = 0; i < 4; i++) {
                    for (int j = 0; j < 2; j++) {
                        m_bullet = bulletManager.GetSEBullet();
                        m_bullet.AddBulletInfo(1, 4, -45 +  i * 30 + UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(10, 14), 0, 1.0f);
                        m_bullet.ShootBullet(transform.position);
                    }
                }
                m_bulletCount++;
            }

            // On Hard, a 36-bullet ring also fires at frames 0, 80 and 160 of each cycle.
            if ((m_difficult == SEPatternBase.EPatternLevel.e_Hard) && (m_nowFrame % 80 == 0)) {
                for (int i = 0; i < 36; i++) {
                    m_bullet = bulletManager.GetSEBullet();
                    m_bullet.AddBulletInfo(0, 3, i * 10, 9, 0, 0);
                    m_bullet.ShootBullet(transform.position);
                }
            }

            m_nowFrame++;


            if (m_nowFrame > 180) {
                m_bulletCount = 0;
                m_nowFrame = 0;
            }



        }
        yield break;
    }
}
