using UnityEngine;
using System.Collections;

/// <summary>
/// One blast of a normal boss's death (the bosses' explosion prefab, a SpriteRenderer), centred where
/// the boss instantiated it: it grows and fades over m_explosionFrame frames. Each blast is a
/// fresh clone of the prefab; StartExplosion sets every state it uses.
/// The object only hides itself at the end: the boss destroys the object after 5 s.
/// </summary>
public class BossNormalExplosion : BaseObject {

	public int m_explosionFrame = 40;		//爆発にかかるフレーム数
	public float m_startScale = 0.5f;
	public float m_maxScale = 3.0f;

	private const int EXPLOSION_SOUND = 2;	//FxSoundPlayer の爆発音

	private FxSoundPlayer m_sfxPlayer;
	private SpriteRenderer m_renderer;
	private Color m_color;
	private int m_nowFrame = 0;

	public void StartExplosion(Vector3 pos){
		m_renderer = GetComponent<SpriteRenderer> ();
		m_nowFrame = 0;
		isStart = true;
		SetExplosion (0.0f);
		m_renderer.enabled = true;
		m_sfxPlayer = GameObject.Find ("SFXPlayer").GetComponent<FxSoundPlayer> ();
		m_sfxPlayer.PlayFxSound (EXPLOSION_SOUND);
	}

	void Update(){
		if (isPause || !isStart) {
			return;
		}
		m_nowFrame++;
		// 広がりながら消える
		SetExplosion ((float)m_nowFrame / m_explosionFrame);
		if (m_nowFrame >= m_explosionFrame) {
			isStart = false;
			m_renderer.enabled = false;
		}
	}

	void SetExplosion(float t){
		float scale = m_startScale + (m_maxScale - m_startScale) * t;
		transform.localScale = new Vector3 (scale, scale, 1.0f);
		m_color = m_renderer.color;
		m_color.a = 1.0f - t;
		m_renderer.color = m_color;
	}
}
