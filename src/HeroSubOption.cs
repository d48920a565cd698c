using UnityEngine;

/// <summary>
/// 강림의 정찰팩(주인공의 자식 "HeroOptionLeft" / "HeroOptionRight").
/// 상태 0 은 씬에 놓인 자리(양옆), 상태 1(슬로우 이동)은 좌우 간격을 반으로 줄이고 조금 앞으로 나온 자리.
/// SetOptionPos 로 상태가 바뀌면 매 프레임 남은 거리의 OPTION_MOVE_RATE 만큼 그 자리로 다가간다.
/// </summary>
public class HeroSubOption : BaseObject {

	private const float OPTION_MOVE_RATE = 0.3f;	//매 프레임 남은 거리에서 움직일 비율
	private const float SLOW_WIDTH_RATE = 0.5f;		//슬로우 때 좌우 간격 비율
	private const float SLOW_ADD_Y = 0.5f;			//슬로우 때 앞으로 나오는 거리

	private Vector3 m_normalPos;
	private Vector3 m_slowPos;
	private Vector3 m_targetPos;
	private Vector3 m_nowPos;

	void Awake () {
		m_normalPos = transform.localPosition;
		m_slowPos = m_normalPos;
		m_slowPos.x = m_normalPos.x * SLOW_WIDTH_RATE;
		m_slowPos.y = m_normalPos.y + SLOW_ADD_Y;
		m_targetPos = m_normalPos;
	}

	/// <summary>
	/// 0 : 기본 자리, 1 : 슬로우 이동 자리. 그 밖의 값은 기본 자리.
	/// </summary>
	public void SetOptionPos(int state){
		if(state == 1){
			m_targetPos = m_slowPos;
		}else{
			m_targetPos = m_normalPos;
		}
	}

	void Update () {
		if(isPause) return;

		m_nowPos = transform.localPosition;
		m_nowPos.x = m_nowPos.x + (m_targetPos.x - m_nowPos.x) * OPTION_MOVE_RATE;
		m_nowPos.y = m_nowPos.y + (m_targetPos.y - m_nowPos.y) * OPTION_MOVE_RATE;
		transform.localPosition = m_nowPos;
	}
}
