/*
 * Runs the opening logo sequence, then waits for a key to leave the title. After StartTitle,
 * Update calls ProcessTitleIn each frame. It fades in the logo and the main UI, then uses frame
 * counts to time the logo fade-out, the door opening, and the title and circle fade-in, which
 * returns the state to idle. In idle, once m_title reports no alpha fade started, any key closes
 * the doors, fades out the title graphics and asks the manager for the main menu.
 */
using UnityEngine;
using System.Collections;

public class TitleLogo : TitleBase {

	public CloudUI cloudUI;
	public TitleDoor m_door;
	public TitleManager m_manager;
	public DirectionObject m_fadeOut;
	public NewMainUI m_mainUI;
	public DirectionObject m_title;
	public DirectionObject m_circle;

	private DirectionObject logo;
	private int step;
	private int eventFrame;
	private int m_titleState;

	void Start () {
		logo = GameObject.Find("logo").GetComponent<DirectionObject>();		
	}

	public override void StartTitle() {
		m_titleState = TitleDefine.TITLE_T_CHANGE;
	}

	public void EndTitle() {
		m_titleState = TitleDefine.TITLE_T_IDLE;
	}

	void Update () {
		
		if (m_titleState == TitleDefine.TITLE_T_CHANGE) {
			ProcessTitleIn();
		}
	}

	public override void ProcessKey() {
		if ((m_titleState == TitleDefine.TITLE_T_IDLE) && (!m_title.IsAlphaStart())) {
			
			if (Input.anyKeyDown) {
				m_door.CloseBackUI(0.04f);
				m_title.StartAlpha(false, 0.03f, false);
				m_circle.StartAlpha(false, 0.03f, false);
				m_fadeOut.StartAlpha(false, 0.03f, false);
				m_manager.SetTitleState(EnvValue.TITLE_MAIN_MENU);
			}
		}
	}

	private IEnumerator TESTTEST() {
		bool loopFlag = true;
		int waitFrame = 0;
		
		m_door.CloseBackUI(0.04f);
		while (loopFlag) {
			yield return null;
			
			if (waitFrame >= 40) {
				m_manager.SetTitleState(EnvValue.TITLE_CHAR_SELECT);
				loopFlag = false;
			}
			waitFrame++;
		}
	}

	private void ProcessTitleIn() {
		switch (step) {
		case TitleDefine.DIRECTION_LOGO_FADEIN:
			logo.StartAlpha(true, 0.1f, false);
			m_mainUI.ShowMainUI();
			step++;
			break;
		case TitleDefine.DIRECTION_LOGO_FADEOUT:
			// Delays count Update calls, not seconds: the counter must pass 100, so about 101
			// frames pass after the fade-in step.
			if (eventFrame > 100) {
				logo.StartAlpha(false, 0.02f, false);
				m_fadeOut.StartAlpha(false, 0.03f, false);
				eventFrame = 0;
				step++;
				return;
			}
			eventFrame++;
			break;
		case TitleDefine.DIRECTION_DOOR_OPEN:
			if (eventFrame > 70) {
				m_door.OpenBackUI();
				eventFrame = 0;
				step++;
				return;
			}
			eventFrame++;
			break;
		case TitleDefine.DIRECTION_TITLE_FADEIN:
			if (eventFrame > 70) {
				m_title.StartAlpha(true, 0.03f, false);
				m_circle.StartAlpha(true, 0.04f, false);
				eventFrame = 0;
				// step is not advanced here. Leaving the change state stops Update from calling
				// this method.
				m_titleState = TitleDefine.TITLE_T_IDLE;
			}
			eventFrame++;
			break;
		}
	}
}
