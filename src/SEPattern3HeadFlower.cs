/*
 * Boss pattern on SEPatternBase: StartPattern resets counters and starts a coroutine that sets
 * sizes from m_difficult. On each unpaused frame it fires a capped series of petal volleys and,
 * above EASY after frame 300, mirrored outward rings. Both split 360 by integer division, and
 * m_addDir and m_addDir2 turn their series 1 degree a volley, added on one side of each mirrored
 * pair and subtracted on the other.
 */
using UnityEngine;
using System.Collections;

public class SEPattern3HeadFlower : SEPatternBase {
	
	int m_circleBulletCount = 0;
	bool m_isFlowerStop = false;
	int m_addDir = 0;
	int m_addDir2 = 0;
	
	int m_bulletCount = 0;   //一度に撃つ弾数
	int m_bulletSpeed = 20;
	int m_transTime = 15;   //一定まで進化するまでにかかる時間
	int m_changeTiming = 120;  //何フレーム後に撃つ方向を変更するか
	
	void Start () {
		InitPattern();
	}


	
	public override void StartPattern()
	{
		isStart = true;
		
		m_bulletCount = 6;
		m_nowFrame = 0;
		m_addDir = 0;
		m_addDir2 = 0;
		m_circleBulletCount = 0;
		StartCoroutine (ProcessPattern ());
	}
	
	IEnumerator ProcessPattern()
	{
		int circleShootCount = 6;
		int maxBulletCount = 40;
		
		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			maxBulletCount = 30;
			break;
		case (int)DIFFICULT.NORMAL:
			circleShootCount = 5;
			break;
			//Hardのみ弾幕濃度UP
		case (int)DIFFICULT.HARD:
			// The coroutine body runs inside the StartCoroutine call in StartPattern, after
			// m_bulletCount was set to 6, so HARD ends with 10.
			m_bulletCount = 10;
			circleShootCount = 8;
			break;
		}
		
		
		
		while (isStart) {
			
			yield return null;
			
			//ポーズ
			if (isPause) {

			} else {
				
				//円状から花弁状に変更
				if(m_nowFrame % 5 == 0 && m_circleBulletCount < maxBulletCount)
				{
					//円状に撃つ弾
					for(int i = 0 ; i < m_bulletCount ; i++)
					{
						//偶数と奇数の列から弾撃ち
						//加速弾と格納弾
						m_bullet = bulletManager.GetSEBullet ();
						// Spacing is 360/6 = 60 or 360/10 = 36; the fifth value is 180 on the
						// first volley and 5 less on each after. Random.Range(1,2) below always
						// returns 1, and Random.Range(0,3) gives 0, 1 or 2.
						m_bullet.AddBulletInfo(0,Random.Range(0,3) ,i * (360 / m_bulletCount) + m_addDir,10,180 - m_circleBulletCount * 5,0,0,0);
						m_bullet.AddBulletInfo(0,0,i * (360 / m_bulletCount) + m_addDir,0,120,0,0,0);
						m_bullet.AddBulletInfo(0,Random.Range(0,3) ,Random.Range(0,180),Random.Range(1,2),180,0,0.01f,0);
						m_bullet.AddBulletInfo(0,3,Random.Range(180,360),Random.Range(3,5) ,120,0,0.01f,0);
						m_bullet.ShootBullet(transform.position);

						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo(0,Random.Range(0,3) ,i * (360 / m_bulletCount) - m_addDir,10,180 - m_circleBulletCount * 5,0,0,0);
						m_bullet.AddBulletInfo(0,0,i * (360 / m_bulletCount) - m_addDir,0,120,0,0,0);
						m_bullet.AddBulletInfo(0,Random.Range(0,3) ,Random.Range(0,180),Random.Range(1,2),180,0,0.01f,0);
						m_bullet.AddBulletInfo(0,3,Random.Range(180,360),Random.Range(3,5) ,120,0,0.01f,0);
						m_bullet.ShootBullet(transform.position);


						m_bullet = bulletManager.GetSEBullet ();
						// Second pair: 30 degrees off the first pair, fourth value 5 instead of
						// 10, and angle 0 in its second entry.
						m_bullet.AddBulletInfo(0,Random.Range(0,3) ,30 + i * (360 / m_bulletCount) + m_addDir,5,180 - m_circleBulletCount * 5,0,0,0);
						m_bullet.AddBulletInfo(0,0,0,0,120,0,0,0);
						m_bullet.AddBulletInfo(0,Random.Range(0,3) ,Random.Range(0,180),Random.Range(1,2),180,0,0.01f,0);
						m_bullet.AddBulletInfo(0,3,Random.Range(180,360),Random.Range(3,5) ,120,0,0.01f,0);
						m_bullet.ShootBullet(transform.position);
						
						m_bullet = bulletManager.GetSEBullet ();
						m_bullet.AddBulletInfo(0,Random.Range(0,3) ,30 + i * (360 / m_bulletCount) - m_addDir,5,180 - m_circleBulletCount * 5,0,0,0);
						m_bullet.AddBulletInfo(0,0,0,0,120,0,0,0);
						m_bullet.AddBulletInfo(0,Random.Range(0,3) ,Random.Range(0,180),Random.Range(1,2),180,0,0.01f,0);
						m_bullet.AddBulletInfo(0,3,Random.Range(180,360),Random.Range(3,5) ,120,0,0.01f,0);
						m_bullet.ShootBullet(transform.position);
						
						
						
					}
					
					// Volleys come every 5 frames until m_circleBulletCount reaches
					// maxBulletCount: 40 volleys over frames 0–195, or 30 on EASY, each with 4 ×
					// m_bulletCount bullets, 24 normally and 40 on HARD.
					m_circleBulletCount ++;
					m_addDir ++;
				}
				
				
				if(m_difficult > (int)DIFFICULT.EASY)
				{
					//外向きに向かって行く円
					if(m_nowFrame > 300 && m_nowFrame % 17 == 0)
					{
						// The first ring comes at frame 306, the first multiple of 17 above 300,
						// with circleShootCount pairs (6, or 5 on NORMAL and 8 on HARD) spaced 60,
						// 72 or 45 degrees.
						for(int i = 0 ; i < circleShootCount ; i ++)
						{
							m_bullet = bulletManager.GetSEBullet ();
							m_bullet.AddBulletInfo(0,5,i * (360 / circleShootCount) + m_addDir2,13,0,1.7f,0,0);
							m_bullet.ShootBullet(transform.position);
							
							m_bullet = bulletManager.GetSEBullet ();
							m_bullet.AddBulletInfo(0,5,i * (360 / circleShootCount) - m_addDir2,13,0,1.7f,0,0);
							m_bullet.ShootBullet(transform.position);
						}
						
						m_addDir2 ++;
						
					}
				}




				
				m_nowFrame ++;








			}
		}		
	}



}
