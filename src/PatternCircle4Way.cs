/*
 * Fires two interleaved volleys from its position on each unpaused frame of a coroutine: a turning
 * four-way cross and a full ring.
 */
using UnityEngine;
using System.Collections;

public class PatternCircle4Way : PatternBase {


	int addDir = 0;
	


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
				
			if(nowWaitFrame % 20 == 0)
			{
				for(int i = 0 ; i < 4 ;i++)
				{
					//ショット
					bullet = bulletManager.GetBullet ();
					bullet.SetSize(3,0,0);
					// Four shots 90 apart; addDir grows by 13 a volley, so the cross turns 13
					// degrees every 20 frames.
					bullet.SetBulletInfo(0,2,i * 90 + addDir,0.04f);
					bullet.StartShoot(transform.position);
				}

				//弾角度変更
				addDir += 13;
			
				nowWaitFrame = 0;

				
			}
			
			
			nowWaitFrame++;
			
			if(nowWaitFrame2 % 80 == 0)
			{
				
				// Fifteen shots 24 apart cover 360; fires every 80 frames, and together with the
				// cross on the first frame.
				for(int i = 0 ; i < 15 ;i++)
				{
					//ショット
					bullet = bulletManager.GetBullet ();
					bullet.SetSize(3,0,0);
					bullet.SetBulletInfo(0,2,i * 24,0.04f);
					bullet.StartShoot(transform.position);
				}
				
				// Restarts the ring counter, as SEAttackCircle4Way does.
				nowWaitFrame2 = 0;
			}
			
			nowWaitFrame2++;

			}
		}		
	}





}
