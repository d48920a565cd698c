/*
 * Every 10 unpaused frames fires nine shots 40 apart, a full circle, from a point one unit left of
 * the object, each given two value groups by SetBulletInfo2 and offsets by SetAddDir.
 */
using UnityEngine;
using System.Collections;

public class PatternCircleTrans : PatternBase {


	
	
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
				
			if(nowWaitFrame % 10 == 0)
			{
				shootVec = transform.position;

				for(int i = 0;  i < 9 ; i++)
				{
					//ショット
					bullet = bulletManager.GetBullet ();
					bullet.SetSize(1,0,0);
					bullet.SetBulletInfo2(2,2,i * 40,0.07f,120,2,2,i * 40,0.1f);
					bullet.SetAddDir(-3,-1,0);
					// y and z stay those of transform.position.
					shootVec.x = transform.position.x - 1;
					bullet.StartShoot(shootVec);
				}

				nowWaitFrame = 0;
			}
			
			
			nowWaitFrame++;

			}
		}		
	}
}
