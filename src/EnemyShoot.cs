/*
 * Fires an enemy's bullets from pooled BulletManager bullets once shootFrame frames have passed
 * after ShootStart. The type field picks between a single aimed-style shot and a timed sequence of
 * three-way fans and paired shots, and the difficulty read in Awake changes both. Pause messages
 * freeze all frame counting. With isLoop off, each pattern ends by clearing isStart, and it fires
 * again only after another ShootStart.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {

    private BulletBase bullet;
    private BulletManager bulletManager;
    /// <summary>
    /// Frames to wait after ShootStart before the first shot, and between shots for type 0.
    /// </summary>
    public int shootFrame = 120;
    public int type = 0;
    public bool isLoop;
    /// <summary>
    /// Frames of rest between repeats of the type 1 sequence when isLoop is set.
    /// </summary>
    public int loopFrame = 0;
    private int nowShootFrame = 0;
    private int nowLoopFrame = 0;
    private bool isStart = false;
    /// <summary>
    /// Set when the type 1 sequence has finished and the loopFrame rest is counting.
    /// </summary>
    private bool isEndShoot = false;

    private int m_difficult = 0;

    /// <summary>
    /// Counts calls of the type 1 pattern; it acts only on every fifth call.
    /// </summary>
    private int shootDelay = 0;
    private int shootCount = 0;
    Vector3 shootPos;

    private bool isPause = false;

    void OnPauseGame()
    {
        isPause = true;
    }

    void OnResumeGame()
    {
        isPause = false;
    }

    void Awake()
    {
        bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();
        m_difficult = PlayerPrefs.GetInt("DIFFICULT");
    }


    void Update()
    {
        if (isPause) return;
        if (!isStart) { return; }

        ProcessShot();
        // The counter rises after the check, so with shootFrame 120, the first shot comes on the
        // 121st unpaused Update after ShootStart.
        nowShootFrame ++;
    }

    public void ShootStart()
    {
        isStart = true;
    }

    private void ProcessShot()
    {
        // Only ShootOneTarget resets the counter, so once it is reached, the type 1 pattern runs
        // on every frame.
        if (nowShootFrame >= shootFrame)
        {
            switch (type)
            {
                case 1: Shoot3WayAnd2shoot(); break;
                default: ShootOneTarget(); break;
            }
        }
    }

    private void ShootOneTarget()
    {
        switch (m_difficult)
        {
            case SEPatternBase.EPatternLevel.e_VeryEasy:
                // Random.Range(0, 100) gives 0 to 99, so a shot fires on 29 of 100 values here,
                // and on 49 of 100 at Easy.
                if (Random.Range(0, 100) > 70)
                {
                    bullet = bulletManager.GetBullet();
                    //1.25f
                    bullet.SetSize(1.0f, 0, 0);
                    bullet.SetBulletInfo(1, 1, 0, 0.09f);
                    bullet.StartShoot(this.transform.position);
                }
                break;
            case SEPatternBase.EPatternLevel.e_Easy:
                if (Random.Range(0, 100) > 50)
                {
                    bullet = bulletManager.GetBullet();
                    //1.25f
                    bullet.SetSize(1.0f, 0, 0);
                    bullet.SetBulletInfo(1, 1, 0, 0.09f);
                    bullet.StartShoot(this.transform.position);
                }
                break;
            case SEPatternBase.EPatternLevel.e_Hard:
                for (int i = 0; i < 3; i++)
                {
                    bullet = bulletManager.GetBullet();
                    //1.25f
                    bullet.SetSize(1.0f, 0, 0);
                    // Three bullets at -20, 0 and 20.
                    bullet.SetBulletInfo(1, 1, -20 + (i * 20), 0.09f);
                    bullet.StartShoot(this.transform.position);
                }
                break;
            default:
                bullet = bulletManager.GetBullet();
                //1.25f
                bullet.SetSize(1.0f, 0, 0);
                bullet.SetBulletInfo(1, 1, 0, 0.09f);
                bullet.StartShoot(this.transform.position);
                break;
        }
        
        // The next type 0 shot comes another shootFrame frames later; without isLoop, this first
        // shot is the only one.
        nowShootFrame = 0;
        if (!isLoop)
        {
            isStart = false;
        }
    }

    private void Shoot3WayAnd2shoot()
    {
        // The fan phase lasts shootLimit action steps: 3 normally and 15 at Hard.
        int shootLimit = 3;
        //ハードモードだけ違う
        if (m_difficult == SEPatternBase.EPatternLevel.e_Hard)
        {
            shootLimit = 15;
        }

        if (shootDelay % 5 == 0)
        {
            if (shootCount < shootLimit)
            {
                // At Easy and below, the fan phase fires nothing and only uses up its steps.
                if (m_difficult > SEPatternBase.EPatternLevel.e_Easy)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        bullet = bulletManager.GetBullet();
                        //1.25f
                        bullet.SetSize(1.0f, 0, 0);
                        // Three bullets at 225, 270 and 315.
                        bullet.SetBulletInfo(0, 0, 225 + (45 * i), 0.09f);
                        bullet.StartShoot(this.transform.position);
                    }
                }
            }
            else if (shootCount > shootLimit)
            {
                if (!isEndShoot)
                {
                    // Two shots fired side by side, 1 unit to the left and right of the enemy.
                    shootPos = this.transform.position;
                    shootPos.x = this.transform.position.x + 1f;
                    bullet = bulletManager.GetBullet();
                    bullet.SetSize(1.0f, 0, 0);
                    bullet.SetBulletInfo(1, 0, 0, 0.09f);
                    bullet.StartShoot(shootPos);

                    shootPos = this.transform.position;
                    shootPos.x = this.transform.position.x - 1f;
                    bullet = bulletManager.GetBullet();
                    bullet.SetSize(1.0f, 0, 0);
                    bullet.SetBulletInfo(1, 0, 0, 0.09f);
                    bullet.StartShoot(shootPos);
                }
            }

            // With shootLimit 3, fans fire at counts 0 to 2, pairs at 4 to 7, and count 7 ends the
            // sequence. That happens after 36 calls, because steps come every fifth call.
            if (shootCount > shootLimit * 2)
            {
                if (!isEndShoot)
                {
                    isEndShoot = true;
                }
                if (!isLoop)
                {
                    isStart = false;
                }
            }
            shootCount++;
        }
        shootDelay++;


        // After the sequence ends, loopFrame further calls pass before every counter resets and
        // the sequence starts over. That only matters while isStart stays on.
        if (isEndShoot)
        {
            if (loopFrame <= nowLoopFrame)
            {
                shootCount = 0;
                shootDelay = 0;
                nowLoopFrame = 0;
                isEndShoot = false;
            }
            else
            {
                nowLoopFrame++;
            }
        }
    }
}
