using UnityEngine;
using System.Collections;

/// <summary>
/// Death explosion of an awakened boss (a SpriteRenderer prefab). About four seconds of small
/// flickering blasts around the boss, then one big flash. The boss watches GetExplosionFrame()
/// and removes itself at frame 275, in the middle of the flash; the explosion then ends and
/// destroys itself.
/// </summary>
public class WakeBossExplosion : BaseObject {

	private const int SMALL_BLAST_FRAME = 240;		//小さい爆発が続くフレーム数
	private const int SMALL_BLAST_INTERVAL = 12;	//小さい爆発の間隔
	private const int END_FRAME = 320;
	private const int EXPLOSION_SOUND = 2;			//FxSoundPlayer の爆発音
	private const int LAST_EXPLOSION_SOUND = 23;	//最後の爆発音

	public float m_smallScale = 1.5f;
	public float m_bigScale = 8.0f;
	public float m_blastRange = 1.5f;		//小さい爆発が散らばる範囲

	private FxSoundPlayer m_sfxPlayer;
	private SpriteRenderer m_renderer;
	private Color m_color;
	private Vector3 m_centerPos;
	private Vector3 m_blastPos;
	private int m_nowFrame = 0;

	public void StartExplosion(Vector3 pos){
		m_renderer = GetComponent<SpriteRenderer> ();
		m_centerPos = pos;
		m_centerPos.z = transform.position.z;
		m_nowFrame = 0;
		isStart = true;
		m_renderer.enabled = true;
		m_sfxPlayer = GameObject.Find ("SFXPlayer").GetComponent<FxSoundPlayer> ();
	}

	public int GetExplosionFrame(){
		return m_nowFrame;
	}

	void Update(){
		if (isPause || !isStart) {
			return;
		}
		float t;
		if (m_nowFrame < SMALL_BLAST_FRAME) {
			// 一定間隔でボスの周りのどこかに小さい爆発、だんだん大きく
			int blastFrame = m_nowFrame % SMALL_BLAST_INTERVAL;
			if (blastFrame == 0) {
				m_blastPos = m_centerPos;
				m_blastPos.x += Random.Range (-m_blastRange, m_blastRange);
				m_blastPos.y += Random.Range (-m_blastRange, m_blastRange);
				transform.position = m_blastPos;
				m_sfxPlayer.PlayFxSound (EXPLOSION_SOUND);
			}
			t = (float)blastFrame / SMALL_BLAST_INTERVAL;
			SetExplosion (m_smallScale * (0.5f + t) * (1.0f + (float)m_nowFrame / SMALL_BLAST_FRAME), 1.0f - t);
		} else {
			// 最後に大きな閃光
			if (m_nowFrame == SMALL_BLAST_FRAME) {
				transform.position = m_centerPos;
				m_sfxPlayer.PlayFxSound (LAST_EXPLOSION_SOUND);
			}
			t = (float)(m_nowFrame - SMALL_BLAST_FRAME) / (END_FRAME - SMALL_BLAST_FRAME);
			SetExplosion (m_smallScale + (m_bigScale - m_smallScale) * t, 1.0f - t);
		}
		m_nowFrame++;
		if (m_nowFrame >= END_FRAME) {
			isStart = false;
			m_renderer.enabled = false;
			Destroy (gameObject);
		}
	}

	void SetExplosion(float scale, float alpha){
		transform.localScale = new Vector3 (scale, scale, 1.0f);
		m_color = m_renderer.color;
		m_color.a = alpha;
		m_renderer.color = m_color;
	}
}
