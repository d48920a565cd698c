/*
 * Every 120 unpaused frames fires 35 shots: five directions 72 apart, each with jitter from -5 to
 * 4, and seven shots per direction with the last argument rising from 0.05 to 0.11.
 */
using UnityEngine;
using System.Collections;

public class PatternMonTree : PatternBase {
	


	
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

			} else {
				
			if(nowWaitFrame % 120 == 0)
			{	
				for(int i = 0 ; i < 5; i++)
				{
					//弾の列数
					for(int j = 0 ; j < 7 ;j++)
					{
					
						bullet = bulletManager.GetBullet ();
						bullet.SetSize(1,0,0);
						bullet.SetBulletInfo(0,2,i * 72 +  Random.Range(-5,5),0.05f + j * 0.01f);
						bullet.StartShoot(transform.position);
					}
				}
				nowWaitFrame = 0;
			}
			nowWaitFrame++;
			}
		}		
	}
	
	
}
