/*
 * Keeps track of whether one sound-effect slot is busy, using only the game time at which it was
 * started.
 */
using UnityEngine;

/// <summary>
/// 効果音1つ分のプレイヤー。FxSoundPlayer が空いているものを探して鳴らすので、鳴っている間は
/// IsPlay() が true になる。音そのものは持たず、鳴らした時刻と長さ(m_playTime 秒、ゲーム時間)
/// だけで再生中かどうかを決める。鳴っている最中に鳴らすと頭から鳴り直す。
/// </summary>
public class AudioPlay : MonoBehaviour {

	public float m_playTime = 0.5f;		//効果音の長さ(秒)

	private bool m_isPlay = false;
	private float m_startTime;

	public void PlayFxSound() {
		m_isPlay = true;
		m_startTime = Time.time;
	}

	public bool IsPlay() {
		// The busy flag is cleared only when someone asks. Example: started at Time.time 3.0 with
		// m_playTime 0.5, the slot reports free from 3.5 on.
		if (m_isPlay && m_startTime + m_playTime <= Time.time) {
			m_isPlay = false;
		}
		return m_isPlay;
	}
}
