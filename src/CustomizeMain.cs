/*
 * Runs the three-step customize screen: eight background mandaras appear one by one, six
 * CustomizeMenu objects fan out around them, and the player picks one of two options for soul
 * gauge gain, second soul collection gauge and life type in turn. Start finds the mandaras and
 * spawns the menus, and StartTitle runs ShowCustomizeMenu, which ends by opening ProcessKey to
 * input. ProcessKey writes each choice to PlayerPrefs and rotates the menus one slot per confirmed
 * step through MoveSelectPosition. After the third confirm it runs HideCustomizeMenu, which hands
 * control to character select.
 */
using UnityEngine;
using System.Collections;

public class CustomizeMain : TitleBase {

	const int MAIN_MANDARA_COUNT = 8;
	const int CUSTOMIZE_MENU_COUNT = 6;

	// カスタマイズで決定した項目.
	const int CUSTOMIZE_SELECT_ADD_GAUGE = 0;
	const int CUSTOMIZE_SELECT_SECOND_COLLECTION = 1;
	const int CUSTOMIZE_SELECT_LIFE_TYPE = 2;

	// 操作しているメニュー名.
	const int MENU_NAME_GRAZE = 0;
	const int MENU_NAME_ATTACK = 3;
	const int MENU_NAME_COUNT = 1;
	const int MENU_NAME_HP = 4;
	const int MENU_NAME_GAUGE = 2;
	const int MENU_NAME_BOMB = 5;

	public GameObject m_menuObject;
	public TitleManager m_manager;
	public DirectionObject m_fadeOut;
	public DirectionObject m_titleBg;
	public DirectionObject m_soulColGauge;
	public DirectionObject m_secondSoulCol;
	public DirectionObject m_lifeType;

	/// <summary>
	/// Current step, 0 to 2, used as the row of m_customMenuIndexArray.
	/// </summary>
	int m_nowMenuState;
	/// <summary>
	/// Setting being chosen, one of the CUSTOMIZE_SELECT_* values; it is stepped together with
	/// m_nowMenuState, so both hold the same number.
	/// </summary>
	int m_nowMenuSelect;
	/// <summary>
	/// Input gate for ProcessKey: 0 while the screen is opening or closing, 1 once
	/// ShowCustomizeMenu has laid out the menus.
	/// </summary>
	int m_mandaraMoveState;
	MandaraUnit[] m_mainMandaraArray = new MandaraUnit[MAIN_MANDARA_COUNT];
	CustomizeMenu[] m_customizeMenuArray = new CustomizeMenu[CUSTOMIZE_MENU_COUNT];
	/// <summary>
	/// For each step, the slot each of the six menus moves to; every row is the one above rotated
	/// left by one. Example: in step 0 menu 0 is in slot 0 (left) and menu 3 in slot 3 (right), and
	/// in step 1 menu 5 takes slot 0 while menu 2 takes slot 3, so the two options being chosen
	/// between always face left and right.
	/// </summary>
	int[,] m_customMenuIndexArray = new int[,]{
		{ MENU_NAME_GRAZE, MENU_NAME_COUNT, MENU_NAME_GAUGE, MENU_NAME_ATTACK, MENU_NAME_HP, MENU_NAME_BOMB },
		{ MENU_NAME_COUNT, MENU_NAME_GAUGE, MENU_NAME_ATTACK, MENU_NAME_HP, MENU_NAME_BOMB, MENU_NAME_GRAZE },
		{ MENU_NAME_GAUGE, MENU_NAME_ATTACK, MENU_NAME_HP, MENU_NAME_BOMB, MENU_NAME_GRAZE, MENU_NAME_COUNT} };

