using UnityEngine;

/// <summary>
/// 튜토리얼 진행: TutoHero 의 공격 타입 1~4 를 차례로 보여주고 그동안 게이지를 채운 뒤 첫 스테이지(gameScene)로 넘어간다.
/// 결정 키(Shoot / Return)를 누르면 건너뛴다.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	const int STEP_FRAME = 180;		// 공격 타입 하나를 보여주는 프레임
	const int STEP_COUNT = 4;

	public TutoHero m_hero;

	int m_nowFrame;
	bool m_isEnd;

	void Update()
	{
		if( m_isEnd )
			return;

		if( Input.GetButtonDown("Shoot") || Input.GetKeyDown(KeyCode.Return) || m_nowFrame >= STEP_FRAME * STEP_COUNT )
		{
			m_isEnd = true;
			m_hero.SetAttackType(0);
			Application.LoadLevel("gameScene");
			return;
		}

		if( m_nowFrame % STEP_FRAME == 0 )
			m_hero.SetAttackType(m_nowFrame / STEP_FRAME + 1);

		m_hero.SetGauge(100f * m_nowFrame / (STEP_FRAME * STEP_COUNT));
		m_nowFrame++;
	}
}
