/*
 * Spawns a small enemy and scripts its flight. SetMoveInfo places it at a spawn point and queues
 * steps on EnemyMoverNew, and the moveType argument picks the path. Awake caches the mover and
 * shooter and clones the explosion prefab. Start fetches the clone's Explosion component and sets
 * its move. OnDeadEnemy plays that clone where the enemy is. SetMoveInfo needs mover and shoot
 * from Awake, and OnDeadEnemy needs explosion from Start.
 */
using UnityEngine;

/// <summary>
/// Small enemy with 18 entry paths, chosen by moveType.
/// </summary>
public class Zaco1 : MonoBehaviour {
	/// <summary>
	/// Holds the prefab only until Awake. After that it refers to this enemy's own clone.
	/// </summary>
	public GameObject explosionObj;
	public int type;

	/// <summary>
	/// Null until Start runs, because it is read from the clone there and not in Awake.
	/// </summary>
	private Explosion explosion;
	private EnemyMoverNew mover;
	private EnemyShoot shoot;

	private Vector3 nextPos;

	// Use this for initialization
	void Awake() {
		mover = GetComponent<EnemyMoverNew>();
		shoot = GetComponent<EnemyShoot>();
		// The clone replaces the prefab reference, so each enemy owns one explosion instance and
		// reuses it on every death.
		explosionObj = Instantiate(explosionObj, transform.position, Quaternion.identity) as GameObject;
	}

	void Start () {
		explosion = explosionObj.GetComponent<Explosion>();
        // Called once per instance, so the random speed is picked once and not on each death.
        explosion.SetMove(270, UnityEngine.Random.Range(0.07f, 0.1f));
    }
	
