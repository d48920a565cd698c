using Spine;
using Spine.Unity;
using UnityEngine;
using System.Collections;

/// <summary>
/// Two-hero selection screen run by TitleManager through StartTitle and ProcessKey. m_isShowSelect
/// works as an input lock: ProcessKey ignores keys while any show, switch or hide coroutine holds
/// it true.
/// </summary>
public class NewCharacterSelect : TitleBase
{
	/// <summary>
	/// Indices into the five-slot goal arrays. The original-position arrays have only three slots
	/// (picture, Korean name, English name), so there the names are read from slots 1 and 2
	/// directly and these name indices must not be used.
	/// </summary>
	private const int CHARACTER_INDEX_PIC = 0;		// 캐릭터 배경 그림.
	private const int CHARACTER_INDEX_NAME_HAN = 3;	// 캐릭터 이름(한글)
	private const int CHARACTER_INDEX_NAME_ENG = 4;	// 캐릭터 이름(영어)

	/* 로직 모듈 */
	public TitleManager m_manager;
	public NewMainUI m_mainUI;

	/* 타이틀 배경 관련 */
	public TitleDoor m_door;
	public TitleBack m_background;

	/* 강림 캐릭터 선택 관련 */
	public DirectionObject m_kangrimPic;
	public DirectionObject m_kangrimBack;
	public DirectionObject m_kangrimBase;
	public DirectionObject m_kangrimNameHan;
	public DirectionObject m_kangrimNameEng;
	private Vector3[] m_kangrimGoalPos = new Vector3[5];
	private Vector3[] m_kangrimOrgPos = new Vector3[3];

	/* 소녀 캐릭터 선택 관련 */
	public DirectionObject m_girlePic;
	public DirectionObject m_girlBack;
	public DirectionObject m_girlBase;
	public DirectionObject m_girlNameHan;
	public DirectionObject m_girlNameEng;
	private Vector3[] m_girlGoalPos = new Vector3[5];
	private Vector3[] m_girlOrgPos = new Vector3[3];

	/* 공용 오브젝트 목록 */
	public DirectionObject m_arrowLeft;
	public DirectionObject m_arrowRight;
	public DirectionObject m_screenFadeOut;

	/* 사운드 모듈 */
	public BgmSoundPlayer 	m_bgm;
	private FxSoundPlayer	m_sfx;

	/* 스코어 관련 */
	public ScoreManager m_scoreManager;

	/* 타이틀 함수 */
	private bool m_isShowSelect;
	private bool m_isArrowStart;
	/// <summary>
	/// Stays -1 until ShowSelectCoroutine sets 0. SelectCharacter compares against it to skip
	/// switching to the hero already shown.
	/// </summary>
	private int m_nowHeroIndex = -1;

	/////////////////////////////////////////////////

	void Start ()
	{
		Init();
		InitPos();

		// 임시 : 캐릭터 선택 초기화
		PlayerPrefs.SetInt("HEROINDEX", 0);
		// Looked up by name on every Start, so the scene must hold an object named "SFXPlayer"
		// with an FxSoundPlayer, or this throws.
		m_sfx = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
	}

	private void InitPos()
	{
		// 강림 위치 설정
		m_kangrimGoalPos[0].x = -3.97f;			// 캐릭터 이미지 경계면.
		m_kangrimGoalPos[0].y = -3.78f;			// 캐릭터 이미지 경계면.
		m_kangrimGoalPos[1].x = 3.23f; 			// 캐릭터 뒤 체스 문양 x위치
		m_kangrimGoalPos[1].y = 0.88f; 			// 캐릭터 뒤 체스 문양 y위치
		m_kangrimGoalPos[2].x = 1.37f; 			// 캐릭터 뒤 바 UI x위치
		m_kangrimGoalPos[2].y = 1.04f; 			// 캐릭터 뒤 바 UI y위치
		m_kangrimGoalPos[3].x = 3.45f;			// 캐릭터 이름 한글 위치 x
		m_kangrimGoalPos[3].y = 0.82f;			// 캐릭터 이름 한글 위치 y
		m_kangrimGoalPos[4].x = 5.59f;			// 캐릭터 이름 영어 위치 x
		m_kangrimGoalPos[4].y = -0.38f;			// 캐릭터 이름 영어 위치 y

		// 소녀 위치 설정
		m_girlGoalPos[0].x = 3.79f;				// 캐릭터 이미지 경계면.
		m_girlGoalPos[0].y = -7.55f;			// 캐릭터 이미지 경계면.
		m_girlGoalPos[1].x = -5.04f; 			// 캐릭터 뒤 체스 문양 x위치
		m_girlGoalPos[1].y = 1.15f; 			// 캐릭터 뒤 체스 문양 y위치
		m_girlGoalPos[2].x = -1.53f; 			// 캐릭터 뒤 바 UI x위치
		m_girlGoalPos[2].y = 0.99f; 			// 캐릭터 뒤 바 UI y위치
		m_girlGoalPos[3].x = -2.96f;			// 캐릭터 이름 한글 위치 x
		m_girlGoalPos[3].y = 2.02f;				// 캐릭터 이름 한글 위치 y
		m_girlGoalPos[4].x = -6.24f;			// 캐릭터 이름 영어 위치 x
		m_girlGoalPos[4].y = -0.6f;				// 캐릭터 이름 영어 위치 y

		// 강림 원래 위치 설정
		this.m_kangrimOrgPos[0] = m_kangrimPic.transform.position;
		this.m_kangrimOrgPos[1] = m_kangrimNameHan.transform.position;
		this.m_kangrimOrgPos[2] = m_kangrimNameEng.transform.position;

		// 소녀 원래 위치 설정
		this.m_girlOrgPos[0] = m_girlePic.transform.position;
		this.m_girlOrgPos[1] = m_girlNameHan.transform.position;
		this.m_girlOrgPos[2] = m_girlNameEng.transform.position;

	}

