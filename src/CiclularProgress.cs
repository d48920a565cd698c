/*
 * Turns a percentage into a fill fraction and stores it in m_fillAmount.
 */
using UnityEngine;

/// <summary>
/// 円形ゲージ。SetProgress の値は百分率で、0～100 に収めて円の埋まる割合(0～1)にする。
/// 100 を超える値(250 ゲージのグレイズ数など)は満タンのまま。
/// </summary>
public class CiclularProgress : MonoBehaviour {

	private const float PROGRESS_MAX = 100f;

	private float m_fillAmount = 0f;	//円の埋まる割合 0～1

	public void SetProgress(float progress){
		if(progress < 0f){
			progress = 0f;
		}
		if(progress > PROGRESS_MAX){
			progress = PROGRESS_MAX;
		}
		// Example: 40 gives 0.4, -5 gives 0 and 250 gives 1.
		m_fillAmount = progress / PROGRESS_MAX;
	}
}
