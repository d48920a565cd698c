/*
 * Runs a three-level title menu (main, mode select, difficulty) shown as seven background rings
 * and five spawned MandaraMenu items that sit in fixed slots. StartTitle reveals the rings and
 * then places the items, and ProcessKey accepts input only after a short wait. Arrow keys animate
 * every item one slot and then relabel them from the start-array row picked by m_menuIndex, so
 * item SELECT_MENU_INDEX always holds the current choice. Confirming either builds the next level
 * through NextMenuStep or hides everything and hands TitleManager a state chosen from m_gameMode.
 */
using UnityEngine;
using System.Collections;

public class MainMenuMandara : TitleBase {

	const int MAIN_MANDARA_COUNT	= 7;
	const int MENU_MANDARA_COUNT	= 5;
	const int TITLE_COUNT			= 3;

	const int MANDARA_STATE_NONE	= 0;
	const int MANDARA_STATE_SHOW	= 1;

	//UI上の各タイトルメニューの状態
	const int MENU_TYPE_MAIN		= 0;
	const int MENU_TYPE_MODE_SELECT	= 1;
	const int MENU_TYPE_DIFFICULT	= 2;

	//セレクトボタンの位置
	const int SELECT_MENU_INDEX		= 2;

	//メニューのメッセージにつながるindex
	const int MENU_TEXT_GAMESTART	= 0;
	const int MENU_TEXT_OPTION		= 1;
	const int MENU_TEXT_QUIT		= 2;
	const int MENU_TEXT_ARCADE		= 3;
	const int MENU_TEXT_BOSSRUSH	= 4;
	const int MENU_TEXT_CUSTOMIZE	= 5;

	const int MENU_TEXT_NORMAL		= 6;
	const int MENU_TEXT_EASY		= 7;
	const int MENU_TEXT_HARD		= 8;

	//ゲームモード
	const int GAME_MODE_NORMAL		= 0;
	const int GAME_MODE_BOSS		= 1;
	const int GAME_MODE_CUSTOMIZE	= 2;
	const int GAME_MODE_OPTION		= 4;
	const int GAME_MODE_SCORE		= 5;

	public GameObject		m_menuMandaraObject;
	public DirectionObject	m_fadeOut;
    public TitleManager     m_manager;
    public SteamScript		m_steam;

	/// <summary>
	/// Row r is the label layout for m_menuIndex r at the main level, where column i is the label
	/// of item i. Row 0 puts label 0 in slot 2, row 1 puts 3 there and row 3 puts 1. There must be
	/// more rows than m_moveMenuMaxNum (3).
	/// </summary>
	int[,]	m_mainMenuStartArray = new int[,]
	{
		{ 2, 1, 0, 3, 2},
		{ 1, 0, 3, 2, 1},
		{ 0, 3, 2, 1, 0},
		{ 3, 2, 1, 0, 3},
	};

	/// <summary>
	/// Layout for the mode and difficulty levels: three labels cycling through three rows, matching
	/// m_moveMenuMaxNum of 2.
	/// </summary>
	int[,]	m_modeMenuStartArray = new int[,]
	{
		{ 2, 1, 0, 2, 1},
		{ 1, 0, 2, 1, 0},
		{ 0, 2, 1, 0, 2},
	};

	MandaraUnit[]	m_mainMandaraArray = new MandaraUnit[MAIN_MANDARA_COUNT];
	MandaraMenu[]	m_menuMandara = new MandaraMenu[MENU_MANDARA_COUNT];

	int		m_menuIndex;
	/// <summary>
	/// ProcessKey ignores all input while this is MANDARA_STATE_NONE, which covers every show,
	/// rebuild and hide sequence.
	/// </summary>
	int		m_mandaraState;
	int		m_menuType;

	int		m_selectedMenu = 3; //固定のメニューアイテム

	/// <summary>
	/// Highest m_menuIndex: 3 at the main level (four labels), 2 below it.
	/// </summary>
	int		m_moveMenuMaxNum = 4;

