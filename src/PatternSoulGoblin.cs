/*
 * Every 5 unpaused frames fires four shots from its position.
 */
using UnityEngine;
using System.Collections;

public class PatternSoulGoblin : PatternBase {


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
				
				//敵3人のうち2人が円状、1人が扇形状に速射弾(速めに射出して行動範囲を制限)

				
				if(nowWaitFrame % 5 == 0)
				{	
					for(int i = 0 ; i < 4;i++)
					{
						bullet = bulletManager.GetBullet ();
						bullet.SetSize(1,0,0);
						// With jitter r from -10 to 9 the angles are (i+1)×(270+r): for r = 0 that
						// is 270, 540, 810, 1080, or 270, 180, 90, 0 modulo 360, and the jitter
						// grows up to four times.
						bullet.SetBulletInfo(0,2,(i + 1) * (270 + Random.Range(-10,10)),0.1f);
						bullet.StartShoot(transform.position);
						
				
					}
					nowWaitFrame = 0;
				}

				
				nowWaitFrame++;
			}
		}		
	}


}
