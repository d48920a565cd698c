/*
 * Controls one helper unit that either stays beside the hero or hops around a randomly chosen
 * enemy, firing pooled bullets toward it. Each frame, Update does nothing while paused. Once
 * StartOutScreen has been called, it only flies the unit off to the left. Otherwise it first
 * acquires a target, then validates it and refreshes its direction, and only then moves according
 * to funnelState. isSetTarget is the shared gate: the move and shoot paths do nothing without it,
 * and they read target without a null check because ProcessCheckDir has already cleared the flag
 * for a destroyed or out-of-area target earlier in the same frame. GirlShoot also calls ShootEnemy
 * directly, firing one bullet per call.
 */
using UnityEngine;

public class Funnel : MonoBehaviour {
    private Transform transform;

    private const float MOVE_SPEED_ORG = 0.01f;
    private const float HERO_POS_DISTANCE = 0.7f;
    private float GAME_WIDTH_X_MIN = -4.87f;
    private float GAME_WIDTH_Y_MIN = -4.86f;
    private float GAME_WIDTH_X_MAX = 3.9f;
    private float GAME_WIDTH_Y_MAX = 6.23f;

    public GameObject bullet;
    private GameObject target;
    private Util util;
    private FxSoundPlayer fxSoundPlayer;
    private Hero player;

    private bool isSetTarget = false;
    private bool isStartMove = false;

    private bool isStartOutScreen = false;
    private bool isPause = false;
    private bool isWaitMove = false;

    private float targetDir = 0f;
    private float moveSpeed = MOVE_SPEED_ORG;

    private float checkTime = 0f;
    private float shootTime = 0f;
    private float moveDistance = 0f;
    private float waitTime = 0f;

    private Vector3 posVec;
    private Vector3 newPosVec;
    private Vector3 targetPosVec;
    private Vector3 shootPos;

    private BulletManager bulletManager;

    private HeroBullet heroBullet;

    /// <summary>
    /// Only 0 and 1 keep the unit beside the hero. 2 roams near the target without firing, and 3
    /// roams and fires every frame. Any other value neither moves nor fires.
    /// </summary>
    public int funnelState = 0; //0: left, 1: right 2:attack 3:target_attack
    /// <summary>
    /// Values 1 and 2 both take a soul-collect bullet, and any other value falls to the default
    /// case and fires the normal hero bullet.
    /// </summary>
    private int shootBulletState = 0; //0: normal 1: soul_collect 2: 약소울 콜렉트

    // Use this for initialization
    void Start () {
        transform = GetComponent<Transform>();
        bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();
        util = GameObject.Find("GameManager").GetComponent<Util>();
        fxSoundPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
        player = GameObject.Find("Hero").GetComponent<Hero>();
        posVec = transform.position;
    }

    void OnPauseGame() {
        isPause = true;
    }

    void OnResumeGame() {
        isPause = false;
    }

    public void SetFunnelState(int state) {
        funnelState = state;
    }

    public void SetFunnelBulletState(int bulletState) {
        shootBulletState = bulletState;
    }

    private void ProcessHeroPos() {
        posVec = player.transform.position;
        // The right unit sits 0.9 to the right of the hero and the left unit 0.7 to the left, so a
        // hero at x = 0 puts them at 0.9 and -0.7. posVec also becomes the start point of the next
        // roaming hop.
        if (funnelState == 1) {
            posVec.x += 0.9f;
        } else {
            posVec.x -= HERO_POS_DISTANCE;
        }
        transform.position = posVec;
    }
	
	// Update is called once per frame
	void Update () {
        if (isPause) {
            return;
        }

        // Once the exit starts, targeting and movement stop for good; the unit only slides left
        // until it is destroyed.
        if (isStartOutScreen) {
            ProcessOutScreen();
            return;
        }

        // Acquisition runs before validation, so a freshly picked target is checked in the same
        // frame before any move reads it.
        ProcessCheckTarget();
        ProcessCheckDir();

        switch (funnelState) {
            case 0:
            case 1:
                ProcessHeroPos();
                break;
            case 2:
                ProcessAttackMove();
                break;
            case 3://attack and shoot
                ProcessAttackMove();
                ShootEnemy();
                break;
        }
    }

    private void ProcessCheckDir() {
        if (isSetTarget) {

            if (target == null) {
                isSetTarget = false;
                return;
            }

            // A target whose x leaves [-5.6, 5.6] or whose y leaves [-5.0, 6.5] is dropped, and
            // ProcessCheckTarget picks a new one next frame.
            if (target.transform.position.x > 5.6f || target.transform.position.x < -5.6f
                || target.transform.position.y > 6.5f || target.transform.position.y < -5.0f) {
                isSetTarget = false;
                return;
            }

            // The direction is recomputed at most every 0.5 s, so shots can lag a moving enemy by
            // up to half a second.
            if (Time.time > checkTime + 0.5f) {
                targetDir = util.GetMoveDir(transform.position.x, transform.position.y, target.transform.position.x, target.transform.position.y);
                checkTime = Time.time;
            }
        }
    }