	public void SetMoveInfo(int moveType) {
		// Activation comes first. On an object that was never active, SetActive(true) runs Awake
		// right away, so mover and shoot are set before the next two lines use them.
		gameObject.SetActive(true);
		mover.InitMove();
		// Shooting starts for every moveType, including values past 17 that queue no moves.
		shoot.ShootStart();
		
		// Cases 0 to 3 are waypoint paths: 0 and 2 start at the left spawn point, 1 and 3 at the
		// right one. Any moveType above 17 only resets the mover and starts shooting.
		switch (moveType) {
            case 0:
                nextPos.x = -4.17f;
                nextPos.y = 7.72f;
                transform.position = nextPos;

                // The float overload of Random.Range includes both ends, so this waypoint lands
                // anywhere in x -2.11 to -1.11 and y 2.3 to 3.3.
                nextPos.x = Random.Range(-2.11f, -1.11f);
                nextPos.y = Random.Range(2.3f, 3.3f);
                mover.AddMove(nextPos, 0.03f,120,-0.0005f);

                // A second draw from the same box, so the second waypoint usually sits a little
                // apart from the first and the enemy shifts before leaving.
                nextPos.x = Random.Range(-2.11f, -1.11f);
                nextPos.y = Random.Range(2.3f, 3.3f);
                mover.AddMove(nextPos, 0.01f, 120);

                // The exit lies up and across on the right, so an enemy that entered at the left
                // leaves on the far side.
                nextPos.x = 6.82f;
                nextPos.y = 6.32f;
                mover.AddMove(nextPos, 0.01f,0);
                break;
		case 1:
                nextPos.x = 3.78f;
                nextPos.y = 7.72f;
                transform.position = nextPos;

                // Mirrors case 0 from the right, but this box is 0.75 wide (1.1 to 1.85), against
                // 1.0 on the left.
                nextPos.x = Random.Range(1.1f, 1.85f);
                nextPos.y = Random.Range(2.3f, 3.3f);
                mover.AddMove(nextPos, 0.03f, 120,-0.0005f);

                nextPos.x = Random.Range(1.1f, 1.85f);
                nextPos.y = Random.Range(2.3f, 3.3f);
                mover.AddMove(nextPos, 0.01f, 120);

                // Exit point mirrored to the left side.
                nextPos.x = -6.82f;
                nextPos.y = 6.32f;
                mover.AddMove(nextPos, 0.01f,0);
                break;
            case 2:
                nextPos.x = -4.17f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
			
                nextPos.x = Random.Range(-2.11f, -1.11f);
                nextPos.y = Random.Range(2.3f, 3.3f);
                // The queued steps match case 0 except that 180 replaces 120 as the third
                // argument.
                mover.AddMove(nextPos, 0.03f, 180, -0.0005f);
			
                nextPos.x = Random.Range(-2.11f, -1.11f);
                nextPos.y = Random.Range(2.3f, 3.3f);
                mover.AddMove(nextPos, 0.01f, 180);
			
                // Unlike case 0, the last step aims at a random point low on the right, y -2.33 to
                // -2.13, instead of the fixed upper exit.
                nextPos.x = Random.Range(6.84f, 7.84f);
                nextPos.y = Random.Range(-2.33f , -2.13f);
                mover.AddMove(nextPos, 0.03f, 180, -0.0005f);
                break;
            case 3:
                nextPos.x = 3.78f;
                nextPos.y = 7.72f;
                transform.position = nextPos;

                nextPos.x = Random.Range(1.1f, 1.85f);
                nextPos.y = Random.Range(2.3f, 3.3f);
                mover.AddMove(nextPos, 0.03f, 180, -0.0005f);
			
                nextPos.x = Random.Range(1.1f, 1.85f);
                nextPos.y = Random.Range(2.3f, 3.3f);
                mover.AddMove(nextPos, 0.01f, 180);
			
                // The left-hand exit box spans x -6.77 to -6.17, 0.6 wide, against 1.0 for case
                // 2's box on the right.
                nextPos.x = Random.Range(-6.77f, -6.17f);
                nextPos.y = Random.Range(-2.33f , -2.13f);
                mover.AddMove(nextPos, 0.03f, 180, -0.0005f);
                break;
            // Cases 4 to 8 share the left spawn point. The first argument of the first step rises
            // by 15 per case (15, 30, 45, 60, 75), so a group spawned across these cases fans out.
            // Each then waits on AddRandMove(300) and exits via (110, 0). Case 4 uses faster
            // speeds than 5 to 8.
            case 4:
                nextPos.x = -4.17f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(15.0f, 80.0f, 0.02f);
                mover.AddRandMove(300);
                mover.AddMove(110.0f, 0.0f, 0.002f, 120);
                break;
            case 5:
                nextPos.x = -4.17f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(30.0f, 80.0f, 0.015f);
                mover.AddRandMove(300);
                mover.AddMove(110.0f, 0.0f, 0.0015f, 120);
                break;
            case 6:
                nextPos.x = -4.17f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(45.0f, 80.0f, 0.015f);
                mover.AddRandMove(300);
                mover.AddMove(110.0f, 0.0f, 0.0015f, 120);
                break;
            case 7:
                nextPos.x = -4.17f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(60.0f, 80.0f, 0.015f);
                mover.AddRandMove(300);
                mover.AddMove(110.0f, 0.0f, 0.0015f, 120);
                break;
            case 8:
                nextPos.x = -4.17f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(75.0f, 80.0f, 0.015f);
                mover.AddRandMove(300);
                mover.AddMove(110.0f, 0.0f, 0.0015f, 120);
                break;
            // Cases 9 to 13 mirror cases 4 to 8 from the right spawn point (85 down to 25) and
            // exit via (-10, 0).
            case 9:
                nextPos.x = 3.78f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(85.0f, 80.0f, 0.02f);
                mover.AddRandMove(300);
                mover.AddMove(-10.0f, 0.0f, 0.002f, 120);
                break;
            case 10:
                nextPos.x = 3.78f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(70.0f, 80.0f, 0.015f);
                mover.AddRandMove(300);
                mover.AddMove(-10.0f, 0.0f, 0.0015f, 120);
                break;
            case 11:
                nextPos.x = 3.78f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(55.0f, 80.0f, 0.015f);
                mover.AddRandMove(300);
                mover.AddMove(-10.0f, 0.0f, 0.0015f, 120);
                break;
            case 12:
                nextPos.x = 3.78f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(40.0f, 80.0f, 0.015f);
                mover.AddRandMove(300);
                mover.AddMove(-10.0f, 0.0f, 0.0015f, 120);
                break;
            case 13:
                nextPos.x = 3.78f;
                nextPos.y = 7.72f;
                transform.position = nextPos;
                mover.AddMove(25.0f, 80.0f, 0.015f);
                mover.AddRandMove(300);
                mover.AddMove(-10.0f, 0.0f, 0.0015f, 120);
                break;
            // Cases 14 to 17 set no start position. 14 and 15 begin at -5, and 16 and 17 at 105.
            case 14:
                // The first step's third argument is 1.0, far above the 0.005 to 0.02 of the later
                // steps. 14 and 16 differ from 15 and 17 by 5 in the second argument of the first
                // two steps.
                mover.AddMove(-5.0f, 60.0f, 1.0f);
				mover.AddMove(60.0f, 65.0f, 0.02f);
				mover.AddMove(50.0f, 110.0f, 0.005f);
                break;
			case 15:
				mover.AddMove(-5.0f, 65.0f, 1.0f);
				mover.AddMove(60.0f, 70.0f, 0.01f);
				mover.AddMove(40.0f, 110.0f, 0.005f);
                break;
			case 16:
                mover.AddMove(105.0f, 60.0f, 1.0f);
				mover.AddMove(40.0f, 65.0f, 0.02f);
				mover.AddMove(50.0f, 110.0f, 0.005f);
				break;
            case 17:
				mover.AddMove(105.0f, 65.0f, 1.0f);
				mover.AddMove(40.0f, 70.0f, 0.01f);
				mover.AddMove(60.0f, 110.0f, 0.005f);
				break;
		}
	}
	
	private void OnDeadEnemy() {
		// Uses the explosion clone configured in Start, so each death plays it at this enemy's
		// position with the move set there.
		explosion.StartExplosion(transform.position, 0, true);
	}
}
