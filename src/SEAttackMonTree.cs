/*
 * Every shootFrame unpaused frames, fires rings of bullets from the object's position. There are
 * 12 bullets 30 degrees apart at speed 15 and 36 bullets 10 degrees apart at speed 13, plus 24 at
 * speed 10 on difficulty 2. The interval is read from m_difficult once, when the coroutine starts.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// モンの木を作るような弾幕を生成
/// </summary>
public class SEAttackMonTree : SEPatternBase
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
	
	/// <summary>
	/// パターン処理
	/// </summary>
	private IEnumerator ProcessPattern()
	{
		int shootFrame = 80;
		switch(m_difficult){
		case -1:
			shootFrame = 180;
			break;
		case 0:
			shootFrame = 120;
			break;
		case 1:
			break;
		case 2:
			shootFrame = 40;
			break;
		}

		while( isStart == true ){
			yield return null;
			if( isPause == false){
				if( m_nowFrame%shootFrame ==	0 ){
					for(int i=0; i<12; i++){
						m_bullet	= bulletManager.GetSEBullet();
						m_bullet.AddBulletInfo(0,0,i*30,15,0,1.7f);			//通常弾
						m_bullet.ShootBullet(this.transform.position);
					}
					for(int i=0; i<36; i++){
						m_bullet	= bulletManager.GetSEBullet();
						// The +5 puts these angles at 5, 15, ... 355, so none of them matches a
						// direction in the 30-degree ring.
						m_bullet.AddBulletInfo(0,0,i*10+5,13,0,1.7f);			//通常弾
						m_bullet.ShootBullet(this.transform.position);
					}
					if( m_difficult == 2 ){
						for(int i=0; i<24; i++){
							m_bullet		= bulletManager.GetSEBullet();
							m_bullet.AddBulletInfo(0,0,i*15,10,0,1.7f);			//通常弾
							m_bullet.ShootBullet(this.transform.position);
						}
					}
					m_nowFrame = 0;
				}
				m_nowFrame++; 
			}
		}
	}
};
