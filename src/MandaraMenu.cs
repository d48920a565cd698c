/*
 * One menu item made of six rings and ten text labels, of which SetMenuInfo keeps a single label
 * active. SetMenuIndex sends the item toward one of five slot positions. After any placement
 * except the first, it snaps the item back to its old position, scale and slot when the move ends,
 * so the caller shifts labels rather than objects. ShowMenu and HideMenu reveal or remove the
 * rings in sequence and can destroy the item.
 */
using UnityEngine;
using System.Collections;

public class MandaraMenu : MonoBehaviour {

	const int MAIN_MANDARA_COUNT = 6;

	const int MANDARA_STATE_NONE	= 0;
	const int MANDARA_STATE_SHOW	= 1;

	//乱数設定上のメニューのポジション
	const int MENU_TYPE_TOP		= 0;
	const int MENU_TYPE_UP		= 1;
	const int MENU_TYPE_SELECT	= 2;
	const int MENU_TYPE_DOWN	= 3;
	const int MENU_TYPE_BOTTOM	= 4;

	const int MENU_INFO_MAIN		= 0;
	const int MENU_INFO_MODE		= 1;
	const int MENU_INFO_DIFFICULT	= 2;

	const int MENU_LIST			= 10;

	//メニューのメッセージにつながるindex
	const int MENU_TEXT_GAMESTART	= 0;
	const int MENU_TEXT_SCOREBOARD	= 1;
	const int MENU_TEXT_OPTION		= 2;
	const int MENU_TEXT_QUIT		= 3;
	const int MENU_TEXT_ARCADE		= 4;
	const int MENU_TEXT_BOSSRUSH	= 5;
	const int MENU_TEXT_CUSTOMIZE	= 6;
	
	const int MENU_TEXT_NORMAL		= 7;
	const int MENU_TEXT_EASY		= 8;
	const int MENU_TEXT_HARD		= 9;
	
	/// <summary>
	/// Mover on this same object; IsMove reports its state and MainMenuMandara waits on it.
	/// </summary>
	DirectionObject m_mover;

	MandaraUnit[]	m_menuMandaraArray = new MandaraUnit[MAIN_MANDARA_COUNT];
	DirectionObject[]	m_menuListArray = new DirectionObject[MENU_LIST];

	Vector3	m_posVec;
	Vector3	m_beforePosVec;
	Vector3	m_beforeScale;


	int		m_mandaraState;
	/// <summary>
	/// Current slot, from 0 (top) to 4 (bottom). SetMenuIndex wraps it and BackPositionCoroutine
	/// restores it.
	/// </summary>
	int		m_menuPosState;
	int		m_menuBeforeState;
	bool	m_isSizeTransEnd;

	/// <summary>
	/// Label index last activated by SetMenuInfo, -1 until the first call.
	/// </summary>
	int		m_menuState = -1;
	int		m_menuType = -1;

	/// <summary>
	/// Finds rings "0" to "5" and labels "Menu0" to "Menu9" among the children.
	/// </summary>
	void Start () 
	{
		for( int i = 0; i < MAIN_MANDARA_COUNT; i++ )
		{
			string txt = i.ToString();
			m_menuMandaraArray[i] = transform.FindChild( txt ).GetComponent<MandaraUnit>();
		}

		for( int i = 0; i < MENU_LIST; i++ )
		{
			string txt = "Menu" + i.ToString();
			m_menuListArray[i] = transform.FindChild( txt ).GetComponent<DirectionObject>();
		}

		m_mover = this.GetComponent<DirectionObject>();
	}

	public void ShowMenu()
	{
		StartCoroutine( ShowMandara() );
	}

	public void HideMenu( bool isDestroy = false )
	{
		StartCoroutine( HideMandaraCoroutine( isDestroy ) );
	}


	/// <summary>
	/// Moves to the slot above; SetMenuIndex wraps -1 to 4.
	/// </summary>
	public void MenuUp()
	{
		m_menuBeforeState = m_menuPosState;
		m_menuPosState--;
		SetMenuIndex( m_menuPosState );
	}
	
	public void MenuDown()
	{
		m_menuBeforeState = m_menuPosState;
		m_menuPosState++;
		SetMenuIndex( m_menuPosState );
	}