	DirectionObject[]	m_menuTitle = new DirectionObject[TITLE_COUNT];

	/// <summary>
	/// Read by HideMandara to choose the next title state. Choosing a difficulty does not change
	/// it, so the mode picked one level earlier decides.
	/// </summary>
	int		m_gameMode;

	/// <summary>
	/// Finds rings "1" to "7" and titles "Menu0" to "Menu2" among the children, spawns the first
	/// items and resets the run values in PlayerPrefs. HIGHSCORE and SCORE are set to "0" only
	/// while no high score string is stored.
	/// </summary>
	void Start () 
	{
		Init();

		for( int i = 0; i < MAIN_MANDARA_COUNT; i++ )
		{
			string txt = (i+1).ToString();
			m_mainMandaraArray[i] = transform.FindChild( txt ).GetComponent<MandaraUnit>();
		}

		//壁紙のタイトル
		for( int i = 0; i < TITLE_COUNT; i++ )
		{
			string txt = "Menu" + i.ToString();
			m_menuTitle[i] = transform.FindChild( txt ).GetComponent<DirectionObject>();
		}

		SpawnMenu();

		PlayerPrefs.SetInt( "BOSSFIGHT", 0 );
		PlayerPrefs.SetInt( "LIFECOUNT", EnvValue.BASE_LIFE_COUNT );
		PlayerPrefs.SetInt( "BOMBCOUNT", EnvValue.BASE_BOMB_COUNT );
		PlayerPrefs.SetInt( "DIFFICULT", (int)DIFFICULT.NORMAL );
		PlayerPrefs.SetInt( "GAMEOVER", 0 );
		PlayerPrefs.SetInt( "SOULGAUGEMODE", 0 );
		PlayerPrefs.SetInt( "SECOND_SOULCOL_GAUGE_MODE", 0 );
		PlayerPrefs.SetInt( "LIFETYPEMODE", 0 );

		PlayerPrefs.SetString( "SCOREITEMCOUNTALL", "0" );
		PlayerPrefs.SetInt( "SCOREITEMCOUNT", 0 );	

		string highScore = PlayerPrefs.GetString( "HIGHSCORE" );
		if( highScore.Length <= 0 )
		{
			PlayerPrefs.SetString( "HIGHSCORE", "0" );
			PlayerPrefs.SetString( "SCORE", "0" );
		}

	}

	/// <summary>
	/// Starts hiding every title, then shows the one at index state. A negative state, as
	/// HideMandara passes, leaves them all hiding.
	/// </summary>
	void ShowMainTitle( int state )
	{
		//全部消す
		for( int i = 0; i < TITLE_COUNT; i++ )
		{
			m_menuTitle[i].StartAlpha( false, 0.02f );
		}

		if( state < 0 )
		{
			return;
		}

		m_menuTitle[state].StartAlpha( true, 0.01f, false );
	}

	/// <summary>
	/// Overwrites the five references with new instances without touching the old ones, so
	/// NextMenuStep first tells those to hide and destroy themselves.
	/// </summary>
	void SpawnMenu()
	{
		for( int i = 0; i < MENU_MANDARA_COUNT; i++ )
		{
			GameObject obj = Instantiate( m_menuMandaraObject ) as GameObject;
			m_menuMandara[i] = obj.GetComponent<MandaraMenu>();
		}
	}

	public override void StartTitle()
	{
		m_menuIndex		= 0;
		m_mandaraState	= MANDARA_STATE_NONE;
		m_menuType 		= MENU_TYPE_MAIN;
		m_moveMenuMaxNum 		= 3;

		m_fadeOut.StartAlpha( true, 0.05f );

		StartCoroutine( ShowMandara() );
	}
	
