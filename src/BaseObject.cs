using UnityEngine;

/// <summary>
/// 共通の基底クラス。ポーズのメッセージ(OnPauseGame / OnResumeGame)を受けて isPause を切り替える。
/// 派生クラスは isPause を見て処理を止め、isStart は処理を始めたかどうかに使う。
/// </summary>
public class BaseObject : MonoBehaviour {

	protected bool isPause = false;		//ポーズ中
	protected bool isStart = false;		//処理開始済み

	void OnPauseGame(){
		isPause = true;
	}

	void OnResumeGame(){
		isPause = false;
	}
}