	/// <summary>
	/// Input stays locked from here until ShowSelectCoroutine finishes, about 1 s later.
	/// </summary>
	public override void StartTitle()
	{
		m_mainUI.ShowHalfUI(false);

		StartCoroutine(ShowSelectCoroutine());
	}
	
	public override void ProcessKey()
	{
		// Keys are dropped while a transition runs. After select or cancel the lock is never
		// released here, because that coroutine leaves this screen.
		if(m_isShowSelect == true)
			return;

		/* 아랫키, 윗키 입력이 나타나지 않을 눈금자 중립 구간 확인 */
		m_keyControl.CheckNeutralAxis();
		
		if(m_keyControl.GetUpKey() || m_keyControl.GetRightKey())
		{
			// The pick is stored even when the same hero is already shown and SelectCharacter ends
			// up moving nothing.
			PlayerPrefs.SetInt("HEROINDEX", 1);
			StartCoroutine(SelectCharacter(1));

			// 캐릭터 전환 효과음 재생.
			m_sfx.PlayFxSound((int)TITLE_SOUND.SELECT);
		} 
		else if(m_keyControl.GetDownKey() || m_keyControl.GetLeftKey())
		{
			PlayerPrefs.SetInt("HEROINDEX", 0);
			StartCoroutine(SelectCharacter(0));

			// 캐릭터 전환 효과음 재생.
			m_sfx.PlayFxSound((int)TITLE_SOUND.SELECT);
		}
		else if(m_keyControl.GetSelectKey())
		{
			// The lock is set before the hide coroutine starts, so a second select or cancel
			// during the 3.2 s exit is ignored.
			this.m_isShowSelect = true;
			StartCoroutine(HideCharacterSelect(true));

			// 캐릭터 선택 효과음 재생.
			m_sfx.PlayFxSound((int)TITLE_SOUND.RELEASE);
		}
		else if(m_keyControl.GetCancelKey())
		{
			this.m_isShowSelect = true;
			StartCoroutine(HideCharacterSelect(false));

			// 돌아가기 효과음 재생.
			m_sfx.PlayFxSound((int)TITLE_SOUND.CANCEl);
		}
	}

	/// <summary>
	/// Two waits of just over 0.5 s each. The first opens the door and fades in Kangrim's backdrop.
	/// The second slides Kangrim in and releases the input lock, so index 0 is the default hero.
	/// </summary>
	IEnumerator ShowSelectCoroutine()
	{
		float nowTime = Time.time;
		int showState = 0;
		
		// 캐릭터 선택창 보여주기 처리
		m_nowHeroIndex = 0;
		m_isShowSelect = true;
		m_arrowLeft.gameObject.SetActive(true);
		m_arrowRight.gameObject.SetActive(true);
		// Keeps running until HideCharacterSelect clears m_isArrowStart.
		StartCoroutine(ArrowAlphaCoroutine());
		PlayerPrefs.SetInt("HEROINDEX", 0);
		while(m_isShowSelect)
		{
			yield return null;

			if(showState == 0)
			{
				if(nowTime + 0.5f < Time.time)
				{
					m_background.transform.localScale = new Vector3(4.0f, 4.0f, 0);
					m_kangrimBack.StartAlpha(true, 1.0f, false);
					m_kangrimBase.StartAlpha(true, 1.0f, false);
					m_door.FullOpen();

					nowTime = Time.time;

					showState++;
				}
			}
			else if(showState == 1)
			{
				if(nowTime + 0.5f < Time.time)
				{
					// Only hero 0 slides to its goal. The girl's panels stay at their original
					// spots until she is chosen.
					m_kangrimPic.StartMove(m_kangrimGoalPos[CHARACTER_INDEX_PIC], 0.07f, false);
					m_kangrimNameHan.StartMove(m_kangrimGoalPos[CHARACTER_INDEX_NAME_HAN], 0.07f, 0.0002f, false);
					m_kangrimNameEng.StartMove(m_kangrimGoalPos[CHARACTER_INDEX_NAME_ENG], 0.07f, 0.0002f, false);

					showState++;
			
					m_isShowSelect = false;
				}
			}
		}
	}

