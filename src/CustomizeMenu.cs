/*
 * Drives one customize menu item: a ring of seven mandaras, six caption objects and a
 * DirectionObject that moves the item between six slots around the screen. VisibleMenu plays the
 * show or hide animation and SelectMenu switches the highlight layers. MoveMenuPos and SetMenuInfo
 * record the slot index that the show animation later moves the item to.
 */
using UnityEngine;
using System.Collections;

public class CustomizeMenu : MonoBehaviour {

	const int MENU_MAX_COUNT = 6;
	const int MENU_MANDARA_COUNT = 7;
	const int SELECT_LAYER_INNER = 0;
	const int SELECT_LAYER_OUTER = 6;

	/// <summary>
	/// Slot index 0 to 5; it stays -1 until SetMenuInfo or MoveMenuPos sets it, and the show
	/// animation reads it to pick the slot and the caption.
	/// </summary>
	int m_menuIndex = -1;
	bool m_isSelect;
	DirectionObject[] m_menuInfo = new DirectionObject[MENU_MAX_COUNT];
	MandaraUnit[] m_menuMandaraArray = new MandaraUnit[MENU_MANDARA_COUNT];
	Vector3 m_goalPosVec;
	DirectionObject m_mover;

	void Start()
	{
		m_mover = GetComponent<DirectionObject>();
		// Captions are children named "Menu0" to "Menu5"; mandaras are children named "1" to "7",
		// each stored at its name minus one.
		for( int i = 0; i < MENU_MAX_COUNT; i++ )
		{
			string menuNumber = "Menu" + i.ToString();
			m_menuInfo[i] = transform.FindChild(menuNumber).GetComponent<DirectionObject>();
		}
		for( int i = 0; i < MENU_MANDARA_COUNT; i++ )
		{
			int index = i + 1;
			string indexString = index.ToString();
			m_menuMandaraArray[i] = transform.FindChild(indexString).GetComponent<MandaraUnit>();
		}
	}

	public bool IsMove()
	{
		return m_mover.IsMove();
	}

	/**
	 * メニューを移動させる.
	 */
	void MoveMenu(int moveIndex, bool isFirstSetting = false)
	{
		// Maps a slot to a screen position: slots 0 and 3 are the left and right ends, 1 and 2 sit
		// below and 5 and 4 above. An index outside 0 to 5 leaves the previous goal in place.
		switch( moveIndex )
		{
		case 0:
			m_goalPosVec.x = -6.99F;
			m_goalPosVec.y = 1.25F;
			break;
		case 1:
			m_goalPosVec.x = -4F;
			m_goalPosVec.y = -3.55F;
			break;
		case 2:
			m_goalPosVec.x = 3.86F;
			m_goalPosVec.y = -3.55F;
			break;
		case 3:
			m_goalPosVec.x = 6.86F;
			m_goalPosVec.y = 1.25F;
			break;
		case 4:
			m_goalPosVec.x = 3.86F;
			m_goalPosVec.y = 5.68F;
			break;
		case 5:
			m_goalPosVec.x = -4F;
			m_goalPosVec.y = 5.68F;
			break;
		}
		// The first placement moves with step 0.1 instead of 0.04 and also stores the slot.
		if( isFirstSetting )
		{
			m_mover.StartMove(m_goalPosVec, 0.1F);
			SetMenuInfo(moveIndex);
		}
		else
		{
			m_mover.StartMove(m_goalPosVec, 0.04F);
		}
	}

	/**
	 * メニュー管理から指示されたメニューの情報を格納する.
	 */
	public void SetMenuInfo(int menuIndex)
	{
		m_menuIndex = menuIndex;
	}

	/**
	 * 自分がユーザが選択したメニュー項目かどうかを設定する.
	 * true : 選択中.
	 */
	public void SelectMenu(bool isSelect)
	{
		m_isSelect = isSelect;
		// Layers 0 and 6 are the inner and outer rings and are the only ones that mark the
		// selection, which is why the show animation skips them.
		if( isSelect == true )
		{
			m_menuMandaraArray[SELECT_LAYER_INNER].ShowMandara();
			m_menuMandaraArray[SELECT_LAYER_OUTER].ShowMandara();
		}
		else
		{
			m_menuMandaraArray[SELECT_LAYER_INNER].HideMandara(false);
			m_menuMandaraArray[SELECT_LAYER_OUTER].HideMandara(false);
		}
	}

	/**
	 * 選択されているかどうか.
	 */
	public bool IsSelect()
	{
		return m_isSelect;
	}

	/**
	 * ポジションを一定数上下、メニュー移動指示.
	 */
	public void MoveMenuPos(int index)
	{
		m_menuIndex = index;
		MoveMenu(index);
	}

	/**
	 * メニューの表示、非表示.
	 */
	public void VisibleMenu(bool isShow)
	{
		StartCoroutine(ShowMandara(isShow));
	}

	IEnumerator ShowMandara(bool isShow)
	{
		bool isLoop = true;
		float startTime = Time.time;
		int mandaraIndex = 0;
		// Hiding turns off all six captions at once, before the mandaras fade one by one.
		if( !isShow )
		{
			// 一応メニューを非表示に.
			for( int j = 0; j < MENU_MAX_COUNT; j++ )
			{
				m_menuInfo[j].gameObject.SetActive(false);
			}
		}
		while( isLoop )
		{
			yield return null;
			if( startTime + 0.1F < Time.time )
			{
				if( isShow )
				{
					if( mandaraIndex == SELECT_LAYER_INNER || mandaraIndex == SELECT_LAYER_OUTER )
					{
						// マンダラ内と外のマンダラは非表示を維持.
					}
					else
					{
						m_menuMandaraArray[mandaraIndex].ShowMandara();
					}
					startTime = Time.time;
					mandaraIndex++;
					// メニューの個数分ループしていたら、カスタマイズメニュー表示ループ終了.
					if( mandaraIndex == MENU_MANDARA_COUNT )
					{
						// Once all seven steps have passed, the item moves to its stored slot and
						// only that slot's caption is switched on.
						MoveMenu(m_menuIndex, true);
						m_menuInfo[m_menuIndex].gameObject.SetActive(true);
						isLoop = false;
					}
				}
				else
				{
					startTime = Time.time;
					mandaraIndex++;
					// mandaraIndex runs from 1 to 7, so layers 6 down to 0 are hidden, outer layer
					// first.
					m_menuMandaraArray[MENU_MANDARA_COUNT - mandaraIndex].HideMandara(false);
					if( mandaraIndex == MENU_MANDARA_COUNT )
					{
						isLoop = false;
					}
				}
			}
		}
	}
}