	public override void ProcessKey()
	{
		if( m_mandaraState == MANDARA_STATE_NONE )
		{
			return;
		}

		// Waits until every item has finished its slot move, so that a step never starts in the
		// middle of another.
		for( int i = 0; i < MENU_MANDARA_COUNT; i++ )
		{
			if( m_menuMandara[i].IsMove() == true )
			{
				return;
			}
		}


		m_keyControl.CheckNeutralAxis();
		
		// Goes to the previous row and wraps from 0 to m_moveMenuMaxNum; with max 3, row 0 becomes
		// 3.
		if( m_keyControl.GetDownKey() == true || m_keyControl.GetLeftKey() == true )
		{
			m_menuIndex--;
			if( m_menuIndex < 0 )
			{
				m_menuIndex = m_moveMenuMaxNum;
			}
			
			for( int i = 0; i < MENU_MANDARA_COUNT; i++ )
			{
				m_menuMandara[i].MenuDown();
			}
			
			MoveMenu();
		}
		else if( m_keyControl.GetUpKey() == true || m_keyControl.GetRightKey() == true )
		{
			m_menuIndex++;
			if( m_menuIndex > m_moveMenuMaxNum )
			{
				m_menuIndex = 0;
			}
			
			for( int i = 0; i < MENU_MANDARA_COUNT; i++ )
			{
				m_menuMandara[i].MenuUp();
			}
			
			MoveMenu( true );
		}
		else if( m_keyControl.GetSelectKey() == true )
		{
			// The item in slot 2 carries the label id that SetSelectMenu switches on.
			m_selectedMenu = m_menuMandara[SELECT_MENU_INDEX].GetMenuState();

			if( SetSelectMenu( m_selectedMenu ) == false )
			{
				return;
			}	

			// The level is raised before the checks below, so a value above MENU_TYPE_DIFFICULT
			// means a difficulty was just confirmed. Here the level is always above main, so the
			// max becomes 2.
			m_menuType++;
			m_menuIndex = 0;

			sfx.PlayFxSound( (int)TITLE_SOUND.RELEASE );

			if( m_menuType == MENU_TYPE_MAIN )
			{
				m_moveMenuMaxNum = 3;
			}
			else
			{
				m_moveMenuMaxNum = 2;
			}

			//難易度選択か、ゲーム設定が決まった？
			if( m_menuType > MENU_TYPE_DIFFICULT ||
				m_selectedMenu == 1 ||
				m_selectedMenu == 2 )
			{
				// Labels 1 (score board) and 2 (option) leave straight from the main level, as a
				// confirmed difficulty does. Every other label builds the next level.
				m_mandaraState = MANDARA_STATE_NONE;
				StartCoroutine( HideMandara() );
			}
			else
			{
				StartCoroutine( NextMenuStep() );
			}
		}
		else if( m_keyControl.GetCancelKey() == true )
		{
			//トップメニューでは戻らない
			if( m_menuType <= MENU_TYPE_MAIN )
			{
				// At the main level, cancel does nothing apart from keeping the level at main.
				m_menuType = MENU_TYPE_MAIN;
				return;
			}

			// Goes back one level and rebuilds its items from row 0.
			m_menuType--;
			m_menuIndex = 0;
			
			if( m_menuType == MENU_TYPE_MAIN )
			{
				m_moveMenuMaxNum = 3;
			}
			else
			{
				m_moveMenuMaxNum = 2;
			}
			
            sfx.PlayFxSound((int)TITLE_SOUND.CANCEl);
		    StartCoroutine( NextMenuStep() );
		}
	}

