/*
 * Boss pattern on SEPatternBase: StartPattern resets counters and starts a coroutine that, on each
 * unpaused frame, may fire a ring of arrows and then calls ProcessBullet for ring volleys.
 * ProcessBullet re-reads m_difficult on every call and shares m_addDir2 between its spinning rings
 * and its later filler rings, so every volley of either kind turns the next by one more degree.
 */
using UnityEngine;
using System.Collections;

public class SEPattern3HeadFlower2 : SEPatternBase {
	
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
		
		m_bulletCount = 0;
		m_nowFrame = 0;
		m_addDir = 0;
		m_addDir2 = 0;
		m_circleBulletCount = 0;
		StartCoroutine (ProcessPattern ());
	}
	
	IEnumerator ProcessPattern()
	{
		
		int attackFrame = 120;   //集約弾を撃つタイミングフレーム
		int arrowBulletCount = 6;    //一本の矢弾を構成する弾の数
		
		//難易度により異なる弾幕
		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			attackFrame = 360;
			arrowBulletCount = 4;
			break;
		case (int)DIFFICULT.NORMAL:
			attackFrame = 240;
			break;
			//Hardのみ弾幕濃度UP
		case (int)DIFFICULT.HARD:
			attackFrame = 100;
			break;
		}
		
		
		
		while (isStart) {
			
			yield return null;
			
			//ポーズ
			if (isPause) {
				//弾発射処理を止める
				//処理を止める必要はないかも？処理は1回しかしていないので、ここまで到達していれば後は一連の動作に移行してるはず
				//画面外に出ると消えるので、
			} else {
				
				//矢状の弾を周囲に撃つ (1回で撃つ）
				if(m_nowFrame % attackFrame == 0)
				{
					m_addDir = Random.Range(0,360);
					//十二方向
					for(int i = 0 ; i < 12 ; i++)
					{
						//矢弾を構成する弾の数
						for(int j = 0 ; j < arrowBulletCount ; j++)
						{

							//加速弾と格納弾
							m_bullet = bulletManager.GetSEBullet ();
							// Arrow i points at i × 30 plus a random base from 0 to 359; its
							// bullets sit 3 degrees apart, and the middle entry's value 60 + j × 3
							// differs for each bullet of the arrow.
							m_bullet.AddBulletInfo(0,4,i * 30 + j * 3 + m_addDir ,5,15,0,0,0);
							m_bullet.AddBulletInfo(0,4,i * 30 + j * 3 + m_addDir ,1,60 + j * 3,0,0,0);
							m_bullet.AddBulletInfo(0,4,i * 30 + j * 3 + m_addDir ,5,15,0,0,0);
							m_bullet.ShootBullet(transform.position);



						}
					}
				}

				m_bulletCount ++;
				
				
				ProcessBullet();
				
				
				m_nowFrame ++;
				
			}
		}
	}
	
	
	void ProcessBullet()
	{
		
		int shootBulletCount = 24;

		switch(m_difficult)
		{
		case (int)DIFFICULT.EASY:
			shootBulletCount = 16;
			break;
		case (int)DIFFICULT.NORMAL:
			shootBulletCount = 18;
			break;
			//Hardのみ弾幕濃度UP
		case (int)DIFFICULT.HARD:
			shootBulletCount = 30;
			break;
		}
		
		//円状から花弁状に変更
		if(m_nowFrame % 5 == 0)
		{

			//二度撃ち
			if(m_circleBulletCount < 20)
			{
				//全方向に右弾
				for(int i = 0 ; i < shootBulletCount ; i++)
				{
					//周囲に撒く弾
					
					//格納弾と加速弾
					m_bullet = bulletManager.GetSEBullet ();
					// Counts 0–19, frames 0–95: rings of shootBulletCount (16 EASY, 18 NORMAL, 30
					// HARD, 24 otherwise) with + m_addDir2 and last value 1. Multiplying first
					// keeps the spacing even: i × 360 / 16 steps by 22 and 23 in turn.
					m_bullet.AddBulletInfo(0,5,i * 360 / shootBulletCount  + m_addDir2,17,0,1f,0,1f);
					m_bullet.ShootBullet(transform.position);
					
				}
				
				
				m_addDir2 ++;
			}
			
			//その後は左に撃つ
			if(m_circleBulletCount > 30 && m_circleBulletCount < 50)
			{
				//全方向に左弾
				for(int i = 0 ; i < shootBulletCount ; i++)
				{
					//周囲に撒く弾
					
					//格納弾と加速弾
					m_bullet = bulletManager.GetSEBullet ();
					// Counts 31–49, frames 155–245: the same ring turning with − m_addDir2 and
					// last value −1; counts 20–30 fire neither.
					m_bullet.AddBulletInfo(0,5,i * 360 / shootBulletCount  - m_addDir2,17,0,1f,0,-1f);
					m_bullet.ShootBullet(transform.position);
					
				}
				
				m_addDir2 ++;
			}
			
			m_circleBulletCount ++;
		}
		
		
		int shootBulletCount2 = 10;
		int shootBulletTime = 70;
		//加速弾の間を格納弾で埋める
		switch(m_difficult)
		{
		case (int)DIFFICULT.EASY:
			shootBulletCount2 = 8;
			shootBulletTime = 75;
			break;
		case (int)DIFFICULT.NORMAL:
			break;
			//Hardのみ弾幕濃度UP
		case (int)DIFFICULT.HARD:
			shootBulletCount2 = 16;
			shootBulletTime = 40;
			break;
		}
		
		// Filler begins once the count passes shootBulletTime: with 70 the count reaches 71 at
		// frame 350, and the first frame after it divisible by 17 is 357. Each fires mirrored
		// pairs of shootBulletCount2 bullets.
		if(m_circleBulletCount > shootBulletTime && m_nowFrame % 17 == 0)
		{


			//全方向に弾
			for(int i = 0 ; i < shootBulletCount2 ; i++)
			{
				//周囲に撒く弾
				m_bullet = bulletManager.GetSEBullet ();
				m_bullet.AddBulletInfo(0,5,i * 360 / shootBulletCount2  + m_addDir2,8,0,1.2f,0,0.5f);
				m_bullet.ShootBullet(transform.position);
				
				m_bullet = bulletManager.GetSEBullet ();
				m_bullet.AddBulletInfo(0,5,i * 360 / shootBulletCount2  - m_addDir2,8,0,1.2f,0,-0.5f);
				m_bullet.ShootBullet(transform.position);
			}
			
			
			
			m_addDir2 ++;
			
		}
	}
	
	
}
