/*
 * Sprays bulletDirCount bullets every shootRandBulletFrame unpaused frames, spread evenly around
 * the circle with random jitter. The settings come from m_difficult once, at coroutine start.
 * m_nowFrame is never reset, so the timing rests on the modulo alone.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// チュートリアル途中で出現のソウルゴブリンが放つ攻撃
/// </summary>
/// <seealso cref="SEPatternBase" />
public class SEAttackPatternSoulGoblin : SEPatternBase
{
	private void	Start()
	{
		InitPattern();
	}

	public override void	StartPattern()
	{
		if( isStart == true ){
			return;
		}
		isStart		= true;
		m_nowFrame	= 0;
		StartCoroutine(ProcessPattern());
	}

	private IEnumerator ProcessPattern()
	{
		int bulletSpeed = 15;
		int bulletDirCount = 4;
		int shootRandBulletFrame = 5;
		switch(m_difficult){
		case -1:
			bulletSpeed = 10;
			shootRandBulletFrame = 10;
			break;
		case 0:
			bulletSpeed = 10;
			break;
		case 1:
			break;
		case 2:
			bulletDirCount = 8;
			break;
		}

		while( isStart == true ){
			yield return null;
			if( isPause == false){
				if( m_nowFrame%shootRandBulletFrame == 0 ){
					for(int i=0; i<bulletDirCount; i++){
						m_bullet	= bulletManager.GetSEBullet();
						// 360 / bulletDirCount is integer division, giving 90 for 4 directions and
						// 45 for 8, and each angle is shifted by -20..19.
						m_bullet.AddBulletInfo(0, 3, 
											   i*(360/bulletDirCount)+Random.Range(-20,20),
											   bulletSpeed, 0, 1.5f);
						m_bullet.ShootBullet(this.transform.position);
					}
				}
				m_nowFrame++;
			}
		}
	}
};
