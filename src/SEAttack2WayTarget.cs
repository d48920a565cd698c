/*
 * Fires a repeating two-sided spread plus bursts of single shots, driven by one coroutine started
 * from StartPattern. The isStart check stops a second call from starting a second coroutine, and
 * no counter advances while isPause is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ２方向に分かれた攻撃を行うクラス
/// </summary>
/// <seealso cref="SEPatternBase" />
public class SEAttack2WayTarget : SEPatternBase
{
	private int			m_nowFrame2;
	private int         m_bulletCount;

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
		while( isStart == true ){
			yield return null;
			if( isPause == false){
				if( m_nowFrame%120 ==	0 ){
					for(int i=0; i<8; i++){
						m_bullet	= bulletManager.GetSEBullet();
						// Integer Random.Range excludes its upper bound, so each angle is 40 plus
						// -15..14, and the speeds rise 10, 12, ... 24 across the eight bullets.
						m_bullet.AddBulletInfo(1,2,40 +	Random.Range(-15,15),10+i*2,0,1.5f);	//ターゲット方向の弾
						m_bullet.ShootBullet(this.transform.position);
					}
					for(int i=0; i<8; i++){
						m_bullet	= bulletManager.GetSEBullet();
						m_bullet.AddBulletInfo(1,2,-40 + Random.Range(-15,15),10 +	i*2,0,1.5f);		//ターゲット方向の弾
						m_bullet.ShootBullet(this.transform.position);
					}
					m_nowFrame = 0;
				}
				m_nowFrame++;
				if( m_nowFrame2%15 ==	0 && m_bulletCount < 5){
						m_bullet	= bulletManager.GetSEBullet();
						m_bullet.AddBulletInfo(1,1,Random.Range(-5,5),16 ,0,1.0f);	//ターゲット方向の弾
						m_bullet.ShootBullet(this.transform.position);
						m_bulletCount++;
						m_nowFrame2 = 0; 
				}
				// Trace: the fifth shot resets m_nowFrame2 to 0. The counter then climbs to 100,
				// where m_bulletCount clears, and the next shot fires at 105, the next multiple of
				// 15. This gives bursts of five shots 15 frames apart, separated by a 105-frame
				// gap.
				if( m_nowFrame2 >= 100 && m_bulletCount >= 5){
						m_bulletCount = 0;
				}
				m_nowFrame2++; 
			}
		}
	}
};
