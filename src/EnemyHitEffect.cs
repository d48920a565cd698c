using UnityEngine;
using System.Collections;

/// <summary>
/// 적에게 맞았을 때의 이펙트. 처음에는 꺼져 있고, StartEffect 로 그 자리에 켜져서
/// EFFECT_FRAME 프레임(일시정지 중은 세지 않음) 뒤에 다시 꺼진다. 재생 중에 다시 부르면 그 자리에서 처음부터.
/// </summary>
public class EnemyHitEffect : BaseObject {

	private const int EFFECT_FRAME = 10;

	private int m_nowFrame = 0;

	void Awake(){
		// 初めて StartEffect で点いたときに Awake が来た場合は消さない
		if(!isStart){
			this.gameObject.SetActive(false);
		}
	}

	public void StartEffect(Vector3 pos){
		transform.position = pos;
		m_nowFrame = 0;

		bool isPlaying = isStart;
		isStart = true;
		this.gameObject.SetActive(true);

		if(!isPlaying){
			StartCoroutine(ProcessEffect());
		}
	}

	IEnumerator ProcessEffect(){
		while(isStart){
			yield return null;
			if(isPause) continue;

			m_nowFrame++;
			if(m_nowFrame > EFFECT_FRAME){
				isStart = false;
				this.gameObject.SetActive(false);
			}
		}
	}
}