	/// <summary>
	/// Blinks the arrows. The first toggle comes after 61 frames and later ones every 60, about
	/// once a second at the 60 fps target. isArrowShow starts false, so the first fade is out.
	/// </summary>
	IEnumerator ArrowAlphaCoroutine()
	{
		this.m_isArrowStart = true;
		bool isArrowShow = false;
		int arrowShowFrame = 0;
		
		while(m_isArrowStart)
		{
			yield return null;
			// Cleared while this waited: the arrows were hidden for the exit, so stop here.
			if(m_isArrowStart == false)
				break;
			
			// 화살표가 숨어있으면 화살표 Active 시킨다.
			if(m_arrowLeft.gameObject.active == false)
			{
				// Re-shows arrows hidden elsewhere. This is why HideCharacterSelect must stop this
				// loop before hiding them.
				m_arrowLeft.gameObject.SetActive(true);
				m_arrowRight.gameObject.SetActive(true);
			}
			else
			{
				// 화살표 번쩍번쩍 처리 한다.
				if(arrowShowFrame > 60)
				{
					m_arrowLeft.StartAlpha(isArrowShow, 0.02f, false);
					m_arrowRight.StartAlpha(isArrowShow, 0.02f, false);
					isArrowShow ^= true;
					arrowShowFrame = 0;
				}
				
				arrowShowFrame++;
			}
		}
	}

	/// <summary>
	/// When heroIndex equals the hero already shown, the lock stays false and the loop body never
	/// runs, so nothing moves. Otherwise both sides are swapped on the next frame and the lock is
	/// released.
	/// </summary>
	IEnumerator SelectCharacter(int heroIndex)
	{
		if(this.m_nowHeroIndex != heroIndex)
			this.m_isShowSelect = true;
	
		this.m_nowHeroIndex = heroIndex;
		while(m_isShowSelect)
		{
			yield return null;

			// Hero 1 sends Kangrim's panels home and slides the girl's panels to their goals. The
			// else branch does the reverse.
			if(m_nowHeroIndex == 1)
			{
				m_kangrimBack.StartAlpha(false, 0.05f, false);
				m_kangrimBase.StartAlpha(false, 0.05f, false);
				m_kangrimPic.StartMove(m_kangrimOrgPos[CHARACTER_INDEX_PIC], 0.07f, false);
				// Slots 1 and 2 of the original-position array are the Korean and English names.
				m_kangrimNameHan.StartMove(m_kangrimOrgPos[1], 0.07f, 0.0002f, false);
				m_kangrimNameEng.StartMove(m_kangrimOrgPos[2], 0.07f, 0.0002f, false);
				
				m_girlePic.StartMove(m_girlGoalPos[CHARACTER_INDEX_PIC], 0.07f, false);
				m_girlNameHan.StartMove(m_girlGoalPos[CHARACTER_INDEX_NAME_HAN], 0.07f, 0.0002f, false);
				m_girlNameEng.StartMove(m_girlGoalPos[CHARACTER_INDEX_NAME_ENG], 0.07f, 0.0002f, false);
				m_girlBack.StartAlpha(true, 0.05f, false);
				m_girlBase.StartAlpha(true, 0.05f, false);
			
				m_mainUI.ShowHalfUI(true);

				m_isShowSelect = false;
			}
			else
			{
				m_kangrimBack.StartAlpha(true, 0.05f, false);
				m_kangrimBase.StartAlpha(true, 0.05f, false);
				m_kangrimPic.StartMove(m_kangrimGoalPos[CHARACTER_INDEX_PIC], 0.07f, false);
				m_kangrimNameHan.StartMove(m_kangrimGoalPos[CHARACTER_INDEX_NAME_HAN], 0.07f, 0.0002f, false);
				m_kangrimNameEng.StartMove(m_kangrimGoalPos[CHARACTER_INDEX_NAME_ENG], 0.07f, 0.0002f, false);
				
				m_girlePic.StartMove(m_girlOrgPos[CHARACTER_INDEX_PIC], 0.07f, false);
				m_girlNameHan.StartMove(m_girlOrgPos[1], 0.07f, 0.0002f, false);
				m_girlNameEng.StartMove(m_girlOrgPos[2], 0.07f, 0.0002f, false);
				m_girlBack.StartAlpha(false, 0.05f, false);
				m_girlBase.StartAlpha(false, 0.05f, false);

				m_mainUI.ShowHalfUI(false);

				m_isShowSelect = false;
			}
		}
	}

