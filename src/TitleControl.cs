using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Per-frame raw input for TitleManagerNew. Title state 1 is handled as the main menu and 3 as
/// character select.
/// </summary>
public class TitleControl : MonoBehaviour
{
	const int MENU_STATE_MAIN = 0;
	const int MENU_STATE_CHAR_SELECT = 1;
	
	TitleManagerNew manager;

	int menuIndex = 0;
	
	private FxSoundPlayer sfxPlayer;
	/// <summary>
	/// Starts blocked. The main menu ignores keys until SetKey(false) is called.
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
		// All menu input is dropped while the door animates.
		if(manager.IsDoorMove())
			return;
			
		// Both run each frame, each gated on its own state. A state change made by the first is
		// seen by the second in the same frame.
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
		if(manager.GetTitleState() != 1)
			return;
	
		if(isStopKey)
			return;

		if(Input.GetButtonDown("Down") || Input.GetButtonDown("Right"))
		{
			// Cursor wraps over three entries, 0 to 2.
			menuIndex++;
			if(menuIndex > 2)
				menuIndex = 0;
			
			manager.MoveCursor(0, menuIndex);
		}
		
		if(Input.GetButtonDown("Up") || Input.GetButtonDown("Left"))
		{
			menuIndex--;
			if(menuIndex < 0)
				menuIndex = 2;
			
			manager.MoveCursor(0, menuIndex);
		}

		if(Input.GetButtonUp("Shoot") || Input.GetKeyUp(KeyCode.Return))
		{
			switch(menuIndex)
			{
			case 0:
				menuIndex = 0;
				sfxPlayer.PlayFxSound(15);
				manager.SetTitle(2);
				break;
			case 1:
				// The second entry does nothing when chosen.
				break;
			case 2:
				Application.Quit();
				break;
			}
		}
	}
	
	void ProcessKeyCharSelect()
	{
		if(manager.GetTitleState() != 3)
			return;
		
		if(Input.GetButtonUp("Shoot") || Input.GetKeyUp(KeyCode.Return))
		{
			menuIndex = 0;
			sfxPlayer.PlayFxSound(15);
			manager.SetTitle(3);
		}

		if(Input.GetButtonUp("SlowMove") ||  Input.GetKeyUp(KeyCode.Escape))
		{
			sfxPlayer.PlayFxSound(16);
			manager.SetTitle(1);
		}
	}
}