	/// <summary>
	/// Maps a label id from MandaraMenu.GetMenuState (0-3 main, 4-6 mode, 7-9 difficulty) to
	/// m_gameMode or a stored difficulty. Label 0 and unknown ids fall to default and return true.
	/// Only quit returns false.
	/// </summary>
	bool SetSelectMenu( int menuIndex )
	{
		switch( menuIndex )
		{
			case	5:		//ボスラッシュ
				m_gameMode = GAME_MODE_BOSS;
				PlayerPrefs.SetInt( "GAMEMODE", GAME_MODE_BOSS );
				break;
			case	2:		//オプション
				m_gameMode = GAME_MODE_OPTION;
				break;
			case	1:		//スコアボード
                m_gameMode = GAME_MODE_SCORE;
                break;
			case	6:		//カスタマイズ
				m_gameMode = GAME_MODE_CUSTOMIZE;
				PlayerPrefs.SetInt( "GAMEMODE", GAME_MODE_CUSTOMIZE );
				break;
			case	7:		//ノーマル
				PlayerPrefs.SetInt( "DIFFICULT", (int)DIFFICULT.NORMAL );
				break;
			case	8:		//イージー
				PlayerPrefs.SetInt( "DIFFICULT", (int)DIFFICULT.EASY );
				break;
			case	9:		//ハード
				PlayerPrefs.SetInt( "DIFFICULT", (int)DIFFICULT.HARD );
				break;
			case	4:		//アーケード
				m_gameMode = GAME_MODE_NORMAL;
				PlayerPrefs.SetInt( "GAMEMODE", GAME_MODE_NORMAL );
				break;
			case	3:		//終了
				Steamworks.SteamAPI.Shutdown();
				Application.Quit();
				return false;

            default:
                break;
		}

        return true;
	}

	//次のメニューへ行くよ
	IEnumerator NextMenuStep()
	{
		// Blocks input, has the current items hide and destroy themselves, spawns the next five at
		// once, and about one second later shows the level already held in m_menuType.
		m_mandaraState = MANDARA_STATE_NONE;
	
		for( int i = 0; i < MENU_MANDARA_COUNT; i++ )
		{
			m_menuMandara[i].HideMenu( true );
		}

		bool isLoop = true;
		float startTime = Time.time;

		//新しい曼荼羅生成
		SpawnMenu();

		while( isLoop == true )
		{
			yield return null;

			if( startTime + 1.0f < Time.time )
			{
				StartCoroutine( ShowMandara( m_menuType ) );
				isLoop = false;
			}
		}
	}


	//曼荼羅全体を表示させる
	IEnumerator ShowMandara( int menuType = MENU_TYPE_MAIN )
	{
		// Shows one ring every 0.1 s and, after the seventh, gives item i label StartArray[0,i]
		// and slot i, which puts item 2 in the select slot. m_menuType is assigned here too, so
		// the default argument resets to the main level.
		bool isLoop = true;
		float startTime = Time.time;
		int mandaraIndex = 0;

		//すべてを消して対象のものを出す、トップメニューを出すこともできる
		m_menuType = menuType;
		ShowMainTitle( menuType );

		while( isLoop == true )
		{
			yield return null;

			if( startTime + 0.1f < Time.time )
			{
				m_mainMandaraArray[mandaraIndex].ShowMandara();
				startTime = Time.time;
				mandaraIndex++;

				if( mandaraIndex == MAIN_MANDARA_COUNT )
				{
					for( int i = 0; i < MENU_MANDARA_COUNT; i++ )
					{
						m_menuMandara[i].ShowMenu();

						if( m_menuType == MENU_TYPE_MAIN )
						{
							m_menuMandara[i].SetMenuInfo( m_menuType, m_mainMenuStartArray[0,i] );
						}
						else
						{
							m_menuMandara[i].SetMenuInfo( m_menuType, m_modeMenuStartArray[0,i] );
						}

						m_menuMandara[i].SetMenuIndex( i, true );
					}

					StartCoroutine( ChangeShowStateWaitCoroutine() );
					isLoop = false;
				}
			}
		}
	}

	//表示待ち
	IEnumerator ChangeShowStateWaitCoroutine()
	{
		// Unblocks input 0.5 s after the items are placed.
		float nowTime = Time.time;
		bool isLoop = true;
		
		while( isLoop == true )
		{
			yield return null;

			if( nowTime + 0.5f < Time.time )
			{
				m_mandaraState = MANDARA_STATE_SHOW;
				isLoop = false;
			}
		}
	}

