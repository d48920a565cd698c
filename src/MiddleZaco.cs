/*
 * Spawns a mid-sized enemy on one of two fixed paths. Awake clones the explosion prefab into a
 * separate scene object and Start takes its explosion component. SetMoveInfo activates the enemy,
 * resets its mover, starts its shooter and queues three waypoints.
 */
using UnityEngine;

public class MiddleZaco : MonoBehaviour {
	public GameObject explosionObj;
	public int type;

	private MiddelExplosion explosion;
	private EnemyMoverNew mover;
	private EnemyShoot shoot;

	private Vector3 nextPos;

	// Use this for initialization
	void Awake() {
		mover = GetComponent<EnemyMoverNew>();
		shoot = GetComponent<EnemyShoot>();
		// The field is replaced by the clone, which has no parent, so deactivating this enemy does
		// not deactivate the explosion.
		explosionObj = Instantiate(explosionObj, transform.position, Quaternion.identity) as GameObject;
	}

	void Start () {
		explosion = explosionObj.GetComponent<MiddelExplosion>();
	}
	
	public void SetMoveInfo(int moveType) {
		gameObject.SetActive(true);
		mover.InitMove();
		shoot.ShootStart();
		
		switch (moveType) {
		case 0:
			nextPos.x = -4.17f;
			nextPos.y = 7.72f;
			transform.position = nextPos;
			
			// The second waypoint is drawn from the same box as the first, so the enemy wanders
			// inside it before the third leg takes it off to the lower right.
			nextPos.x = Random.Range(-2.11f, -1.11f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			mover.AddMove(nextPos, 0.02f, 0, -0.0005f);
			
			nextPos.x = Random.Range(-2.11f, -1.11f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			mover.AddMove(nextPos, 0.01f, 180);
			
			nextPos.x = Random.Range(6.84f, 7.84f);
			nextPos.y = Random.Range(-2.33f , -2.13f);
			mover.AddMove(nextPos, 0.01f, 180);
			break;
		case 1:
			nextPos.x = 3.78f;
			nextPos.y = 7.72f;
			transform.position = nextPos;
			
			nextPos.x = Random.Range(1.1f, 1.85f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			mover.AddMove(nextPos, 0.03f, 0, -0.0005f);
			
			nextPos.x = Random.Range(1.1f, 1.85f);
			nextPos.y = Random.Range(2.3f, 3.3f);
			mover.AddMove(nextPos, 0.01f, 180);
			
			// Mirror of case 0: it enters at the upper left of x 3.78 and leaves to the lower
			// left.
			nextPos.x = Random.Range(-7.2f, -7f);
			nextPos.y = Random.Range(-2.33f , -2.13f);
			mover.AddMove(nextPos, 0.01f, 180);
			break;
		}
	}
	
	private void OnDeadEnemy() {
		explosion.StartExplosion(transform.position);
	}
}
