/*
 * Every 30 unpaused frames fires five shots from its position with SetBulletInfo2.
 */
using UnityEngine;
using System.Collections;

public class PatternTargetLine : PatternBase {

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

			} else {
				
				if(nowWaitFrame % 30 == 0)
				{
					
					for(int i = 0 ; i < 5;i++)
					{
						bullet = bulletManager.GetBullet ();
						bullet.SetSize(1,0,0);
						// All five share the first group (0, 0.08, 30); the second group gets its
						// own angle from -5 to 4 and a value rising 0.06 to 0.10.
						bullet.SetBulletInfo2(1,2,0,0.08f,30,1,2,Random.Range(-5,5),0.06f + i * 0.01f);
						bullet.StartShoot(transform.position);
						
					}
	
					nowWaitFrame = 0;
				}
				
				
				nowWaitFrame++;
			}
		}
	}
}
