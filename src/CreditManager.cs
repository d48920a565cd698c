using UnityEngine;
using System.Collections;

/// <summary>
/// 크레디트 처리 클래스
/// </summary>
public class CreditManager : BaseObject
{
	//----------------------------------
	private Hero m_hero;					//영웅 타입

	public CreditBack m_creditBack;
	public DirectionObject m_kangrimPic;
	public DirectionObject m_girlPic;
	public DirectionObject m_fadeOut;
	public Transform m_logo;
	public Transform m_credit;
	public Transform m_specialThanks;

	private int m_heroIndex;
	
	//크레디트 스테이트 변수
	private int m_creditState = 0;
	private int m_waitFrame = 0;
	private int m_pushCount = 0;
	
	//같은 뎁스에 걸려있기 때문에
	//전체 설치시 영웅 그림 위치 설정이 어려움
	//강림 최초위치 1.47f,-6.22
	//강림 목표위치 -1.47,-2.27
	//강림 종료위치 6.73,8.91
	//지네팡 최초위치 7.48f,-0.37
	//지네팡 목표위치 2.28f,-0.37
	//지네팡 종료위치 -4.01f,8.29
	
	private Vector3 []m_goalPosHero = new Vector3[2];
	private Vector3 []m_endPosHero = new Vector3[2];
	
	//크레디트 업데이트 스위치
	private bool m_isStart = false;
	
	//----------------------------------

	void Start ()
	{
		m_hero = GameObject.Find("Hero").GetComponent<Hero>();
		m_heroIndex = PlayerPrefs.GetInt("HEROINDEX");
		// This Find overwrites any inspector value, so the scene needs objects named "FadeOut" and
		// "Hero".
		m_fadeOut = GameObject.Find("FadeOut").GetComponent<DirectionObject>();
	
		// Slot 0 is always the played hero's target and slot 1 the partner's, whichever character
		// was picked.
		m_goalPosHero[0] = new Vector3(-1.47f,-2.27f);
		m_goalPosHero[1] = new Vector3(2.28f,-0.37f);
		m_endPosHero[0] = new Vector3(6.73f,8.91f);
		m_endPosHero[1] = new Vector3(-4.01f,8.29f);

	}

	/// <summary>
	/// Starts the credit back.
	/// 크레디트 시작
	/// </summary>
	public void StartCreditBack()
	{
		m_isStart = true;
		m_creditBack.StartCreditBack();
	}

	void Update ()
	{
		if (m_isStart == false) return;
		if (isPause == true) return;
		
		ProcessCredit();
		ProcessKey();
	}

	/// <summary>
	/// Processs the key.
	/// 키 입력처리
	/// </summary>
	private bool m_isKeyStop = false;	//키입력 스탑
	private void ProcessKey()
	{
		//m_isKeyStop이 true일경우 키 상황 취급 중지
		if( m_isKeyStop == true ) return;

		//서클이 4개 다 사라진 후에 키입력을 처리한다.
		//m_creditState는 숫자가 클수록 서클의 갯수가 적다고 보면된다.
		if( m_creditState > 2 && Input.anyKeyDown == true )
		{
			m_pushCount++;
			//키를 두번 입력받았을 경우
			if( m_pushCount > 1 )
			{
				// This is set before the coroutine starts, so later presses cannot start a second
				// GameEndCoroutine.
				m_isKeyStop = true;
				StartCoroutine(GameEndCoroutine());
			}
		}
	}

	/// <summary>
	/// Games the end coroutine.
	/// 게임 끝난 후 연출 코루틴
	/// </summary>
	/// <returns>The end coroutine.</returns>
	private IEnumerator GameEndCoroutine()
	{
		bool isLoop = true;
		int waitFrame = 0;

		m_fadeOut.StartAlpha(true,0.01f,false,1f);

		while( isLoop == true )
		{
			yield return null;
			// The scene loads about 100 frames after the fade begins, with GAMEOVER written first,
			// as in state 5.
			if( waitFrame > 100 )
			{
				PlayerPrefs.SetInt("GAMEOVER",1);
				Application.LoadLevel("result");
				isLoop = false;
			}
			waitFrame++;
		}
	}