	void Start()
	{
		Init();
		// Mandaras are child objects named "1" to "8"; array index i holds child i + 1.
		for( int i = 0; i < MAIN_MANDARA_COUNT; i++ )
		{
			int index = i + 1;
			string indexString = index.ToString();
			m_mainMandaraArray[i] = transform.FindChild(indexString).GetComponent<MandaraUnit>();
		}
		// Each menu is a fresh copy of the m_menuObject prefab; its slot is assigned later through
		// SetMenuInfo and MoveMenuPos.
		for( int i = 0; i < CUSTOMIZE_MENU_COUNT; i++ )
		{
			GameObject objects = (GameObject)Instantiate(m_menuObject);
			m_customizeMenuArray[i] = objects.GetComponent<CustomizeMenu>();
		}
	}

	public override void StartTitle()
	{
		StartCoroutine(ShowCustomizeMenu());
	}

	/// <summary>
	/// Fades out all three captions, then fades in only the one for state, so one caption remains;
	/// a state outside 0 to 2 leaves all three fading out.
	/// </summary>
	void ShowTopMenu(int state)
	{
		m_soulColGauge.StartAlpha(false, 0.1F);
		m_secondSoulCol.StartAlpha(false, 0.1F);
		m_lifeType.StartAlpha(false, 0.1F);
		switch( state )
		{
		case CUSTOMIZE_SELECT_ADD_GAUGE:
			m_soulColGauge.StartAlpha(true, 0.02F);
			break;
		case CUSTOMIZE_SELECT_SECOND_COLLECTION:
			m_secondSoulCol.StartAlpha(true, 0.02F);
			break;
		case CUSTOMIZE_SELECT_LIFE_TYPE:
			m_lifeType.StartAlpha(true, 0.02F);
			break;
		}
	}

	public override void ProcessKey()
	{
		if( m_mandaraMoveState == 0 )
		{
			// まだ初期化が終わってないので、処理スキップ.
			return;
		}
		// Menu 0 stands in for all six, because MoveSelectPosition starts every menu moving in one
		// loop at the same speed.
		if( m_customizeMenuArray[0].IsMove() )
		{
			// 動いているメニューがあるので、スキップ.
			return;
		}
		m_keyControl.CheckNeutralAxis();
		// Up or right highlights the right-slot option and saves mode 1; down or left highlights
		// the left-slot option and saves mode 0. The menu pairs for steps 0, 1 and 2 are 0/3, 5/2
		// and 4/1, matching the slots in m_customMenuIndexArray.
		if ( m_keyControl.GetUpKey() ||
		    m_keyControl.GetRightKey())
		{
			switch( m_nowMenuSelect )
			{
			case 0:
				m_customizeMenuArray[3].SelectMenu(true);
				m_customizeMenuArray[0].SelectMenu(false);
				PlayerPrefs.SetInt("SOULGAUGEMODE", 1);
				break;
			case 1:
				m_customizeMenuArray[2].SelectMenu(true);
				m_customizeMenuArray[5].SelectMenu(false);
				PlayerPrefs.SetInt("SECOND_SOULCOL_GAUGE_MODE", 1);
				break;
			case 2:
				m_customizeMenuArray[1].SelectMenu(true);
				m_customizeMenuArray[4].SelectMenu(false);
				PlayerPrefs.SetInt("LIFETYPEMODE", 1);
				break;
			}
			sfx.PlayFxSound ((int)TITLE_SOUND.SELECT);
		}
		if ( m_keyControl.GetDownKey() ||
		    m_keyControl.GetLeftKey())
		{
			switch( m_nowMenuSelect )
			{
			case 0:
				m_customizeMenuArray[3].SelectMenu(false);
				m_customizeMenuArray[0].SelectMenu(true);
				PlayerPrefs.SetInt("SOULGAUGEMODE", 0);
				break;
			case 1:
				m_customizeMenuArray[2].SelectMenu(false);
				m_customizeMenuArray[5].SelectMenu(true);
				PlayerPrefs.SetInt("SECOND_SOULCOL_GAUGE_MODE", 0);
				break;
			case 2:
				m_customizeMenuArray[1].SelectMenu(false);
				m_customizeMenuArray[4].SelectMenu(true);
				PlayerPrefs.SetInt("LIFETYPEMODE", 0);
				break;
			}
			sfx.PlayFxSound ((int)TITLE_SOUND.SELECT);
		}
		if( m_keyControl.GetCancelKey() )
		{
			// Going back from step 0 clamps the step and returns early with no sound or movement.
			// Otherwise the menus and mandaras rotate back one step, and the earlier choice stays
			// in PlayerPrefs while MoveSelectPosition highlights that step's mode-0 option.
			m_nowMenuState--;
			if( m_nowMenuState < 0 )
			{
				m_nowMenuState = 0;
				return;
			}
			m_nowMenuSelect--;
			MoveSelectPosition();
			sfx.PlayFxSound ((int)TITLE_SOUND.CANCEl);
			for( int i = 0; i < MAIN_MANDARA_COUNT; i++ )
			{
				m_mainMandaraArray[i].MoveMenu(false);
			}
		}
		if( m_keyControl.GetSelectKey() )
		{
			// The choice is saved before the counters advance, because SelectCustomizeInfo reads
			// m_nowMenuSelect.
			SelectCustomizeInfo();
			m_nowMenuState++;
			sfx.PlayFxSound ((int)TITLE_SOUND.RELEASE);
			// After the third confirm, resetting m_mandaraMoveState closes off input, the step
			// stays clamped at 2 and the closing animation takes over.
			if( m_nowMenuState > 2 )
			{
				m_mandaraMoveState = 0;
				m_nowMenuState = 2;
				StartCoroutine(HideCustomizeMenu());
				return;
			}
			m_nowMenuSelect++;
			MoveSelectPosition();
			for( int i = 0; i < MAIN_MANDARA_COUNT; i++ )
			{
				m_mainMandaraArray[i].MoveMenu(true);
			}
		}
	}