    private void ProcessCheckTarget() {
        if (isSetTarget) {
            return;
        }
        
        GameObject[] targetArray = GameObject.FindGameObjectsWithTag("Enemy");
        if (targetArray.Length <= 0) {
            return;
        }

        // Picks uniformly among all objects tagged Enemy; the int overload of Random.Range
        // excludes the upper bound, so every index is valid.
        target = targetArray[Random.Range(0, targetArray.Length)];

        // An enemy beyond x = 7 is rejected without setting the flag, so a new random pick is
        // tried next frame; target keeps the rejected object in the meantime.
        if (target == null || target.transform.position.x > 7f) {
            return;
        }

        isSetTarget = true;
        checkTime = Time.time;
        targetDir = util.GetMoveDir(transform.position.x, transform.position.y, target.transform.position.x, target.transform.position.y);
    }

    private void ProcessAttackMove() { 
        if (!isSetTarget) {
            return;
        }

        if (!isStartMove) {
            float distance = util.GetDistance(transform.position.x, transform.position.y, target.transform.position.x, target.transform.position.y);
            // A new hop starts when the target is more than 3 away, or 3 s after the last hop
            // ended. waitTime is 0 at first, so this also holds once game time passes 3 s.
            if (distance > 3f || Time.time-waitTime > 3f) {
                isStartMove = true;
                // Each axis gets an offset of 1 to 2.5 on a random side and is then clamped into
                // the play box. For example, a target at (3.5, 6.0) with +2 and +1.5 gives (5.5,
                // 7.5), clamped to (3.9, 6.23).
                int randomValue = Random.Range(0, 100);
                if (randomValue % 2 == 0) {
                    targetPosVec.x = target.transform.position.x + Random.Range(1f, 2.5f);
                } else {
                    targetPosVec.x = target.transform.position.x - Random.Range(1f, 2.5f);
                }

                randomValue = Random.Range(0, 100);
                if (randomValue % 2 == 0) {
                    targetPosVec.y = target.transform.position.y + Random.Range(1f, 2.5f);
                } else {
                    targetPosVec.y = target.transform.position.y - Random.Range(1f, 2.5f);
                }

                if (targetPosVec.x > GAME_WIDTH_X_MAX) {
                    targetPosVec.x = GAME_WIDTH_X_MAX;
                }

                if (targetPosVec.x < GAME_WIDTH_X_MIN) {
                    targetPosVec.x = GAME_WIDTH_X_MIN;
                }

                if (targetPosVec.y > GAME_WIDTH_Y_MAX) {
                    targetPosVec.y = GAME_WIDTH_Y_MAX;
                }

                if (targetPosVec.y < GAME_WIDTH_Y_MIN) {
                    targetPosVec.y = GAME_WIDTH_Y_MIN;
                }
            }
        } else {
            // moveDistance grows by moveSpeed each frame while moveSpeed rises by 0.003, so the
            // steps are 0.01, 0.013, 0.016 and so on. The sum reaches 0.989 after 23 frames and
            // passes 1 on the 24th, giving an accelerating glide.
            if (moveDistance >= 1f) {
                isStartMove = false;
                // The current position becomes the start of the next hop, and waitTime marks when
                // the 3 s wait begins.
                posVec = transform.position;
                moveDistance = 0f;
                moveSpeed = MOVE_SPEED_ORG;
                waitTime = Time.time;
            }

            // posVec and targetPosVec are the end points, and moveDistance is the progress passed
            // to util.GetLinear. newPosVec.z is never set, so it stays 0.
            newPosVec.x = util.GetLinear(posVec.x, targetPosVec.x, moveDistance);
            newPosVec.y = util.GetLinear(posVec.y, targetPosVec.y, moveDistance);
            transform.position = newPosVec;
            moveDistance += moveSpeed;
            moveSpeed += 0.003f;
        }
    }

    public void ShootEnemy() {
        if (!isSetTarget) {
            return;
        }

        switch (shootBulletState) {
            case 0:
            default:
                heroBullet = bulletManager.GetHeroBullet();
                break;
            case 1:
                heroBullet = bulletManager.GetSoulColBullet();
                break;
            case 2:
                heroBullet = bulletManager.GetSoulColBullet();
                break;
        }

        // The pooled bullet is activated before SetBulletInfo and launched from 0.15 left of and
        // 0.2 above the unit, along targetDir truncated to an int.
        heroBullet.gameObject.SetActive(true);
        shootPos = transform.position;
        shootPos.x -= 0.15f;
        shootPos.y += 0.2f;
        heroBullet.SetBulletInfo((int)targetDir, 0.25f, shootPos, false);

    }

    public void StartOutScreen() {
        isStartOutScreen = true;
    }

    private void ProcessOutScreen() {
        // Destroy takes effect at the end of the frame, so the Translate below still runs once
        // more; the slide moves 15 units per second to the left.
        if (transform.position.x < -10.3f) {
            Destroy(gameObject);
        }

        transform.Translate(Vector3.left * 15f * Time.smoothDeltaTime);
    }
}
