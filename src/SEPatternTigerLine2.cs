/*
 * Runs a boss-style bullet pattern in a coroutine started by StartPattern. After a short delay, it
 * fires a spread of small bullets every 10 frames and three volleys of large bullets at the start
 * of every 100 frames. The bullet counts and the small-bullet speed come from the difficulty, and
 * pooled bullets come from the base class's bulletManager. Pausing stops both the delay and the
 * frame count, and clearing isStart ends the loop.
 */
using UnityEngine;
using System.Collections;

public class SEPatternTigerLine2 : SEPatternBase
{
    private int m_addDir = 0;
    private int m_addDir2 = 0;
    /// <summary>
    /// Large volleys already fired in the current 100-frame block.
    /// </summary>
    private int m_bulletCount = 0;
    private int m_waitTime = 0;

    // Use this for initialization
    void Start()
    {
        InitPattern();
    }

    //override
    public override void StartPattern()
    {
        isStart = true;
        // m_nowFrame starts at 0, so the small and large bullets both fire on the first frame
        // after the delay.
        m_nowFrame = 0;
        m_addDir = 0;
        StartCoroutine(ProcessPattern());
    }

    IEnumerator ProcessPattern()
    {
        //小弾の数と大きい弾の数、あと速度のランダム変化
        int bigBulletCount = 3;
        int smallBulletCount = 10;
        // At Hard, the speed is picked once per StartPattern, from 8 to 10, because the int range
        // excludes 11.
        int speed = 7;
        m_waitTime = 0;

        switch (m_difficult)
        {
            case SEPatternBase.EPatternLevel.e_VeryEasy:
                bigBulletCount = 2;
                smallBulletCount = 4;
                break;
            case SEPatternBase.EPatternLevel.e_Easy:
                bigBulletCount = 2;
                smallBulletCount = 7;
                break;
            case SEPatternBase.EPatternLevel.e_Hard:
                bigBulletCount = 5;
                smallBulletCount = 15;
                speed = Random.Range(8, 11);
                break;
            default:
                break;
        }

        while (isStart)
        {
            yield return null;
            if (!isPause)
            {
                // m_waitTime counts from 0, so firing begins on the 62nd unpaused frame.
                if (m_waitTime > 60)
                {
                    //小
                    if (m_nowFrame % 10 == 0)
                    {
                        for (int i = 0; i < smallBulletCount; i++)
                        {
                            m_bullet = bulletManager.GetSEBullet();
                            // Integer division sets the spacing: 10 bullets step 21 degrees, from
                            // 10 down to -179. Each bullet also gets an extra -5 to 4 degrees.
                            m_bullet.AddBulletInfo(0, 1, 10 - i * (210 / smallBulletCount) + Random.Range(-5, 5), speed, 0, 0f, 0f, 0f);
                            m_bullet.ShootBullet(this.transform.position);
                        }
                    }

                    //大
                    if (m_nowFrame % 100 == 0)
                    {
                        // This reset runs on frames 0, 100, 200 and so on, which lets volleys fire
                        // on frames 0, 10 and 20 of each block.
                        m_bulletCount = 0;
                    }

                    if (m_nowFrame % 10 == 0 && m_bulletCount < 3)
                    {
                        for (int i = 0; i < 7; i++)
                        {
                            for (int j = 0; j < bigBulletCount; j++)
                            {
                                m_bullet = bulletManager.GetSEBullet();
                                // Seven directions 30 degrees apart, from 10 down to -170. In each
                                // direction, bigBulletCount bullets fan out 3 degrees apart. The
                                // int Random.Range(-1, 1) adds only -1 or 0.
                                m_bullet.AddBulletInfo(0, 2, 10 - i * 30 + Random.Range(-1, 1) + j * 3, 20, 0, 3.5f, 0f, 0f);
                                m_bullet.ShootBullet(this.transform.position);
                            }
                        }
                        m_bulletCount++;
                    }
                    // Frames are counted only after the delay, so the firing schedule starts from
                    // zero when the delay ends.
                    m_nowFrame++;
                }
                // Keeps counting past 60, but only the comparison above uses it.
                m_waitTime++;
            }
        }
    }
}
