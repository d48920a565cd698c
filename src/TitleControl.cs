/*
 * Reads title-screen buttons each frame and drives TitleManagerNew: main-menu keys move a
 * three-entry cursor and act on confirm, while char-select keys confirm or go back. Both handlers
 * are skipped while the manager reports the door moving, and each checks the manager's title state
 * first.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class TitleControl : MonoBehaviour
{
	const int MENU_STATE_MAIN = 0;
	const int MENU_STATE_CHAR_SELECT = 1;
	
	TitleManagerNew manager;

	int menuIndex = 0;
	
	private FxSoundPlayer sfxPlayer;
	/// <summary>
	/// Starts true, so main-menu keys are ignored until SetKey(false) is called.
	/// </summary>
	bool isStopKey = true;
	
	// Use this for initialization
	void Start ()
	{
		sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
		manager = GetComponent<TitleManagerNew>();
	}
	
	public void SetKey(bool isStop)
	{
		isStopKey = isStop;
	}
	
	void ProcessMenuKey()
	{
		if(manager.IsDoorMove())
			return;
			
		ProcessKeyMainMenu();
		ProcessKeyCharSelect();
	}
	
	// Update is called once per frame
	void Update ()
	{
		ProcessMenuKey();
	}
	
	void ProcessKeyMainMenu()
	{
		if(manager.GetTitleState() != TitleDefine.OPTION_STATE_IDLE)
			return;
	
		if(isStopKey)
			return;

		if(Input.GetButtonDown("Down") || Input.GetButtonDown("Right"))
		{
			menuIndex++;
			// menuIndex wraps over 0..2: Down at 2 goes to 0, and Up at 0 goes to 2.
			if(menuIndex > 2)
				menuIndex = 0;
			
			manager.MoveCursor(MENU_STATE_MAIN, menuIndex);
		}
		
		// Not an else-if, so pressing both directions in one frame moves forward and back, sending
		// two cursor updates.
		if(Input.GetButtonDown("Up") || Input.GetButtonDown("Left"))
		{
			menuIndex--;
			if(menuIndex < 0)
				menuIndex = 2;
			
			manager.MoveCursor(MENU_STATE_MAIN, menuIndex);
		}

		if(Input.GetButtonUp("Shoot") || Input.GetKeyUp(KeyCode.Return))
		{
			// Confirm fires on release; the option case does nothing.
			switch(menuIndex)
			{
			case TitleDefine.STATE_GAME_START:
				menuIndex = 0;
				sfxPlayer.PlayFxSound(15);
				manager.SetTitle(TitleDefine.TITLE_GAME_START);
				break;
			case TitleDefine.STATE_OPTION:
				break;
			case TitleDefine.STATE_EXIT:
				Application.Quit();
				break;
			}
		}
	}
	
	void ProcessKeyCharSelect()
	{
		if(manager.GetTitleState() != TitleDefine.TITLE_SELECT_CHAR)
			return;
		
		if(Input.GetButtonUp("Shoot") || Input.GetKeyUp(KeyCode.Return))
		{
			menuIndex = 0;
			sfxPlayer.PlayFxSound(15);
			manager.SetTitle(TitleDefine.TITLE_SELECT_CHAR);
		}

		if(Input.GetButtonUp("SlowMove") ||  Input.GetKeyUp(KeyCode.Escape))
		{
			sfxPlayer.PlayFxSound(16);
			manager.SetTitle(TitleDefine.TITLE_FIRST_STEP);
		}
	}
}