	/// <summary>
	/// Processs the credit.
	/// 크레이딧 처리
	/// </summary>
	private void ProcessCredit()
	{
		switch (m_creditState) 
		{
		case 0:
			//모든 최초 시작위치 세팅이 완료 될 경우 다음 스테이트로 스위치
			if( m_hero.gameObject.active == false)
			{
				SetFirstPos();
				m_creditState++;
			}
			break;


		case 1:
			//인덱스 0은 강림 , 1은 지네팡
			//인덱스에 따라 영웅 이동 목표 셋팅
			//영웅 이미지 최초생성좌표 강림 1.47,-6.22 와 지네팡7.48,-0.37를 넣으면 하단에 등장함
			if( m_heroIndex == 0 )
			{
				m_kangrimPic.StartMove(m_goalPosHero[0],0.005f,false,false);
				m_creditState++;
			}
			else
			{
				// The played hero always takes goal slot 0. The other picture takes slot 1 in
				// state 2.
				m_girlPic.StartMove(m_goalPosHero[0],0.005f,false,false);
				m_creditState++;
			}
			break;
		case 2:
			//지정 위치에서 다시 등장할때 상대 캐릭터,로고,크레디트,스페셜땡스가 후 등장
			if( m_waitFrame > 300 )
			{
				if( m_heroIndex == 0 )
				{
					m_girlPic.StartMove(m_goalPosHero[1],0.005f,false,false);
				}
				else
				{
					m_kangrimPic.StartMove(m_goalPosHero[1],0.005f,false,false);
				}
				m_creditState++;
				// States 3 and 4 never touch m_waitFrame, so this reset makes state 5 count from
				// zero.
				m_waitFrame = 0;
			}
			m_waitFrame++;
			break;

		case 3:
			//로고등장
			m_logo.Translate(Vector3.up * 0.4f * Time.smoothDeltaTime);
			//크레디트등장
			m_credit.Translate(Vector3.up * 0.4f * Time.smoothDeltaTime);
			//스페셜땡스등장
			m_specialThanks.Translate(Vector3.up * 0.4f * Time.smoothDeltaTime);
			// The scroll is time-based at 0.4 units per second, unlike the frame-counted waits.
			// For example, a rise of 10 units takes about 25 seconds.
			if( m_specialThanks.position.y > 11.8f )
			{
				m_creditState++;
			}
			break;

		case 4:
			//영웅의 이미지 찾아 끝 이동 좌표를 줘서 화면기준 좌/우로 퇴장시킨다.
			if( m_heroIndex == 0 )
			{
				m_kangrimPic.StartMove(m_endPosHero[0],0.005f,false,false);
				m_girlPic.StartMove(m_endPosHero[1],0.005f,false,false);
			}
			else
			{
				// Each picture exits toward the end slot that matches its goal slot: the played
				// hero uses end 0 and the partner uses end 1.
				m_kangrimPic.StartMove(m_endPosHero[1],0.005f,false,false);
				m_girlPic.StartMove(m_endPosHero[0],0.005f,false,false);
			}
			m_creditState++;
			break;
			
		case 5:
			//300프레임이 지났을때 페이드아웃으로 암전처리
			if( m_waitFrame == 300 )
			{
				m_fadeOut.StartAlpha(true,0.01f,false,1f);
			}
			//400프레임이 지났을때 결과창으로 이동
			if( m_waitFrame > 400 )
			{
				PlayerPrefs.SetInt("GAMEOVER",1);
				Application.LoadLevel("result");
			}
			m_waitFrame++;
			break;
		}
	}

	/// <summary>
	/// 캐릭터 플래그에 따른 최초 등장이미지 // 좌표 세팅
	/// Sets the first position.
	/// </summary>
	private void SetFirstPos()
	{
		//강림 우측,지네팡 좌측
		if(m_heroIndex== 0 )
		{
			m_kangrimPic.transform.position = new Vector3(1.47f,-6.22f,0f);
			m_girlPic.transform.position = new Vector3(7.48f,-0.37f,0f);
		}
		//강림 좌측,지네팡 우측
		else
		{
			m_girlPic.transform.position = new Vector3(1.47f,-6.22f,0f);
			m_kangrimPic.transform.position = new Vector3(7.48f,-0.37f,0f);
		}
	}
}