	/**
	 * 選択されているカスタマイズ項目を保存する.
	 */
	void SelectCustomizeInfo()
	{
		// Derives the mode from whether the step's left-slot menu (0, 5 or 4) is highlighted:
		// highlighted gives 0, otherwise 1.
		switch( m_nowMenuSelect )
		{
		case CUSTOMIZE_SELECT_ADD_GAUGE:
			if(m_customizeMenuArray[0].IsSelect())
			{
				PlayerPrefs.SetInt("SOULGAUGEMODE", 0);
			}
			else
			{
				PlayerPrefs.SetInt("SOULGAUGEMODE", 1);
			}
			break;
		case CUSTOMIZE_SELECT_SECOND_COLLECTION:
			if(m_customizeMenuArray[5].IsSelect())
			{
				PlayerPrefs.SetInt("SECOND_SOULCOL_GAUGE_MODE", 0);
			}
			else
			{
				PlayerPrefs.SetInt("SECOND_SOULCOL_GAUGE_MODE", 1);
			}
			break;
		case CUSTOMIZE_SELECT_LIFE_TYPE:
			if(m_customizeMenuArray[4].IsSelect())
			{
				PlayerPrefs.SetInt("LIFETYPEMODE", 0);
			}
			else
			{
				PlayerPrefs.SetInt("LIFETYPEMODE", 1);
			}
			break;
		}
	}

	/// <summary>
	/// Fades the life-type caption and background and hides all menus at once. It then hides the
	/// eight mandaras from last to first, one each frame in which more than 0.005 s has passed
	/// since the previous one.
	/// </summary>
	IEnumerator HideCustomizeMenu()
	{
		bool isLoop = true;
		float startTime = Time.time;
		int mandaraIndex = 0;
		m_lifeType.StartAlpha(false, 0.1F);
		m_titleBg.StartAlpha(false, 0.01F);
		for( int j = 0; j < CUSTOMIZE_MENU_COUNT; j++ )
		{
			m_customizeMenuArray[j].VisibleMenu(false);
		}
		while( isLoop )
		{
			yield return null;
			if( startTime + 0.005F < Time.time )
			{
				mandaraIndex++;
				// mandaraIndex runs from 1 to 8, so this walks array indices 7 down to 0.
				m_mainMandaraArray[MAIN_MANDARA_COUNT - mandaraIndex].HideMandara(true);
				startTime = Time.time;
				// The screen fades and the title manager switches to character select only after
				// the last mandara is hidden.
				if( mandaraIndex == MAIN_MANDARA_COUNT )
				{
					isLoop = false;
					m_fadeOut.StartAlpha(false, 0.01F);
					m_manager.SetTitleState(EnvValue.TITLE_CHAR_SELECT);
				}
			}
		}
	}

