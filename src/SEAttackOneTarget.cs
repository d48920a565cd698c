/*
 * Fires one aimed volley whose size depends on m_difficult. The coroutine body runs up to its only
 * yield inside the StartCoroutine call, so the shot happens on the frame StartPattern is called,
 * and the coroutine ends one frame later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 基本攻撃型１
/// </summary>
/// <seealso cref="SEPatternBase" />
public class SEAttackOneTarget : SEPatternBase
{
	private int	m_bulletCount;		//発射する弾の動機数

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
	/// 攻撃パターン処理
	/// </summary>
	private IEnumerator ProcessPattern()
	{
		if( isPause == false && bulletManager != null){
			switch(m_difficult ){
			case -1:
				// Integer Random.Range(0, 100) returns 0..99, so > 40 passes 59 times in 100, and
				// the > 30 test below passes 69 times in 100.
				if( Random.Range( 0, 100) > 40 ){
					m_bullet	= bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(1,4,0,10,0);		//ターゲット型の通常弾
					m_bullet.ShootBullet(this.transform.position);
				}
				break;
			case 0:
				if( Random.Range( 0, 100) > 30 ){
					m_bullet	= bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(1,4,0,12,0);			//ターゲット型の通常弾
					m_bullet.ShootBullet(this.transform.position);
				}
				break;
			case 1:
				m_bullet	= bulletManager.GetSEBullet();
				m_bullet.AddBulletInfo(1,4,0,12,0);			//ターゲット型の通常弾
				m_bullet.ShootBullet(this.transform.position);
				break;
			case 2:
				// Difficulty 2 fans three bullets at -20, 0 and +20 degrees from the aim.
				for(int i=0; i<3; i++){
					m_bullet	= bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(1,4,-20+i*20,13,0);		//ターゲット型の通常弾
					m_bullet.ShootBullet(this.transform.position);
				}
				break;
			}
		}
		yield return null;
	}
};
