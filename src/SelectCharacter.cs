/*
 * Runs a frame-counted picker between two Spine characters, driven by m_menuState: 0 waits for the
 * door, 1 accepts input, 2 waits out the closing door, and 3 is done. StartTitle resets the state,
 * Update advances the timed steps and blinks the arrows every frame, and ProcessKey reacts only in
 * state 1. SetCharacterIndex slides the chosen character and name in, slides the other out, swaps
 * which renderer draws, and stores the choice under "HEROINDEX". Confirming sets a flag that loads
 * "gameScene" once the door stops; cancelling returns the manager to its main menu and deactivates
 * this object.
 */
using Spine.Unity;
using UnityEngine;

public class SelectCharacter : TitleBase
{
	public TitleDoor m_door;
	public TitleBack m_background;
	public TitleManager m_manager;
	
	private GameObject girl;
	private GameObject kangrim;
	
	private DirectionObject charSelect;
	private DirectionObject studentMover;
	private DirectionObject kangrimMover;
	private DirectionObject nameKangrim;
	private DirectionObject nameGirl;
	
	private Renderer kangrimRenderer;
	private Renderer girlRenderer;
	
	private DirectionObject leftArrow;
	private DirectionObject rightArrow;
	
	/// <summary>
	/// Shared scratch vector for every move target. Its z is never assigned, so targets keep z at
	/// 0, and a step that sets only y reuses the x left by the step before it.
	/// </summary>
	private Vector3 posVec;
	
	private bool isMove;
	private int charState = 0;
	
	private int arrowAlphaFrame = 0;
	private bool isArrowShow;

	/// <summary>
	/// -1 means nothing is shown yet, so the first SetCharacterIndex after StartTitle always runs,
	/// even for index 0.
	/// </summary>
	private int beforeCharIndex = -1;
	private bool m_isOpen = false;

	private bool m_isGameStart;

	private int m_eventFrame;
	private int m_menuState;
	
	// Use this for initialization
	void Start ()
	{
		girl = GameObject.Find("PlayerGirl");
		kangrim = GameObject.Find("PlayerKangrim");
		
		kangrimMover = kangrim.GetComponent<DirectionObject>();
		studentMover = girl.GetComponent<DirectionObject>();
		
		nameKangrim = transform.FindChild("name0").GetComponent<DirectionObject>();
		nameGirl = transform.FindChild("name1").GetComponent<DirectionObject>();
		
		kangrimRenderer = kangrim.GetComponent<SkeletonAnimation>().GetComponent<Renderer>();
		girlRenderer = girl.GetComponent<SkeletonAnimation>().GetComponent<Renderer>();
		
		girlRenderer.enabled = false;
		
		leftArrow = transform.FindChild("arrow2").GetComponent<DirectionObject>();
		rightArrow = transform.FindChild("arrow").GetComponent<DirectionObject>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// 장면 전환.
		if(m_menuState == 0)
		{
			// m_eventFrame counts from 0 after StartTitle and is checked before it is bumped, so
			// the door opens no sooner than the 62nd Update, and only when it has stopped moving.
			if(m_eventFrame > 60)
			{
				if(m_door.IsDoorMove() == false)
				{
					m_background.transform.localScale = new Vector3(4.0f, 4.0f, 0);
			
					// Uses the charState left from the previous visit; beforeCharIndex was reset,
					// so it is applied in full.
					SetCharacterIndex(charState);
			
					m_door.FullOpen();

					m_menuState = 1;
					m_eventFrame = 0;
				}
			}
			
			m_eventFrame++;
		}

		if(m_isGameStart == true)
		{
			if(m_door.IsDoorMove() == false)
			{
				// Confirm only closes the door; the scene loads on the first frame the door is no
				// longer moving.
				Application.LoadLevel("gameScene");
			}
		}

		// 전환 완료 (메인 타이틀로 돌아가기 처리)
		if(m_menuState == 2)
		{
			if(m_door.IsDoorMove() == false)
			{
				// State 1 does not count, so m_eventFrame is 0 on entering state 2 and this fires
				// on the 32nd frame the door is still.
				if(m_eventFrame > 30)
				{
					m_menuState++;
			
					m_background.transform.localScale = new Vector3(2.1f, 2.1f, 0);
				
					// These are the same off-screen targets SetCharacterIndex uses for the
					// unselected side, so both characters leave.
					posVec.x = 17.77f; // x위치
					posVec.y = -4.26f; // y 위치
					studentMover.StartMove(posVec, 1.0f, 0.0002f, false);

					kangrimMover.StopMove();
					posVec.x = 16.42f; // x위치
					posVec.y = -1.48f; // y 위치
					kangrimMover.StartMove(posVec, 1.0f, 0.0002f, false);
				
					// 문 닫기
					m_door.CloseBackUI(0.04f);
		
					// 타이틀 매니저의 타이틀 상태때리 메인 화면으로 변경.
					m_manager.SetTitleState(EnvValue.TITLE_MAIN_MENU);
			
					leftArrow.gameObject.SetActive(false);
					rightArrow.gameObject.SetActive(false);
			
					// 본인 게임 오브젝트는 비활성 시킨다.
					this.gameObject.SetActive(false);
				}
				
				m_eventFrame++;
			}
		}
		
		ProcessArrowAlpha();
	}
	
