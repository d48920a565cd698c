/*
 * Every 120 unpaused frames fires two rings at once from its position.
 */
using UnityEngine;
using System.Collections;

public class PatternSchema : PatternBase {
	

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
				
			//10度ずつ増加して撃つ
			if(nowWaitFrame % 120 == 0)
			{	
				for(int i = 0 ; i < 12; i++)
				{
					bullet = bulletManager.GetBullet ();
					bullet.SetSize(1,0,0);
					bullet.SetBulletInfo(0,2,i * 30,0.09f);
					bullet.StartShoot(transform.position);
				
				}

				for(int i = 0 ; i < 36; i++)
				{
					bullet = bulletManager.GetBullet ();
					bullet.SetSize(1,0,0);
					// Angles 5, 15, ... 355 fall between the 12-shot ring's multiples of 30, so no
					// two shots share an angle; this ring uses 0.08 against 0.09.
					bullet.SetBulletInfo(0,2,i * 10 + 5,0.08f);
					bullet.StartShoot(transform.position);
					
				}

				nowWaitFrame = 0;
			}
			nowWaitFrame++;
			}
		}		
	}
	

}
