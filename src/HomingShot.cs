/*
 * Moves one reusable homing shot with a per-frame coroutine and ends it on time-out, on leaving
 * the play area or on touching an Enemy-tagged collider. StartLockOnLaser resets the flight state,
 * places the shot and starts ProcessLockOnLaser, which walks shotStep: pick a random enemy, turn
 * the heading 5 degrees a frame until it meets the bearing taken at pick time, then re-aim at the
 * target every frame. Speed grows each frame and the position is summed by hand into posVec.
 * EndBullet starts a 30-frame countdown, then the object deactivates, which in Unity also stops
 * its coroutines, so reuse needs another StartLockOnLaser.
 */
using UnityEngine;
using System.Collections;

public class HomingShot : MonoBehaviour {

	public GameObject damageEffect;
	/// <summary>
	/// Taken from this shot's own copy of the damageEffect prefab, made in Awake and reused for
	/// every hit.
	/// </summary>
	EnemyHitEffect enemyHitEffect;

	float startDir = 0;
	float targetDir = 0;

	Util util;
	
	float nowSpeed = 0.3f;
	Vector3 posVec;
	Vector3 nextPosVec;

	GameObject target;

	bool isSetTarget = false;
	bool isAddDir = false;
	bool isStart = false;
	bool isEnd = false;
	int endFrame = 0;
	float addDir = 0;

	/// <summary>
	/// 0 picks a target, 1 turns toward it, 2 tracks it; the value only goes up.
	/// </summary>
	int shotStep = 0;

	bool isPause = false;

	int nowShootFrame = 0;
	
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
		//ダメージエフェクト
		damageEffect = Instantiate (damageEffect, transform.position, Quaternion.identity) as GameObject;
		enemyHitEffect = damageEffect.GetComponent<EnemyHitEffect> ();
		util = GameObject.Find ("GameManager").GetComponent<Util> ();
	}

	void Start() {

		posVec = transform.position;
		
		// The shot waits inactive until StartLockOnLaser activates it.
		this.gameObject.SetActive (false);

	}

	public void StartLockOnLaser(Vector3 startPos,float dir)
	{
		isStart = true;

		this.gameObject.SetActive (true);
	
		nowSpeed = 0.3f;

		addDir = 0;

		shotStep = 0;

		targetDir = 0;

		isSetTarget = false;
		isAddDir = false;
		isEnd = false;
		endFrame = 0;
		target = null;

		// Zeroed so the frames before a heading is worked out do not move the shot: the search
		// frame, and a turn frame that finds no lock.
		nextPosVec.x = 0;
		nextPosVec.y = 0;

		transform.position = startPos;
		posVec = transform.position;
		startDir = dir;

		nowShootFrame = 0;

		StartCoroutine (ProcessLockOnLaser ());
	}

	//ターゲットを検索
	void SearchTarget()
	{
		//エネミータグで検索
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		
		if(enemies.Length <= 0)
		{
			isSetTarget = false;
			return;
		}
		
		if(enemies.Length == 1)
		{
			target = enemies[0];
		}
		else
		{
			target = enemies[Random.Range(0,enemies.Length)];
		}
		
		//ターゲットがいなければ終了
		if(target == null || target.transform.position.y < -4.57f)
		{
			// Enemies below y -4.57 are not locked on, but target stays assigned, so step 2 still
			// re-aims at it.
			isSetTarget = false;
			return;
		}
		
		//値を設定
		posVec = transform.position;
		targetDir = util.GetMoveDir (transform.position.x, transform.position.y, target.transform.position.x, target.transform.position.y);
		// An even chance of adding or of subtracting 5 degrees per frame in step 1.
		if (Random.Range (0, 100) % 2 == 0) {
			isAddDir = false;
		} else {
			isAddDir = true;
		}
		isSetTarget = true;

	}
	
	IEnumerator ProcessLockOnLaser()
	{
		while (isStart) {
			
			yield return null;

			//ポーズ中
			if(isPause)
			{

			}
			else
			{

					switch(shotStep)
					{
					case 0:
						//ターゲットを探す
						SearchTarget();
						shotStep++;

						break;
					case 1:
						
						if(!isSetTarget || target == null)
						{
							// Without a lock the shot flies on a random whole-degree heading from
							// 0 to 359.
							startDir = Random.Range(0,360);
							shotStep++;
							break;
						}
						
						nextPosVec.x = util.GetCosValue((int)startDir) * nowSpeed;
						nextPosVec.y = util.GetSinValue((int)startDir) * nowSpeed;
						
						if(isAddDir)
						{
							// Example: heading 90, bearing 200, adding: after 22 frames the
							// heading is 200 and the check below passes.
							startDir += 5;
						}
						else
						{
							startDir -= 5;
						}
						
						// Once the turning heading reaches the heading to the target (within half a
						// turn step, across 0/360), snap to the current heading to the target and
						// switch to tracking every frame.
						if(Mathf.Abs(Mathf.DeltaAngle(startDir, targetDir)) <= 2.5f)
						{
							startDir = util.GetMoveDir(transform.position.x, transform.position.y, target.transform.position.x, target.transform.position.y);
							shotStep++;
							
						}
						
						break;
					case 2:

						if(target != null)
						{
							startDir = util.GetMoveDir(transform.position.x, transform.position.y, target.transform.position.x, target.transform.position.y);
							if(!target.active)
							{
								// An inactive target no longer steers; the shot flies at 90
								// degrees instead.
								startDir = 90;
							}
						}
					
						nextPosVec.x = util.GetCosValue((int)startDir) * nowSpeed;
						nextPosVec.y = util.GetSinValue((int)startDir) * nowSpeed;
						
						break;
					}

				// Starts at 0.3 units a frame; by the 180-frame limit it is 0.84.
				nowSpeed += 0.003f;
				
				posVec += nextPosVec;
				transform.position = posVec;

				nowShootFrame++;

				//消滅カウント
				if(nowShootFrame > 180)
				{
					// Ends on the 181st moving frame.
					EndBullet();
				}
				
				//画面外消滅
				if (transform.position.x > 8.04f || transform.position.x < -7.76f ) {
					// Play area is x from -7.76 to 8.04 and y from -8.5 to 10.21; the shot keeps
					// moving during the end countdown.
					EndBullet ();
				} 
				
				if (transform.position.y > 10.21f || transform.position.y < -8.5f) {
					EndBullet ();
				} 
			}
		}

	}

	//弾消滅
	void EndBullet()
	{
		// One end countdown at a time: later calls (off screen, time out, a further hit) start none.
		if (isEnd) return;
		isEnd = true;
		StartCoroutine (ProcessEndShoot ());
	}
	
	IEnumerator ProcessEndShoot()
	{
		while (isEnd) {
			yield return null;

			//フレーム経過したら終了
			if(endFrame >= 30)
			{
				// Reached on the 31st frame after EndBullet.
				isEnd = false;
				this.gameObject.SetActive(false);
			}

			endFrame++;

		}		

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		//当たったオブジェクトがエネミーならエフェクト再生
		if (other.CompareTag ("Enemy")) {
			// The effect plays before the EndBullet guard, so each Enemy contact during the
			// countdown still shows one.
			enemyHitEffect.StartEffect (transform.position);
			EndBullet();
		} 		
	}



}
