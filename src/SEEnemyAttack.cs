/*
 * Attaches one bullet-pattern component to the enemy's GameObject, chosen by number, and then
 * calls its StartPattern at a fixed interval from Update. SetAttackPattern must run first, because
 * Update does nothing until it sets m_isAttackStart. Each pattern shown here ignores StartPattern
 * while its isStart flag is set, so the repeated calls have an effect only once that flag is
 * cleared.
 */
using UnityEngine;

/// <summary>
/// 敵の攻撃を管理するクラス
/// </summary>
/// <seealso cref="BaseObject" />
public class SEEnemyAttack : BaseObject
{
	private int				m_waitFrame;			//攻撃タイミングの待ち時間
	private int				m_nowFrame;				//実行開始からの経過時間
	private	bool			m_isAttackStart;		//攻撃開始フラグ

	//攻撃を管理するクラスを１つだけ作り出す
	protected SEPatternBase	m_attackPattern;		//攻撃パターンに合わせた攻撃用スクリプト


	private void	Start()
	{
	}

	private void	Update()
	{
		if( m_isAttackStart == false ){
			return;
		}
		if( m_attackPattern == null ){
			return;
		}
		// The test is > and the counter is set to 0 and then incremented. So with waitTime = 60,
		// the first call comes on the 62nd Update and later calls come every 61 Updates, that is
		// every waitTime + 1 frames.
		if( m_nowFrame > m_waitFrame ){
			m_attackPattern.StartPattern();
			m_nowFrame = 0;
		}
		m_nowFrame++;
	}

	/// <summary>
	/// 攻撃タイプを設定する関数
	/// </summary>
	/// <param name="patternNum">攻撃タイプの番号</param>
	/// <param name="waitTime">攻撃間隔</param>
	public void	SetAttackPattern(int patternNum, int waitTime){
		// Each call adds a new component with AddComponent; a second call overwrites
		// m_attackPattern but leaves the earlier component on the GameObject.
		m_waitFrame		= waitTime;
		switch(patternNum){
		case 1:
			m_attackPattern = this.gameObject.AddComponent<SEAttackPatternSoulGoblin>();
			break;
		case 2:
			m_attackPattern = this.gameObject.AddComponent<SEAttackSchema>();
			break;
		case 3:
			m_attackPattern = this.gameObject.AddComponent<SEAttackMonTree>();
			break;
		case 4:
			m_attackPattern = this.gameObject.AddComponent<SEAttackCircle4Way>();
			break;
		case 5:
			m_attackPattern = this.gameObject.AddComponent<SEAttack2WayTarget>();
			break;
		case 6:
			m_attackPattern = this.gameObject.AddComponent<SEAttackTargetLine>();
			break;
		case 7:
			m_attackPattern = this.gameObject.AddComponent<SEAttack2S3Way>();
			break;
		case 8:
			m_attackPattern = this.gameObject.AddComponent<SEAttack2SMidBoss>();
			break;
		case 9:
			m_attackPattern = this.gameObject.AddComponent<SEAttack3S4Way>();
			break;
		case 10:
			m_attackPattern = this.gameObject.AddComponent<SEAttack3SOneTarget>();
			break;
		case 11:
			m_attackPattern = this.gameObject.AddComponent<SEAttack3SMidBoss>();
			break;
		case 12:
			m_attackPattern = this.gameObject.AddComponent<SEAttack4SShootDown>();
			break;
		case 13:
			m_attackPattern = this.gameObject.AddComponent<SEAttack4SMidTarget>();
			break;
		case 14:
			m_attackPattern = this.gameObject.AddComponent<SEAttack4SMidCircle>();
			break;
		case 15:
			m_attackPattern = this.gameObject.AddComponent<SEAttack4SMidCricle2>();
			break;
		case 16:
			m_attackPattern = this.gameObject.AddComponent<SEAttack4SMidBoss>();
			break;
		case 17:
			m_attackPattern = this.gameObject.AddComponent<SEAttack4SMidFlower>();
			break;
		case 18:
			m_attackPattern = this.gameObject.AddComponent<SEAttack5S3Way>();
			break;
		case 19:
			m_attackPattern = this.gameObject.AddComponent<SEattack5S4Way>();
			break;
		case 20:
			m_attackPattern = this.gameObject.AddComponent<SEAttack5SCircle>();
			break;
		case 21:
			m_attackPattern = this.gameObject.AddComponent<SEAttack5SMidBoss>();
			break;
		// Pattern 0 and any unlisted number, such as a negative one or one above 21, get
		// SEAttackOneTarget.
		case 0:
		default:
			m_attackPattern = this.gameObject.AddComponent<SEAttackOneTarget>();
			break;
		}
		m_isAttackStart = true;
	}
}