	/// <summary>
	/// Exit sequence. After 0.2 s the door closes and the main UI shows. After 1.5 s more, cancel
	/// returns to the main menu, while select fades out the screen and music. After another 1.5 s
	/// the scene loads, about 3.2 s in total.
	/// </summary>
	IEnumerator HideCharacterSelect(bool isGoGameScene)
	{
		bool isLoop = true;
		float nowTime = Time.time;
		int hideState = 0;
	
		// 메인 모드로 복귀 처리
		m_isArrowStart = false;
		// m_isArrowStart was cleared first. Otherwise the blink loop would re-activate these
		// arrows on the next frame.
		m_arrowLeft.gameObject.SetActive(false);
		m_arrowRight.gameObject.SetActive(false);

		m_kangrimPic.StartMove(m_kangrimOrgPos[CHARACTER_INDEX_PIC], 0.07f, false);
		m_kangrimNameHan.StartMove(m_kangrimOrgPos[1], 0.07f, 0.0002f, false);
		m_kangrimNameEng.StartMove(m_kangrimOrgPos[2], 0.07f, 0.0002f, false);
		m_girlePic.StartMove(m_girlOrgPos[CHARACTER_INDEX_PIC], 0.07f, false);
		m_girlNameHan.StartMove(m_girlOrgPos[1], 0.07f, 0.0002f, false);
		m_girlNameEng.StartMove(m_girlOrgPos[2], 0.07f, 0.0002f, false);
			
		m_kangrimBack.StartAlpha(false, 0.05f, false);
		m_kangrimBase.StartAlpha(false, 0.05f, false);
		m_girlBack.StartAlpha(false, 0.05f, false);
		m_girlBase.StartAlpha(false, 0.05f, false);

		while(isLoop)
		{
			yield return null;

			if(hideState == 0)
			{
				if(nowTime + 0.2f < Time.time)
				{
					m_door.CloseBackUI(0.05f);
					m_mainUI.ShowMainUI(true);
			
					hideState++;
			
					nowTime = Time.time;
				}
			}
			else if(hideState == 1)
			{
				if(nowTime + 1.5f < Time.time)
				{
					if(isGoGameScene == true)
					{
						m_screenFadeOut.StartAlpha(true, 0.01f, false);
						m_bgm.FadeOut();
				
						nowTime = Time.time;
				
						hideState++;
					}
					else
					{
						m_manager.SetTitleState(EnvValue.TITLE_MAIN_MENU);
						isLoop = false;
					}
				}
			}
			else if(hideState == 2)
			{
				if(nowTime + 1.5f < Time.time)
				{
					// Reset before loading so the next scene starts with loading marked
					// unfinished.
					EnvValue.LOADING_END = false;
			
					// Stored as a string, like the high score below.
					PlayerPrefs.SetString("SCORE", "0");
					isLoop = false;
			
					// 하이 스코어 갱신.
					string highScore = m_scoreManager.GetHighScore(PlayerPrefs.GetInt("GAMEMODE"));
					PlayerPrefs.SetString("HIGHSCORE", highScore);
					
					// Mode 1 loads boss rush, and mode 0 loads the tutorial with its gauge and
					// life modes reset. Any other value loads the main stage. A missing GAMEMODE
					// key reads as 0 and so goes to the tutorial.
					if(PlayerPrefs.GetInt("GAMEMODE") == EnvValue.GAME_MODE_BOSSRUSH)
						Application.LoadLevel("bossRush");
					else if(PlayerPrefs.GetInt("GAMEMODE") == EnvValue.GAME_MODE_ARCADE)
					{
						PlayerPrefs.SetInt("SOULGAUGEMODE", 0);
			          	PlayerPrefs.SetInt("SECOND_SOULCOL_GAUGE_MODE", 0);
			          	PlayerPrefs.SetInt("LIFETYPEMODE", 0);
						Application.LoadLevel("tutorial");
					}
					else
						Application.LoadLevel("gameScene");
				}
			}
		}
	}
}