	public bool IsMove()
	{
		return m_mover.IsMove();
	}

	/// <summary>
	/// Adds a per-level offset (0, 4, 7) to turn a level-local number into one of the ten labels.
	/// Level 1 with state 2 gives label 6, and level 2 with state 0 gives 7. Level values above 2
	/// add nothing.
	/// </summary>
	public void SetMenuInfo( int menuType, int menuState )
	{
		HideMenuList();

		int add = 0;
		switch( menuType )
		{
			case	MENU_TYPE_TOP:
				add = MENU_INFO_MAIN;
				break;
			case	MENU_TYPE_UP:
				add = 4;
				break;
			case	MENU_TYPE_SELECT:
				add = 7;
				break;
		}

		menuState += add;

		m_menuListArray[menuState].gameObject.SetActive( true );

		m_menuState = menuState;
	}

	public int GetMenuState()
	{
		return m_menuState;
	}

	//メニュー項目を全部消す
	void HideMenuList()
	{
		for( int i = 0; i < MENU_LIST; i++ )
		{
			m_menuListArray[i].gameObject.SetActive( false );
		}
	}
	

	/// <summary>
	/// Wraps state into 0..4, picks that slot's target and hides ring 0 before moving.
	/// m_beforePosVec and m_beforeScale hold what BackPositionCoroutine puts back.
	/// </summary>
	public void SetMenuIndex( int state, bool isFirstSetting = false )
	{
		if( state > MENU_TYPE_BOTTOM )
		{
			state = MENU_TYPE_TOP;
		}
		if( state < MENU_TYPE_TOP )
		{
			state = MENU_TYPE_BOTTOM;
		}
			m_menuPosState = state;

		switch( state )
		{
			case MENU_TYPE_TOP:
				m_posVec.x = -5.01f;
				m_posVec.y = 7.93f;
				break;
			
			case MENU_TYPE_UP:
				m_posVec.x = -1.36f;
				m_posVec.y = 4.57f;
				break;
			
			case MENU_TYPE_SELECT:
				m_posVec.x = 0.43f;
				m_posVec.y = 0.22f;
				break;
			
			case MENU_TYPE_DOWN:
				m_posVec.x = 0.10f;
				m_posVec.y = -(4.56f - 0.28f);
				break;
			
			case MENU_TYPE_BOTTOM:
				m_posVec.x = -3.43f;
				m_posVec.y = -8.17f;
				break;
		}

		//黄色吸出し口は消す
		m_menuMandaraArray[0].gameObject.SetActive( false );

		m_beforePosVec = transform.position;

		float moveTime = 0.04f;

		//下から上へ移動するとき、上下逆さに回転させて戻るため瞬間移動させる
		if( m_menuBeforeState == MENU_TYPE_BOTTOM && state == MENU_TYPE_TOP )
		{
			// Both wrap directions pass 1.0f instead of moveTime.
			m_mover.StartMove( m_posVec, 1.0f, false );
		}
		else if( m_menuBeforeState == MENU_TYPE_TOP && state == MENU_TYPE_BOTTOM )
		{
			m_mover.StartMove( m_posVec, 1.0f, false );
		}
		else
		{
			if( isFirstSetting == false )
			{
				m_mover.StartMove( m_posVec, moveTime, false );
			}
			else
			{
				m_mover.StartMove( m_posVec, 0.1f, false );
			}
		}

		//ポジションは一時的に戻しておいて
		if( isFirstSetting == false )
		{
			// A normal step plays the move and then undoes it. A first placement sets ring 0 and
			// the scale directly: 1.0 in the select slot and 0.85 elsewhere.
			StartCoroutine( BackPositionCoroutine() );
		}
		else
		{
			if( m_menuPosState == MENU_TYPE_SELECT )
			{
				m_menuMandaraArray[0].gameObject.SetActive( true );
			}

			if( m_menuPosState == MENU_TYPE_SELECT )
			{
				transform.localScale = new Vector3( 1.0f, 1.0f, 0 );
			}
			else
			{
				transform.localScale = new Vector3( 0.85f, 0.85f, 0 );
			}
		}

		m_beforeScale = transform.localScale;
		StartCoroutine( ScaleCoroutine() );
	}

