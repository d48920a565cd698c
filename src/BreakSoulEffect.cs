using UnityEngine;
using System.Collections;

/// <summary>
/// 영혼 회수(초필살) 시작 때 주인공에게서 사방으로 흩어지는 조각 하나. EffectManager 가 40개를 켜고
/// 한꺼번에 StartEffect 를 부른다. 각 조각은 주인공 위치에서 무작위 방향으로 날아가며 느려지고 작아지다가
/// EFFECT_FRAME 프레임 뒤에 꺼진다.
/// </summary>
public class BreakSoulEffect : BaseObject {

	private const int EFFECT_FRAME = 40;
	private const float SLOW_RATE = 0.93f;	//프레임마다 속도에 곱함

	private Transform hero;
	private Util util;

	private Vector3 posVec;
	private Vector3 nextPosVec;
	private float m_speed;
	private int m_dir;
	private int m_nowFrame;

	void Awake(){
		hero = GameObject.Find("Hero").transform;
		util = GameObject.Find("GameManager").GetComponent<Util>();
	}

	public void StartEffect(){
		posVec = hero.position;
		transform.position = posVec;
		transform.localScale = new Vector3(1, 1, 1);

		m_dir = Random.Range(0, 360);
		m_speed = Random.Range(0.1f, 0.3f);
		m_nowFrame = 0;

		if(!isStart){
			isStart = true;
			StartCoroutine(ProcessEffect());
		}
	}

	IEnumerator ProcessEffect(){
		while(isStart){
			yield return null;
			if(isPause) continue;

			nextPosVec.x = util.GetCosValue(m_dir) * m_speed;
			nextPosVec.y = util.GetSinValue(m_dir) * m_speed;
			posVec += nextPosVec;
			transform.position = posVec;
			m_speed *= SLOW_RATE;

			m_nowFrame++;
			float scale = 1f - (float)m_nowFrame / EFFECT_FRAME;
			transform.localScale = new Vector3(scale, scale, 1);

			if(m_nowFrame >= EFFECT_FRAME){
				isStart = false;
				this.gameObject.SetActive(false);
			}
		}
	}
}
