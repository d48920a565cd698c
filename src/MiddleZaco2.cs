/*
 * An enemy that falls straight down one of two columns while firing rings. Awake clones its
 * explosion and finds the shared bullet pool on the GameManager object. Start reads the difficulty
 * from PlayerPrefs and launches ProcessShoot, which fires on unpaused frames until the enemy's y
 * reaches 0. OnDeadEnemy plays the explosion and calls HideBullet on the pool.
 */
using UnityEngine;
using System.Collections;

public class MiddleZaco2 : MonoBehaviour {
	public GameObject explosionObj;
	public int type;

    private CrossExplosion explosion;
	private EnemyMoverNew mover;
    private Vector3 nextPos;

    private BulletBase bullet;
    private BulletManager bulletManager;
    private bool isShootEnd;

    private bool isChangeDir;
	
    private int shootFrame;
    private int nowShootFrame;
    private int addDir;

    private int m_difficult;
    private bool isPause;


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
        while(!isShootEnd) {
            yield return null;
            // Paused frames skip without advancing nowShootFrame, so pauses stretch the schedule
            // rather than drop shots.
            if (isPause) continue;
            //60フレーム毎にショットをする
            if(nowShootFrame % 60 == 0) {
                // The ring offset alternates between 0 and 15 degrees from one volley to the next,
                // so consecutive rings interleave.
                if (!isChangeDir) {
                    addDir = 0;
                    isChangeDir = true;
                } else {
                    addDir = 15;
                    isChangeDir = false;
                }
                // 18 groups 20 degrees apart cover the full circle. Each group holds bullets at +0
                // and +2 degrees, plus +4 above Easy, giving 36 or 54 bullets per volley.
                for (int i = 0; i < 18; i++) {
                    bullet = bulletManager.GetBullet();
                    bullet.SetSize(1.3f);
                    bullet.SetBulletInfo(0, 0, i * 20 + addDir, 0.05f);
                    bullet.StartShoot(transform.position);
                    bullet = bulletManager.GetBullet();
                    bullet.SetSize(1.3f);
                    bullet.SetBulletInfo(0, 0, i * 20 + 2 + addDir, 0.05f);
                    bullet.StartShoot(transform.position);
                    if (m_difficult > SEPatternBase.EPatternLevel.e_Easy) {
                        bullet = bulletManager.GetBullet();
                        bullet.SetSize(1.3f);
                        bullet.SetBulletInfo(0, 0, i * 20 + 4 + addDir, 0.05f);
                        bullet.StartShoot(transform.position);
                    }
                }
            }

            // Any integer modulo 1 is 0, so on Hard one random-direction bullet is added on every
            // unpaused frame.
            if ((m_difficult == SEPatternBase.EPatternLevel.e_Hard) && (nowShootFrame % 1 == 0)) {
                bullet = bulletManager.GetBullet();
                bullet.SetSize(1.0f);
                bullet.SetBulletInfo(0, 2, UnityEngine.Random.RandomRange(0, 360), Random.Range(0.05f, 0.11f));
                bullet.StartShoot(transform.position);
            }

            // Shooting stops at y 0, about halfway along the fall from 11.61 to -7.4.
            if (transform.position.y <= 0f) {
                isShootEnd = true;
            }
            nowShootFrame++;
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
                nextPos.y = -7.4f;
                mover.AddMove(nextPos, 0.001f);
                break;
            case 1:
                nextPos.x = -3.69f;
                nextPos.y = 11.61f;
                transform.position = nextPos;

                nextPos.x = -3.69f;
                nextPos.y = -7.4f;
                mover.AddMove(nextPos, 0.001f);
                break;
        }
	}
	
	private void OnDeadEnemy() {
		explosion.StartExplosion(transform.position);
        isShootEnd = false;

        bulletManager.HideBullet(0);
	}
}