	/// <summary>
	/// Sends every menu to its slot for the current step and clears all highlights, then highlights
	/// that step's left-slot option and shows its caption.
	/// </summary>
	void MoveSelectPosition()
	{
		for( int i = 0; i < CUSTOMIZE_MENU_COUNT; i++ )
		{
			m_customizeMenuArray[i].MoveMenuPos(m_customMenuIndexArray[m_nowMenuState, i]);
			m_customizeMenuArray[i].SelectMenu(false);
		}
		switch( m_nowMenuSelect )
		{
		case CUSTOMIZE_SELECT_ADD_GAUGE:
			// 魂ゲージの量の加算タイプ.
			m_customizeMenuArray[CUSTOMIZE_SELECT_ADD_GAUGE].SelectMenu(true);
			break;
		case CUSTOMIZE_SELECT_SECOND_COLLECTION:
			m_customizeMenuArray[5].SelectMenu(true);
			break;
		case CUSTOMIZE_SELECT_LIFE_TYPE:
			m_customizeMenuArray[4].SelectMenu(true);
			break;
		}
		ShowTopMenu(m_nowMenuSelect);
	}

	/// <summary>
	/// Resets the step, the selection and the input gate and sets every mandara's z to 0. It then
	/// shows one mandara each time more than 0.1 s has passed, makes the menus visible after all
	/// eight, and more than 0.2 s later assigns their slots and opens input.
	/// </summary>
	IEnumerator ShowCustomizeMenu()
	{
		bool isLoop = true;
		float startTime = Time.time;
		int mandaraIndex = 0;
		int showState = 0;
		m_titleBg.StartAlpha(true, 0.01F);
		m_nowMenuState = 0;
		m_nowMenuSelect = 0;
		m_mandaraMoveState = 0;
		for( int j = 0; j < MAIN_MANDARA_COUNT; j++ )
		{
			m_mainMandaraArray[j].transform.position = new Vector3(m_mainMandaraArray[j].transform.position.x,
			                                                       m_mainMandaraArray[j].transform.position.y,
			                                                       0F);
		}
		while( isLoop )
		{
			yield return null;
			if( showState == 0 && startTime + 0.1F < Time.time )
			{
				m_mainMandaraArray[mandaraIndex].ShowMandara();
				startTime = Time.time;
				mandaraIndex++;
				if( mandaraIndex == MAIN_MANDARA_COUNT )
				{
					showState++;
					for( int j = 0; j < CUSTOMIZE_MENU_COUNT; j++ )
					{
						m_customizeMenuArray[j].VisibleMenu(true);
					}
				}
			}
			if (showState == 1 && startTime + 0.2F < Time.time)
			{
				for( int j = 0; j < CUSTOMIZE_MENU_COUNT; j++ )
				{
					// This has to run before each menu's own show loop finishes (seven steps of
					// over 0.1 s each), because that loop moves the menu to its stored index,
					// which is -1 until it is set here.
					m_customizeMenuArray[j].SetMenuInfo(m_customMenuIndexArray[m_nowMenuState, j]);
				}
				m_soulColGauge.StartAlpha(true, 0.05F);
				m_customizeMenuArray[CUSTOMIZE_SELECT_ADD_GAUGE].SelectMenu(true);
				// The gate opens last, so ProcessKey stays idle until the layout and the first
				// highlight are in place.
				m_mandaraMoveState = 1;
				isLoop = false;
			}
		}
	}
}
