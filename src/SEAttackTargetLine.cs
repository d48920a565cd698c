/*
 * Shoots five aimed bullets at speeds 12 to 20, each given two AddBulletInfo entries. The
 * coroutine waits one frame, checks once and ends. Because StartPattern sets m_nowFrame to 0, the
 * 30-frame modulo test passes on that single check.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ターゲット方向に複数飛んでくる攻撃
/// </summary>
/// <seealso cref="SEPatternBase" />
public class SEAttackTargetLine : SEPatternBase 
{
	private void	Start()
	{
		InitPattern();
	}

	public override void	StartPattern(){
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
		yield return null;
		if( isPause == false){
			if( m_nowFrame%30 ==	0 ){
				for(int i=0; i<5; i++){
					m_bullet		= bulletManager.GetSEBullet();
					m_bullet.AddBulletInfo(1,4,0,16,30);	//ターゲット型の弾
					m_bullet.AddBulletInfo(1,4,Random.Range(-5, 5),12+i*2,0);		//ターゲット型の弾
					m_bullet.ShootBullet(this.transform.position);
				}
				m_nowFrame = 0;
			}
			m_nowFrame++;
		}
	}
};
