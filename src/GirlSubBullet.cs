/*
 * Moves one pooled sub bullet through a fixed cycle once it is active. It turns from a random tilt
 * in [-80, 80] to 0 and holds. After ShootBullet it aims once at a random enemy and flies straight
 * until it leaves the area, then resets itself and deactivates for reuse. bulletState drives
 * phases 0 to 3. ShootBullet jumps straight to phase 2 from any phase and turns on the collider,
 * which stays off while the bullet is only on display.
 */
using UnityEngine;

public class GirlSubBullet : BaseObject {
    private const int START_SHOT_FRAME = 60;
    public Transform pivot;

    private Transform rotateTr;
    private Util util;
    private int bulletState = 0;
    private float startDir = 0;
    private float nextDir = 0; 
    private float rotChangeDistance = 0f;
    private int waitFrame = 0;

    private Vector3 nextPosVec;
    private Vector3 posVec;

    private BoxCollider2D collision;
    void Awake() {
        rotateTr = this.transform;
        util = GameObject.Find("GameManager").GetComponent<Util>();
    }

        // Use this for initialization
    void Start () {
        // Start randomises the tilt and then deactivates the object; the owner reactivates it when
        // it should appear.
        startDir = Random.Range(-80f, 80f);
        rotateTr.rotation = Quaternion.identity;
        rotateTr.rotation = Quaternion.Euler(0, 0, startDir);

        collision = GetComponent<BoxCollider2D>();
        collision.enabled = false;

        this.gameObject.SetActive(false);
        isStart = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (isPause) {
            return;
        }
        if (!isStart) {
            return;
        }

        ProcessBulletState();
    }

    public void ShootBullet() {
        bulletState = 2;
        collision.enabled = true;
    }

    private void ProcessBulletState() {
        switch (bulletState) {
            case 0:
                nextDir = util.GetLinear(startDir, 0f, rotChangeDistance);
                rotateTr.rotation = Quaternion.Euler(0, 0, nextDir);

                // rotChangeDistance rises by 0.02 per frame, so the turn to 0 takes about 50
                // frames; it is reset here for the next cycle.
                if (rotChangeDistance >= 1f) {
                    rotChangeDistance = 0f;
                    bulletState += 1;
                    return;
                }
                rotChangeDistance += 0.02f;
                break;

            case 1:
                // Phase 1 only counts up to 60 frames and then idles; leaving it requires a
                // ShootBullet call.
                if (waitFrame >= START_SHOT_FRAME) {
                    return;
                }
                waitFrame += 1;
                break;
            case 2:
                GameObject[] targetArray = GameObject.FindGameObjectsWithTag("Enemy");
                if (targetArray.Length <= 0) {
                    SetNoneTarget();
                    return;
                }

                GameObject target = targetArray[Random.Range(0, targetArray.Length)];

                // An enemy right of x = 5 is not chased. As with an empty scene, the bullet flies
                // in a random direction instead, with no retry.
                if (target == null || target.transform.position.x > 5f) {
                    SetNoneTarget();
                    return;
                }

                nextDir = util.GetMoveDir(this.transform.position.x, this.transform.position.y, target.transform.position.x, target.transform.position.y);
                // The sprite is rotated 90 less than the travel direction.
                rotateTr.rotation = Quaternion.Euler(0, 0, nextDir - 90f);

                posVec = this.transform.position;
                bulletState += 1;
                break;

            case 3:
                // Each frame moves 0.4 along nextDir, truncated to an int for the lookup. The
                // bullet ends once y leaves ±10.63 or x leaves ±15.
                nextPosVec.x = util.GetCosValue((int)nextDir) * 0.4f;
                nextPosVec.y = util.GetSinValue((int)nextDir) * 0.4f;

                posVec += nextPosVec;

                transform.position = posVec;

                if (this.transform.position.y >= 10.63f || this.transform.position.y <= -10.63f || this.transform.position.x > 15f || this.transform.position.x < -15f) {
                    EndBullet();
                }
            
                break;
        }
    }

    private void SetNoneTarget() {
        // The int overload of Random.Range excludes 150, giving a direction from 30 to 149.
        nextDir = Random.Range(30, 150);
        rotateTr.rotation = Quaternion.Euler(0, 0, nextDir - 90f);

        posVec = this.transform.position;
        bulletState += 1;

    }

    private void EndBullet() {
        // Restoring a new random tilt, phase 0, the wait count and a disabled collider lets the
        // next activation replay the full cycle.
        startDir = Random.Range(-80f, 80f);
        rotateTr.rotation = Quaternion.identity;
        rotateTr.rotation = Quaternion.Euler(0, 0, startDir);
        bulletState = 0;
        waitFrame = 0;
        collision.enabled = false;

        this.gameObject.SetActive(false);
    }
}
