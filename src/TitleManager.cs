/*
 * Owns the title-screen menus and keeps one TitleBase as the active menu. It starts with the logo,
 * forwards ProcessKey to the active menu each frame, and SetTitleState swaps in another menu and
 * calls its StartTitle.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour
{
    private const int TITLE_STATE_START = 0;

	/* 로직 모듈 */
	public CloudUI				m_cloudUI;

	public TitleDoor			m_door;
	public TitleLogo			m_logo;
	public TitleMainMenu		m_mainMenu;
	public MainMenuMandara		m_mainMandara;
	public CustomizeMain		m_customizeMenu;
	public NewCharacterSelect	m_charSelectMenu;
	public ScoreBoard			m_scoreBoard;
	public TitleOption			m_option;

	/* 타이틀 상태 변수 */
	private TitleBase			m_nowTitleMenu;
	private int					m_titleState = EnvValue.TITLE_LOGO;

	void Awake()
	{
		// Menus that time themselves by frame counts depend on this frame-rate target.
		Application.targetFrameRate = 60;
	}

	void Start ()
	{
		this.m_nowTitleMenu = this.m_logo;
		this.m_nowTitleMenu.StartTitle();

        // Seeds per-run settings in PlayerPrefs every time the title starts, with difficulty set
        // to HARD.
        PlayerPrefs.SetInt( "STAGENUM", 0 );
        PlayerPrefs.SetInt( "BOSSFIGHT", 0 );
        PlayerPrefs.SetInt( "DIFFICULT", (int)DIFFICULT.HARD );
        PlayerPrefs.SetInt( "LIFECOUNT", EnvValue.BASE_LIFE_COUNT );
        PlayerPrefs.SetInt( "BOMBCOUNT", EnvValue.BASE_BOMB_COUNT );
	}
	
	/// <summary>
	/// Unity's object truth test is false for null or destroyed, so no menu is driven then.
	/// </summary>
	void Update ()
	{
		/* 현재 타이틀 메뉴가 있을때만 단지 업데이트를 갱신한다. */
		if(this.m_nowTitleMenu)
			this.m_nowTitleMenu.ProcessKey();
	}

	/// <summary>
	/// A state matching none of these cases leaves the current menu active. A match always calls
	/// StartTitle, even when that menu is already active.
	/// </summary>
	public void SetTitleState(int modeState)
	{
		/* 메인 화면 처리 */
		if(modeState == EnvValue.TITLE_MAIN_MENU)
		{
			this.m_nowTitleMenu = this.m_mainMandara;
			this.m_nowTitleMenu.StartTitle();
		}

		if(modeState == EnvValue.TITLE_CHAR_SELECT)
		{
			this.m_nowTitleMenu = this.m_charSelectMenu;
			this.m_nowTitleMenu.StartTitle();
		}

		if(modeState == EnvValue.TITLE_MAIN_MENU_BACK)
		{
			this.m_nowTitleMenu = this.m_mainMenu;
			this.m_nowTitleMenu.StartTitle();
		}

		/* 세팅 컨트롤러를 보여주는 처리 */
		if(modeState == EnvValue.TITLE_CUSTOMIZE)
		{
			this.m_nowTitleMenu = this.m_customizeMenu;
			this.m_nowTitleMenu.StartTitle();
		}

		/* 랭킹 보드 보여주는 처리 */
		if(modeState == EnvValue.TITLE_SCORE_BOARD)
		{
			this.m_nowTitleMenu = this.m_scoreBoard;
			this.m_nowTitleMenu.StartTitle();
		}

		/* 옵션 모달을 보여주는 처리 */
		if(modeState == EnvValue.TITLE_OPTION)
		{
			this.m_nowTitleMenu = this.m_option;
			this.m_nowTitleMenu.StartTitle();
		}
	}
}
