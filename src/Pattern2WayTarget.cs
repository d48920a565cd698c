/*
 * Enemy firing pattern: once PatternBase.Update calls StartShoot, a coroutine runs on each
 * unpaused frame, firing two mirrored fans every 120 frames and five-shot bursts on a second
 * counter.
 */
using UnityEngine;
using System.Collections;

public class Pattern2WayTarget : PatternBase {
	
	int addDir = 0;
	int bulletCount = 0;

	public override void StartShoot()
	{
		isStart = true;
		
		StartCoroutine (ProcessPattern ());
	}

	IEnumerator ProcessPattern()
	{
		while (isStart) {
			
			yield return null;
			
			//ポーズ
			if (isPause) {
				//弾発射処理を止める
				//処理を止める必要はないかも？処理は1回しかしていないので、ここまで到達していれば後は一連の動作に移行してるはず
				//画面外に出ると消えるので、
			} else {

				if(nowWaitFrame % 120 == 0)
				{
					// Four shots per side at angle 40 or -40 with jitter from -15 to 14, the last
					// argument rising 0.05, 0.06, 0.07, 0.08.
					for(int i = 0 ; i < 4 ;i++)
					{
						bullet = bulletManager.GetBullet ();
						bullet.SetSize(1.5f,0,0);
						bullet.SetBulletInfo(1,2,40 + Random.Range(-15,15),0.05f + i * 0.01f);
						bullet.StartShoot(transform.position);
					}

					for(int i = 0 ; i < 4 ;i++)
					{
						bullet = bulletManager.GetBullet ();
						bullet.SetSize(1.5f,0,0);
						bullet.SetBulletInfo(1,2,-40 + Random.Range(-15,15),0.05f + i * 0.01f);
						bullet.StartShoot(transform.position);
					}

					// The counter starts at 0, so the first unpaused frame fires; after that every
					// 120 frames. Paused frames do not advance either counter.
					nowWaitFrame = 0;
				}


				nowWaitFrame++;
				
				// A burst of five shots 15 frames apart. As in SEAttack2WayTarget, the count resets
				// once nowWaitFrame2 reaches 100, so the next burst starts 105 frames later.
				if(nowWaitFrame2 % 15 == 0 && bulletCount < 5)
				{
						bullet = bulletManager.GetBullet ();
						bullet.SetSize(1f,0,0);
						bullet.SetBulletInfo(1,1,Random.Range(-5,5),0.08f);
						bullet.StartShoot(transform.position);

						bulletCount++;
						nowWaitFrame2 = 0;

				}
				if(nowWaitFrame2 >= 100 && bulletCount >= 5) bulletCount = 0;
				
				nowWaitFrame2++;
			}
		}
	}
}
