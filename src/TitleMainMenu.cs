/*
 * Drives a three-item menu of start, option and quit, with a checker marker beside the chosen
 * item. Start hides every element with speed 1 and records the checker position. After StartTitle,
 * Update steps ProcessMenuIn each frame, fading in the header and then each item about 30 frames
 * apart before going idle. ProcessKey moves the index with wraparound and highlights the item.
 * Confirming start closes the doors, and about 30 frames later Update asks the manager for
 * character select.
 */
using UnityEngine;

public class TitleMainMenu : TitleBase {
	
	public DirectionObject m_mainMenu;
	public DirectionObject m_gameStart;
	public DirectionObject m_option;
	public DirectionObject m_quit;
	public DirectionObject m_checker;
	public TitleDoor m_door;
	public TitleManager m_manager;

	private int eventFrame;
	private int step;
	private int menuState;
	private int m_menuIndex;

	private Vector3 m_menuPos;

	void Start () {
		Init();
		m_mainMenu.StartAlpha(false, 1f, false);
		m_gameStart.StartAlpha(false, 1f, false);
		m_option.StartAlpha(false, 1f, false);
		m_quit.StartAlpha(false, 1f, false);
		m_checker.StartAlpha(false, 1f, false);

		// SetMenuPos changes only y, so the checker keeps its original x and z.
		m_menuPos = m_checker.transform.position;
	}

	public void SetMainMenu(int state) {
		menuState = state;
	}

	public override void StartTitle() {
		menuState = EnvValue.TITLE_MENU_IN;
	}

	void Update () {
		if (menuState == EnvValue.TITLE_MENU_IN) {
			ProcessMenuIn();
		}

		if (menuState == EnvValue.TITLE_MENU_START) {
			// ProcessKey zeroed the counter when start was confirmed, so this fires on about the
			// 31st frame after.
			if (eventFrame > 30) {
				m_manager.SetTitleState(EnvValue.TITLE_CHAR_SELECT);
				menuState = EnvValue.TITLE_MENU_IDLE;
				eventFrame = 0;
			}
			eventFrame++;
			
		}
	}

	public override void ProcessKey() {
		if (Input.GetButtonDown("Down") || Input.GetButtonDown("Right")) {
			m_menuIndex++;
			// Going past TITLE_MAIN_QUIT wraps to TITLE_MAIN_START. Going below start wraps to
			// quit.
			if (m_menuIndex > EnvValue.TITLE_MAIN_QUIT) {
				m_menuIndex = EnvValue.TITLE_MAIN_START;
			}
			SetMenuPos();
		}

		if (Input.GetButtonDown("Up") || Input.GetButtonDown("Left")) {
			m_menuIndex--;
			if (m_menuIndex < EnvValue.TITLE_MAIN_START) {
				m_menuIndex = EnvValue.TITLE_MAIN_QUIT;
			}
			SetMenuPos();
		}

		// Confirmation acts on button or key release, not press.
		if (Input.GetButtonUp("Shoot") || Input.GetKeyUp(KeyCode.Return)) {
			sfx.PlayFxSound((int)KoreannaFxSoundDefine.FX_SELECTION);
			
			switch (m_menuIndex) {
			case EnvValue.TITLE_MAIN_START:
				m_door.CloseBackUI(0.06f);
				menuState = EnvValue.TITLE_MENU_START;
				eventFrame = 0;
				break;
			case EnvValue.TITLE_MAIN_OPTION:
				// Option plays the selection sound and nothing else.
				break;
			case EnvValue.TITLE_MAIN_QUIT:
				Application.Quit();
				break;
			}
		}
	}

	private void SetMenuPos() {
		// All three items drop to half alpha first, then only the selected one is faded back up
		// with speed 1.
		m_gameStart.SetAlpha(0.5f);
		m_option.SetAlpha(0.5f);
		m_quit.SetAlpha(0.5f);

		switch (m_menuIndex) {
		case EnvValue.TITLE_MAIN_START:
			m_menuPos.y = m_gameStart.transform.position.y;
			m_gameStart.StartAlpha(true, 1f, false);
			break;
		case EnvValue.TITLE_MAIN_OPTION:
			m_menuPos.y = m_option.transform.position.y;
			m_option.StartAlpha(true, 1f, false);
			break;
		case EnvValue.TITLE_MAIN_QUIT:
			m_menuPos.y = m_quit.transform.position.y;
			m_quit.StartAlpha(true, 1f, false);
			break;
		}

		m_checker.transform.position = m_menuPos;
	}

	private void ProcessMenuIn() {
		switch (step) {
		case TitleDefine.DIRECTION_ACT_TITLE_LOGO:
			m_mainMenu.StartAlpha(true, 0.015f, false);
			step++;
			break;
		case TitleDefine.DIRECTION_ACT_GAMESTART:
			if (eventFrame > 30) {
				m_gameStart.StartAlpha(true, 0.015f, false);
				m_checker.StartAlpha(true, 0.015f, false);
				eventFrame = 0;
				step++;
			} 
			break;
		case TitleDefine.DIRECTION_ACT_OPTION:
			if (eventFrame > 30) {
				m_option.StartAlpha(true, 0.015f, false, 0.5f);
				eventFrame = 0;
				step++;
			} 
			break;
		case TitleDefine.DIRECTION_ACT_QUIT:
			if (eventFrame > 30) {
				m_quit.StartAlpha(true, 0.015f, false, 0.5f);
				eventFrame = 0;
				menuState = EnvValue.TITLE_MENU_IDLE;
				step = 0;
			} 
			break;
		}
		// This runs on every call, including the call where a step fires and zeroes the counter.
		// The next step therefore counts from 1, which gives gaps of about 30 frames.
		eventFrame++;
	}
}
