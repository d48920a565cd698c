using UnityEngine;
using System.Collections;

/// <summary>
/// ロビーとリザルトの BGM プレイヤー。音そのものは持たず、再生中かどうかと音量だけを持つ。
/// BGM はループするので、止めるのは Pause() かフェードアウトの終わりだけ。
/// PlayerPrefs "OPTION_BGM" が EnvValue.BGM_OFF のときは StartBgm() しても鳴らない。
/// </summary>
public class BgmSoundPlayer : MonoBehaviour {

	const float FADE_OUT_SPEED = 0.01f;	//1フレームごとに下げる音量

	private bool m_isPlay = false;
	private bool m_isFadeOut = false;
	private float m_volume = 1.0f;

	/// <summary>
	/// 音量を戻して頭から鳴らす。BGM オフの設定なら何もしない。
	/// </summary>
	public void StartBgm() {
		if (PlayerPrefs.GetInt("OPTION_BGM") == EnvValue.BGM_OFF) {
			return;
		}
		m_isFadeOut = false;
		m_volume = 1.0f;
		m_isPlay = true;
	}

	/// <summary>
	/// 音量を毎フレーム下げて、0 になったら止める。鳴っていなければ何もしない。
	/// </summary>
	public void FadeOut() {
		if (!m_isPlay || m_isFadeOut) {
			return;
		}
		m_isFadeOut = true;
		StartCoroutine(FadeOutCoroutine());
	}

	public void Pause() {
		m_isFadeOut = false;
		m_isPlay = false;
	}

	public bool IsPlay() {
		return m_isPlay;
	}

	private IEnumerator FadeOutCoroutine() {
		while (m_isFadeOut) {
			yield return null;
			m_volume -= FADE_OUT_SPEED;
			if (m_volume <= 0f) {
				m_volume = 0f;
				m_isPlay = false;
				m_isFadeOut = false;
			}
		}
	}
}