	public override void ProcessKey()
	{
		// Input is ignored until Update has opened the door and set state 1, and again once cancel
		// sets state 2.
		if(m_menuState != 1)
			return;
		
		if(Input.GetButtonDown("Up") || Input.GetButtonDown("Right"))
		{
			// With two characters the wrap keeps charState in 0..1, so both directions toggle: 1 +
			// 1 = 2 wraps to 0, and 0 - 1 wraps to 1.
			charState++;
			if(charState >= 2)
				charState = 0;
			
			SetCharacterIndex(charState);
		}
		else if(Input.GetButtonDown("Down") || Input.GetButtonDown("Left"))
		{
			charState--;
			if(charState < 0)
				charState = 1;
			
			SetCharacterIndex(charState);
		}
		
		// 캐릭터 선택 완료.
		if(Input.GetButtonUp("Shoot") || Input.GetKeyUp(KeyCode.Return))
		{
			m_isGameStart = true;
			
			// 문 닫기
			m_door.CloseBackUI(0.06f);
		}
		
		// 취소, 돌아가기 처리.
		if(Input.GetButtonDown("SlowMove") || Input.GetButtonDown("Pause"))
		{
			// 문 닫기
			m_door.CloseBackUI(0.06f);
			
			m_menuState = 2;
		}
	}
	
	public override void StartTitle()
	{
		gameObject.SetActive(true);
		m_menuState = 0;
		m_eventFrame = 0;
		
		beforeCharIndex = -1;
		
		// 화살표 번쩍이기를 초기화 한다.
		arrowAlphaFrame = 0;
	}
	
	void SetCharacterIndex(int index)
	{
		// Repeating the shown character does nothing, so its moves are not restarted.
		if(beforeCharIndex == index)
			return;
	
		PlayerPrefs.SetInt("HEROINDEX", index);
		
		if(index == 0)
		{
			studentMover.StopMove();
			posVec.x = 17.77f; // x위치
			posVec.y = -4.26f; // y 위치
			studentMover.StartMove(posVec, 1.0f, 0.0002f, false);
			
			posVec.x = 6.2f; 		// x위치
			posVec.y = 12.74f;		// y위치
			nameGirl.StartMove(posVec, 1.0f, 0.0002f, false);
			
			// x is still 6.2 from the step above, so the Kangrim name target is (6.2, 1.0, 0).
			posVec.y = 1.0f; 		// y위치
			nameKangrim.StartMove(posVec, 0.08f, 0.0002f, false);
			
			posVec.x = 1.85f; 		// x 위치
			posVec.y = -1.48f; 		// y 위치
			kangrimMover.StartMove(posVec, 0.08f, 0.0002f, false);
			
			// Only the selected character's Spine renderer draws.
			kangrimRenderer.enabled = true;
			girlRenderer.enabled = false;
		}
		else
		{
			kangrimMover.StopMove();
			posVec.x = 16.42f; // x위치
			posVec.y = -1.48f; // y 위치
			kangrimMover.StartMove(posVec, 1.0f, 0.0002f, false);
			
			posVec.x = 6.2f; 		// x위치
			posVec.y = 12.74f;		// y위치
			nameKangrim.StartMove(posVec, 1.0f, 0.0002f, false);

			posVec.y = 1.0f; 		// y 위치
			nameGirl.StartMove(posVec, 0.08f, 0.0002f, false);
			
			posVec.x = 1.67f; 		// x 위치
			posVec.y = -4.26f; 		// y 위치
			studentMover.StartMove(posVec, 0.08f, 0.0002f, false);
			
			kangrimRenderer.enabled = false;
			girlRenderer.enabled = true;
		}
		
		beforeCharIndex = index;
	}
	
	// 방향키 이동 표시하는 화살표를 깜빡인다.
	void ProcessArrowAlpha()
	{
		// 화살표가 숨어있으면 화살표 Active 시킨다.
		if(leftArrow.gameObject.active == false)
		{
			// Hidden arrows are re-enabled the next time this runs, and blinking resumes on the
			// following frame.
			leftArrow.gameObject.SetActive(true);
			rightArrow.gameObject.SetActive(true);
		}
		else
		{
			// 화살표 번쩍번쩍 처리 한다.
			if(arrowAlphaFrame > 60)
			{
				// Fires once the counter passes 60, then it restarts at 0 and is bumped to 1, so
				// later flips come every 61 frames; isArrowShow starts false, so the first call
				// passes false.
				leftArrow.StartAlpha(isArrowShow, 0.02f, false);
				rightArrow.StartAlpha(isArrowShow, 0.02f, false);
				arrowAlphaFrame = 0;
				
				isArrowShow ^= true;
			}
			
			arrowAlphaFrame++;
		}
	}
}