	/// <summary>
	/// Starts the spin burst on all seven rings and plays the select sound. CheckMove then relabels
	/// the items.
	/// </summary>
	void MoveMenu( bool isTurnLeft = false )
	{
		for( int i = 0; i < MAIN_MANDARA_COUNT; i++ )
		{
			m_mainMandaraArray[i].MoveMenu( isTurnLeft );
		}

		sfx.PlayFxSound( (int)TITLE_SOUND.SELECT );

		StartCoroutine( CheckMove() );
	}

	/// <summary>
	/// Once item 2 stops moving, every item is relabelled from row m_menuIndex. The items have
	/// snapped back to their own slots, so only the labels seem to shift. For example, pressing up
	/// from row 0 of the main level selects row 1, which shows label 3 in slot 2.
	/// </summary>
	IEnumerator CheckMove()
	{
		bool isLoop = true;

		while( isLoop == true )
		{
			yield return null;

			bool isEnd = m_menuMandara[SELECT_MENU_INDEX].IsMove();

			//固定の1つの状態を継続して確認する
			if( isEnd == false )
			{
				//固定の要素番号
				for( int i = 0; i < MENU_MANDARA_COUNT; i++ )
				{
					if( m_menuType == MENU_TYPE_MAIN )
					{
						m_menuMandara[i].SetMenuInfo( m_menuType, m_mainMenuStartArray[m_menuIndex,i] );
					}
					else
					{
						m_menuMandara[i].SetMenuInfo( m_menuType, m_modeMenuStartArray[m_menuIndex,i] );
					}
				}

				isLoop = false;
			}
		}
	}

	//タイトルメニュー曼荼羅を消していく
	IEnumerator HideMandara()
	{
		// Hides the titles and items, then hides rings 6 down to 0, one every 0.1 s, and then
		// branches on m_gameMode. Customize changes state without starting the m_fadeOut fade, and
		// normal and boss rush both go to character select.
		bool isLoop = true;
		float startTime = Time.time;
		int mandaraIndex = 0;

		//タイトルを消す
		ShowMainTitle( -1 );

		for( int i = 0; i < MENU_MANDARA_COUNT; i++ )
		{
			m_menuMandara[i].HideMenu();
		}

		while( isLoop == true )
		{
			yield return null;


			if( startTime + 0.1f < Time.time )
			{
				mandaraIndex++;
				m_mainMandaraArray[MAIN_MANDARA_COUNT-mandaraIndex].HideMandara();
				startTime = Time.time;

				if( mandaraIndex == MAIN_MANDARA_COUNT )
				{
					m_mandaraState = MANDARA_STATE_NONE;
					isLoop = false;

					switch( m_gameMode )
					{
						case	GAME_MODE_NORMAL:

							m_fadeOut.StartAlpha( false, 0.1f );
							m_manager.SetTitleState( EnvValue.TITLE_CHAR_SELECT );

							break;

						 //カスタマイズに移行まで言ったら。。
						case	GAME_MODE_CUSTOMIZE:

							m_manager.SetTitleState( EnvValue.TITLE_CUSTOMIZE );
							break;

						case	GAME_MODE_BOSS:

							m_fadeOut.StartAlpha( false, 0.1f );
							m_manager.SetTitleState( EnvValue.TITLE_CHAR_SELECT );
							break;

						case	GAME_MODE_OPTION:
							m_fadeOut.StartAlpha( false, 0.1f );
							m_manager.SetTitleState( EnvValue.TITLE_OPTION );
							break;
						case	GAME_MODE_SCORE:
							m_fadeOut.StartAlpha( false, 0.1f );
							m_manager.SetTitleState( EnvValue.TITLE_SCORE_BOARD );
							break;
	
					}
					
				}
			}
		}
	}
	
}
