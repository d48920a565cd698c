/*
 * Every 120 unpaused frames, shoots 35 bullets in five arms 72 degrees apart. Each arm holds seven
 * bullets at speeds 7 to 13, and each bullet's angle is shifted by -5..4 degrees.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 5方向に弾幕を生成
/// </summary>
/// <seealso cref="SEPatternBase" />
public class SEAttackSchema : SEPatternBase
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
		while( isStart == true ){
			yield return null;
			if( isPause == false){
				if( m_nowFrame%120 ==	0 ){
					for(int i=0; i<5; i++){
						for(int j=0; j<7; j++){
							m_bullet	= bulletManager.GetSEBullet();
							m_bullet.AddBulletInfo(0, 2, i*72+Random.Range(-5, 5), 7+j, 0);	//指定方向に飛ぶ弾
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
