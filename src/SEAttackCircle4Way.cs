/*
 * Spins a four-way cross of bullets and adds a periodic 18-bullet ring. Its timings are read from
 * m_difficult once, when the coroutine starts, and any value other than -1, 0 or 2 keeps the
 * defaults that difficulty 1 also uses.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 円型におおきく４方向に飛ぶ攻撃を行う
/// </summary>
/// <seealso cref="SEPatternBase" />
public class SEAttackCircle4Way : SEPatternBase
{	
	private int			m_nowFrame2;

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
		int shootFrame1 = 15;
		int shootFrame2 = 60;
		int nowAddDir = 10;
		int speed = 7;
		switch( m_difficult ){
		case -1:
			shootFrame1 = 30;
			shootFrame2 = 90;
			nowAddDir = 15;
			break;
		case 0:
			shootFrame1 = 20;
			shootFrame2 = 80;
			nowAddDir = 13;
			break;
		case 1:
			break;
		case 2:
			shootFrame1 = 8;
			shootFrame2 = 40;
			nowAddDir = 5;
			speed = 10;
			break;
		}

		while( isStart == true ){
			yield return null;
			if( isPause == false){
				if( m_nowFrame%shootFrame1 ==	0 ){
					for(int i=0; i<4; i++){ 
						m_bullet	= bulletManager.GetSEBullet();
						m_bullet.AddBulletInfo(0, 2, i*90+kd, speed, 0, 3.0f);	//指定方向に飛ぶ弾
						m_bullet.ShootBullet(this.transform.position);
					}
					// kd is never reset here, so each new cross is turned further than the last;
					// at difficulty 2 the arms turn 5 degrees every 8 frames.
					kd += nowAddDir;
					m_nowFrame = 0;
				}
				m_nowFrame++; 
				if( m_nowFrame2%shootFrame2 ==	0 ){
					for(int i=0; i<18; i++){
						m_bullet	= bulletManager.GetSEBullet();
						// Eighteen steps of 20 degrees cover the whole circle, from 0 to 340.
						m_bullet.AddBulletInfo(0, 2, i*20, speed, 0, 3.0f);	//指定方向に飛ぶ弾
						m_bullet.ShootBullet(this.transform.position);
					} 
					m_nowFrame2 = 0; 
				}
				m_nowFrame2++; 
			}
		}
	}
};
