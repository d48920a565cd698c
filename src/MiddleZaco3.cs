/*
 * An enemy that flies in and fires fans and rings on a repeating schedule. Start reads the
 * difficulty and runs ProcessShoot, which counts unpaused frames and resets its three counters at
 * the end of each cycle. SetMoveInfo chooses the path.
 */
using UnityEngine;
using System.Collections;

public class MiddleZaco3 : MonoBehaviour {
	public GameObject explosionObj;
	public int type;

    private CrossExplosion explosion;
	private EnemyMoverNew mover;
    private Vector3 nextPos;

    private BulletBase bullet;
    private BulletManager bulletManager;
    private bool isShootEnd;
    private int nowShootFrame;
    private int shootCount;
    private int shootCount2;

    private bool isPause;
    private int m_difficult;

    void OnPauseGame() {
        isPause = true;
    }

    void OnResumeGame() {
        isPause = false;
    }

	// Use this for initialization
	void Awake() {
		mover = GetComponent<EnemyMoverNew>();
		explosionObj = Instantiate(explosionObj, transform.position, Quaternion.identity) as GameObject;
        bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();
    }

	void Start () {
		explosion = explosionObj.GetComponent<CrossExplosion>();
        m_difficult = PlayerPrefs.GetInt("DIFFICULT");
        StartCoroutine(ProcessShoot());
	}

    //ショットの方向を決める処理
    IEnumerator ProcessShoot() {
        // The defaults allow 4 fans, a ring limit of 5 and a fan slot every 30 frames. Hard raises
        // these to 8, 10 and every 10 frames.
        int bulletCount = 4;
        int bulletCount2 = 5;
        int shotFrame = 30;
        if (m_difficult == SEPatternBase.EPatternLevel.e_Hard) {
            bulletCount = 8;
            bulletCount2 = 10;
            shotFrame = 10;
        }

        while (!isShootEnd) {
            yield return null;
            if (isPause) continue;
            //shotFrameフレーム毎にショットをする
            if (nowShootFrame % shotFrame == 0 && nowShootFrame > 60) {
                if (shootCount < bulletCount) {
                    for (int i = 0; i < 5; i++) {
                        bullet = bulletManager.GetBullet();
                        bullet.SetSize(1f);
                        // Five bullets spread from -40 to 40 degrees in 20-degree steps.
                        bullet.SetBulletInfo(1, 0, -40 + i * 20, 0.07f);
                        bullet.StartShoot(transform.position);
                    }
                }
                shootCount++;
            } 

            // shootCount2 advances even on Easy, where no ring fires, so the cycle length does not
            // depend on whether rings are drawn.
            if (nowShootFrame >= 230 && nowShootFrame % 10 == 0) {
                if (m_difficult > SEPatternBase.EPatternLevel.e_Easy) {
                    for (int i = 0; i < 8; i++) {
                        bullet = bulletManager.GetBullet();
                        bullet.SetBulletInfo(0, 0, i * 45, 0.09f);
                        bullet.SetSize(1.2f);
                        bullet.StartShoot(transform.position);
                    }
                }
                shootCount2++;
            }

            nowShootFrame++;
            // Default trace: frames 230 to 280 raise shootCount2 to 6, which exceeds 5, so the
            // counters reset and the pattern repeats every 281 frames. On Hard the reset comes
            // after frame 330.
            if(shootCount2 > bulletCount2) {
                shootCount = 0;
                shootCount2 = 0;
                nowShootFrame = 0;
            }
        }
        yield break;
    }
	
	public void SetMoveInfo(int moveType) {
		gameObject.SetActive(true);
		mover.InitMove();
	
        switch(moveType) {
            case 0:
                nextPos.x = 2.73f;
                nextPos.y = 11.61f;
                transform.position = nextPos;

                nextPos.x = 2.73f;
                nextPos.y = 3.47f;
                mover.AddMove(nextPos, 0.003f, 180);

                nextPos.x = -6.86f;
                nextPos.y = -0.73f;
                mover.AddMove(nextPos, 0.001f, 180);
                break;
            case 1:
                nextPos.x = -3.69f;
                nextPos.y = 11.61f;
                transform.position = nextPos;

                nextPos.x = -2.94f;
                nextPos.y = 3.47f;
                mover.AddMove(nextPos, 0.003f, 180);

                nextPos.x = 6.86f;
                nextPos.y = -0.73f;
                mover.AddMove(nextPos, 0.001f, 180);
                break;
            case 2:
                // Unlike cases 0 and 1, this case keeps the current position and queues moves
                // through another AddMove form plus AddRandMove.
                mover.AddMove(40.0f, 110.0f, 1.0f);
				mover.AddMove(40.0f, 70.0f, 0.003f);
				mover.AddRandMove(500);
				mover.AddMove(40.0f, 110.0f, 0.003f);
				break;
        }
	}
	
	private void OnDeadEnemy() {
		explosion.StartExplosion(transform.position);
        isShootEnd = false;
	}
}
