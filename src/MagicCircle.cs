using UnityEngine;
using System.Collections;

/// <summary>
/// Magic circle shown behind a boss while a charged pattern runs (a child of the boss with a
/// SpriteRenderer). StartMagicCircle(start, scale, maxScale) pops it open from start to maxScale,
/// lets it settle back to scale and keeps it turning; StopMagicCircle shrinks it away.
/// </summary>
public class MagicCircle : BaseObject {

	public float m_rotateSpeed = 1.0f;		//1フレームの回転角度
	public float m_scaleSpeed = 0.08f;		//1フレームの拡大量

	private const int START_MAGIC_CIRCLE_SOUND = 22;	//FxSoundPlayer の魔法陣の音

	private const int STATE_NONE = 0;
	private const int STATE_OPEN = 1;
	private const int STATE_SETTLE = 2;
	private const int STATE_SHOW = 3;
	private const int STATE_CLOSE = 4;

	private FxSoundPlayer m_sfxPlayer;
	private Renderer m_renderer;
	private int m_state = STATE_NONE;
	private float m_scale = 0.0f;
	private float m_showScale = 1.0f;
	private float m_maxScale = 1.0f;

	void Awake(){
		m_renderer = GetComponent<Renderer> ();
		m_renderer.enabled = false;
		SetScale (0.0f);
	}

	public void StartMagicCircle(float startScale, float scale, float maxScale){
		m_scale = startScale;
		m_showScale = scale;
		m_maxScale = maxScale;
		m_state = STATE_OPEN;
		SetScale (m_scale);
		m_renderer.enabled = true;
		if (!m_sfxPlayer) {
			m_sfxPlayer = GameObject.Find ("SFXPlayer").GetComponent<FxSoundPlayer> ();
		}
		m_sfxPlayer.PlayFxSound (START_MAGIC_CIRCLE_SOUND);
	}

	public void StopMagicCircle(){
		if (m_state != STATE_NONE) {
			m_state = STATE_CLOSE;
		}
	}

	void Update(){
		if (isPause || m_state == STATE_NONE) {
			return;
		}
		transform.Rotate (0.0f, 0.0f, m_rotateSpeed);
		switch (m_state) {
		case STATE_OPEN:
			m_scale += m_scaleSpeed;
			if (m_scale >= m_maxScale) {
				m_scale = m_maxScale;
				m_state = STATE_SETTLE;
			}
			break;
		case STATE_SETTLE:
			// 一回大きく開いてから表示サイズに戻る
			m_scale -= m_scaleSpeed * 0.5f;
			if (m_scale <= m_showScale) {
				m_scale = m_showScale;
				m_state = STATE_SHOW;
			}
			break;
		case STATE_CLOSE:
			m_scale -= m_scaleSpeed;
			if (m_scale <= 0.0f) {
				m_scale = 0.0f;
				m_renderer.enabled = false;
				m_state = STATE_NONE;
			}
			break;
		}
		SetScale (m_scale);
	}

	void SetScale(float scale){
		transform.localScale = new Vector3 (scale, scale, 1.0f);
	}
}
