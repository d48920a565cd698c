/*
 * Plays a reusable explosion. StartExplosion activates and places the effect, scales it by type
 * and optionally plays the explosion sound. After that, each unpaused Update shifts it by the step
 * set through SetMove until its frame count runs out and it deactivates itself.
 */
using UnityEngine;

/// <summary>
/// 敵の爆発エフェクト. 敵ごとに1つ複製され、死ぬたびに使い回す.
/// StartExplosion で敵の位置に出て、SetMove の方向と速度で流れながら m_explosionFrame フレームで消える.
/// </summary>
public class Explosion : BaseObject
{
	public int m_explosionFrame = 30;		//表示フレーム数

	private const int EXPLOSION_SOUND = 2;	//FxSoundPlayer の爆発音

	private FxSoundPlayer m_sfxPlayer;
	private Vector3 m_moveVec;				//1フレームの移動量
	private Vector3 m_orgScale;
	private int m_nowFrame;
	private bool m_isExplosion = false;

	void Awake()
	{
		m_orgScale = transform.localScale;
	}

	/// <summary>
	/// 流れる方向（度、270 = 下）と1フレームの速度.
	/// </summary>
	public void SetMove(int dir, float speed)
	{
		// Degrees are converted to radians. Example: dir 270 with speed 0.1 gives roughly (0,
		// -0.1) per frame. The step stays in force until the next SetMove call.
		m_moveVec.x = Mathf.Cos(dir * Mathf.PI / 180f) * speed;
		m_moveVec.y = Mathf.Sin(dir * Mathf.PI / 180f) * speed;
	}

	/// <summary>
	/// type は爆発の大きさ（0 雑魚, 1 中型, 2 クロス）、isSound で爆発音を鳴らす.
	/// </summary>
	public void StartExplosion(Vector3 pos, int type, bool isSound)
	{
		//非アクティブの複製は SetActive で Awake が走るので先に出す
		gameObject.SetActive(true);
		// Keeps the effect's own depth and takes only x and y from the enemy.
		pos.z = transform.position.z;
		transform.position = pos;
		// The scale is taken from the size captured in Awake, so reuse never compounds it. Type 0
		// gives 1x, type 1 gives 1.5x and type 2 gives 2x.
		transform.localScale = m_orgScale * (1f + type * 0.5f);
		m_nowFrame = 0;
		m_isExplosion = true;

		if (isSound)
		{
			// The SFXPlayer object is found once, on the first explosion that has sound, and is
			// then reused.
			if (!m_sfxPlayer)
			{
				m_sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
			}
			m_sfxPlayer.PlayFxSound(EXPLOSION_SOUND);
		}
	}

	void Update()
	{
		if (!m_isExplosion || isPause)
		{
			return;
		}

		transform.position = transform.position + m_moveVec;

		m_nowFrame++;
		// Because the test is strict, m_explosionFrame 30 lets the effect move for 31 unpaused
		// frames before it hides.
		if (m_nowFrame > m_explosionFrame)
		{
			m_isExplosion = false;
			gameObject.SetActive(false);
		}
	}
}
