/*
 * Boss pattern on SEPatternBase: StartPattern resets the counters and starts a coroutine that
 * reads m_difficult once, sets the burst sizes, then advances m_nowFrame on each unpaused frame.
 * When m_nowFrame is 0, the first unpaused frame of a run, it fires one large burst whose bullets
 * each get a chain of AddBulletInfo entries before ShootBullet. Above EASY it also fires 18-bullet
 * rings from two points beside the object every 120 frames, four rings on HARD. m_difficult is
 * read before the loop, so a later change only counts from the next StartPattern.
 */
using UnityEngine;
using System.Collections;

public class SEPattern3HeadCircle : SEPatternBase {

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
		
		int firstCount = 12;   //最初に撃つ弾数
		int secondCount = 10;    //2列目に撃つ弾数
		int thirdCount = 8;    //最後に撃つ弾数
		int circleShotFrame = 120;
		int circleShootCount = 18;   //一度に撃つ弾数
		
		//難易度により異なる弾幕
		switch (m_difficult) {
		case (int)DIFFICULT.EASY:
			firstCount = 8;
			break;
		case (int)DIFFICULT.NORMAL:
			firstCount = 10;
			break;
			//。Hard
		case (int)DIFFICULT.HARD:
			firstCount = 16;
			secondCount = 10;
			thirdCount = 8;
			circleShotFrame = 120;
			break;
		}
		
		
		
		while (isStart) {
			
			yield return null;
			
			//ポーズ
			if (isPause) {

			} else {
				

				if(m_nowFrame == 0)
				{
					
					//四方向方周囲から中心に向かって弾を発射
					//全方向
					for(int i = 0 ; i < firstCount ; i++)
					{
						//2列目
						for(int j = 0 ; j < secondCount ; j++)
						{
							//3列目
							for(int k = 0 ; k < thirdCount ; k++)
							{
								//弾
								m_bullet = bulletManager.GetSEBullet ();
								// Multiplied before the integer division, so 16 headings (HARD)
								// still spread evenly round the circle.
								m_bullet.AddBulletInfo(0,0,i * 360 / firstCount ,4,80,1.7f,0,0);
								m_bullet.AddBulletInfo(0,1,j * (360 / secondCount) ,5,70,1.5f,0,0);
								// 360/10 = 36 and 360/8 = 45 divide evenly, so these spacings lose
								// nothing to integer division.
								m_bullet.AddBulletInfo(0,2,k * (360 / thirdCount) ,6,80,1f,0,0);
								m_bullet.AddBulletInfo(0,2,k * (360 / thirdCount) ,0,30,1f,0,0);
								// Each bullet's last entry gets, at random, an angle from 60 to
								// 119 or from 240 to 299, with the value after it from 3 to 7.
								if(Random.Range(0,100) % 2 == 0)
								{
									m_bullet.AddBulletInfo(0,3,Random.Range(60,120),Random.Range(3,8) ,60,1f,0,0);
								}
								else
								{
									m_bullet.AddBulletInfo(0,3,Random.Range(240,300),Random.Range(3,8) ,60,1f,0,0);
								}
								m_bullet.ShootBullet(transform.position);
							}
						}
					}
				}

				//周囲四方向から自機に偏る円状に弾を発射
				if(m_difficult > (int)DIFFICULT.EASY)
				{
					// circleShotFrame is 120 on every difficulty. Frame 0 also matches, so the
					// first clusters fire together with the big burst.
					if(m_nowFrame % circleShotFrame == 0)
					{

						//停止状態から自機に向かって撃ち、そのタイミングでこっちも撃って相殺
						int targetDir = 0;
						// One random value from 60 to 99, shared by every ring of this volley.
						int addTDir = Random.Range(60,100);

						//左下
						shootVec = transform.position;
						shootVec = transform.position;
						// Ring origin 1.1 left of and 1.2 above the object; the next origin
						// mirrors it on the right.
						shootVec.x -= 1.1f;
						shootVec.y += 1.2f;
						targetDir = 130;


						for(int i = 0 ; i < 18 ; i++)
						{
							
							//弾
							m_bullet = bulletManager.GetSEBullet ();
							m_bullet.AddBulletInfo(0,0,targetDir ,5,addTDir,1.4f,0,0);
							// The first entry shares the ring's angle (130 here); the second
							// spreads the 18 bullets in 20-degree steps over a full circle.
							m_bullet.AddBulletInfo(0,0,i * 20 ,11,0,0,0,0);
							m_bullet.ShootBullet(shootVec);
						}
						
						//右下
						shootVec = transform.position;
						shootVec.x += 1.1f;
						shootVec.y += 1.2f;
						targetDir = 50;
						
						for(int i = 0 ; i < 18 ; i++)
						{
							
							//弾
							m_bullet = bulletManager.GetSEBullet ();
							m_bullet.AddBulletInfo(0,0,targetDir ,5,addTDir,1.4f,0,0);
							m_bullet.AddBulletInfo(0,0,i * 20 ,11,0,0,0,0);
							m_bullet.ShootBullet(shootVec);
						}

						//Hard用
						if(m_difficult == (int)DIFFICULT.HARD)
						{
							//左上
							shootVec = transform.position;
							// The HARD rings reuse the two origins above, with angles 110 and 70
							// beside the 130 and 50 used there.
							shootVec.x -= 1.1f;
							shootVec.y += 1.2f;
							targetDir = 110;
							
							
							for(int i = 0 ; i < 18 ; i++)
							{
								
								//弾
								m_bullet = bulletManager.GetSEBullet ();
								m_bullet.AddBulletInfo(0,0,targetDir ,5,addTDir,1.4f,0,0);
								m_bullet.AddBulletInfo(0,0,i * 20 ,11,0,0,0,0);
								m_bullet.ShootBullet(shootVec);
								
							}
							
							
							//右上
							shootVec = transform.position;
							shootVec.x += 1.1f;
							shootVec.y += 1.2f;
							targetDir = 70;
							
							for(int i = 0 ; i < 18 ; i++)
							{
								
								//弾
								m_bullet = bulletManager.GetSEBullet ();
								m_bullet.AddBulletInfo(0,0,targetDir ,5,addTDir,1.4f,0,0);
								m_bullet.AddBulletInfo(0,0,i * 20 ,11,0,0,0,0);
								m_bullet.ShootBullet(shootVec);
								
							}
							
						}

					}
				}

				// Never reset during a run, so the big burst fires once per StartPattern.
				m_nowFrame ++;

			}
		}		
	}



}