	//ポジションも戻しておかないとまずい（戻すのがくそだるい。。）
	IEnumerator BackPositionCoroutine()
	{
		// When the move ends, restores position, scale and slot. Ring 0 returns only if the item
		// was in the select slot before the step.
		bool	isLoop = true;
		while( isLoop == true )
		{
			yield return null;

			if( m_mover.IsMove() == false )
			{
				if( m_menuBeforeState == MENU_TYPE_SELECT )
				{
					m_menuMandaraArray[0].gameObject.SetActive( true );
				}

				transform.position = m_beforePosVec;
				transform.localScale = m_beforeScale;
				m_menuPosState = m_menuBeforeState;

				m_isSizeTransEnd = false;
				isLoop = false;
			}
		}
	}

	/// <summary>
	/// Changes scale by 0.02 per frame toward 1.0 in the select slot or 0.85 elsewhere, and clamps
	/// at the goal. Growing from 0.85 takes 8 frames (0.99 after 7, then 1.01 clamped). A scale
	/// already at the goal takes the shrinking branch and is clamped after one frame. Only
	/// shrinking sets m_isSizeTransEnd.
	/// </summary>
	IEnumerator ScaleCoroutine()
	{
		bool	isLoop = true;
		float	nowScale = transform.localScale.x;
		float	goalScale = 0.85f;
		float	addValue = 0.02f;
		bool	isSizeUp = false;

		if( m_menuPosState == MENU_TYPE_SELECT )
		{
			goalScale = 1.0f;
		}

		if( nowScale < goalScale )
		{
			isSizeUp = true;
		}

		while( isLoop == true )
		{
			yield return null;

			if( isSizeUp == true )
			{
				nowScale += addValue;
				if( nowScale >= goalScale )
				{
					nowScale = goalScale;
					isLoop = false;
				}
			}
			else
			{
				nowScale -= addValue;
				if( nowScale <= goalScale )
				{
					nowScale = goalScale;
					m_isSizeTransEnd = true;
					isLoop = false;
				}
			}

			transform.localScale = new Vector3( nowScale, nowScale, 0 );
		}
	}


	//曼荼羅メニューを表示させる
	IEnumerator ShowMandara()
	{
		// Shows rings 0 to 5, one every 0.05 s.
		bool isLoop = true;
		float startTime = Time.time;
		int mandaraIndex = 0;

		//TOP（黄色の丸メニュー）からは表示

		while( isLoop == true )
		{
			yield return null;

			if( startTime + 0.05f < Time.time )
			{
				m_menuMandaraArray[mandaraIndex].ShowMandara();
				startTime = Time.time;
				mandaraIndex++;

				if( mandaraIndex == MAIN_MANDARA_COUNT )
				{
					isLoop = false;
					m_mandaraState = MANDARA_STATE_SHOW;
				}
			}
		}
	}


	//曼荼羅メニューを消す
	IEnumerator HideMandaraCoroutine( bool isDestroy )
	{
		// Hides every label at once, then rings 5 down to 0, one every 0.1 s, skipping inactive
		// rings such as a hidden ring 0. With isDestroy, each ring's MandaraUnit component is
		// destroyed a second later and the item 0.2 s after the last step.
		bool isLoop = true;
		float startTime = Time.time;
		int mandaraIndex = 0;

		HideMenuList();

		while( isLoop == true )
		{
			yield return null;

			if( startTime + 0.1f < Time.time )
			{
				mandaraIndex++;
				int revIndex = MAIN_MANDARA_COUNT - mandaraIndex;

				//黄色のTOPは消えている可能性もある
				if( m_menuMandaraArray[revIndex].gameObject.active == true )
				{
					m_menuMandaraArray[revIndex].HideMandara();

					if( isDestroy == true )
					{
						Destroy( m_menuMandaraArray[revIndex], 1.0f );
					}
				}

				startTime = Time.time;

				if( mandaraIndex == MAIN_MANDARA_COUNT )
				{
					isLoop = false;

					if( isDestroy == true )
					{
						Destroy( this.gameObject, 0.2f );
					}
				}
			}
		}
	}



}
