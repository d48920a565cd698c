using UnityEngine;
using System.Collections;

/// <summary>
/// Options screen on the title. The BGM and SFX choices are stored in the PlayerPrefs keys
/// OPTION_BGM and OPTION_SFX, and they are written the moment left or right is pressed.
/// </summary>
public class TitleOption : TitleBase {

	public DirectionObject m_optionTitle;	//타이틀 글씨
	public DirectionObject m_bgm;			//BGM 글씨
	public DirectionObject m_sfx;			//SFX 글씨
	public DirectionObject m_bgmOn;			//BGM on 글씨
	public DirectionObject m_bgmOff;		//BGM off 글씨
	public DirectionObject m_sfxOn;			//SFX on 글씨
	public DirectionObject m_sfxOff;		//SFX off 글씨
	public TitleDoor m_door;				//타이틀 배경 닫는 문
	public TitleManager m_manager;
	public BgmSoundPlayer m_lobbyBGM;		//로비 BGM
	public FxSoundPlayer m_sfxPlayer;		//SFX 플레이어

	private int m_bgmState;					//플레이 했을때 BGM
	private int m_sfxState;					//플레이 했을때 SFX
	private int m_optionState;				//옵션 상태
	private bool m_isStopKey;				//키 잠금

	void Start () {

		Init();

		m_lobbyBGM.StartBgm();	//로비 BGM 시작
	}


	#region 공통 사용가능 부분. 오버라이드

	/// <summary>
	/// A key that was never saved reads as 0, so on first run the shown state depends on whether 0
	/// equals BGM_ON or SFX_ON.
	/// </summary>
	public override void StartTitle() {
		
		//옵션 상태 설정
		m_bgmState = PlayerPrefs.GetInt("OPTION_BGM");
		m_sfxState = PlayerPrefs.GetInt("OPTION_SFX");
		
		//배경 보여주고 메뉴 보여줌
		SetOptionSetting();

		m_door.OpenBackUI(0.01f);
		m_optionState = 0;
		m_isStopKey = false;
	}
	
	public override void ProcessKey() {
		
		//키는 잠시 막음
		if(m_isStopKey) {
			return;
		}

		m_keyControl.CheckNeutralAxis();	//그냥 연속해서 값을 받게끔 하는 거다

		//0 : bgm 선택 (bgmOn, off)
		//1 : sfx 선택 (sfxOn, off)
		if(m_keyControl.GetDownKey()) {
			
			// Only two rows exist (0 BGM, 1 SFX), so down from 1 wraps to 0 and up from 0 wraps to
			// 1.
			m_optionState++;
			if (m_optionState >= 2) {
				m_optionState = 0;
			}
			SelectMenu(m_optionState);
		}
		
		//위키 : 메뉴 선택
		if(m_keyControl.GetUpKey()) {
			
			m_optionState--;
			if(m_optionState < 0) {
				m_optionState = 1;
			}
			SelectMenu(m_optionState);
		}
		
		//좌측 관련 컨트롤
		if(m_keyControl.GetLeftKey()) {
			SelectOption(false);
		}
		
		//우측 관련 컨트롤
		if(m_keyControl.GetRightKey()) {
			SelectOption(true);
		}
		
		//메인메뉴 복귀
		if(m_keyControl.GetCancelKey()) {
			
			// Keys stay locked while the door closes so cancel cannot fire twice. Only StartTitle
			// unlocks them again.
			m_isStopKey = true;

			m_door.CloseBackUI(0.02f);

			//한 프레임 기다린다음 옵션 숨기기
			StartCoroutine(HideOptionCoroutine());

			//bgm 사운드 플레이 여부 결정
			if(PlayerPrefs.GetInt("OPTION_BGM") == EnvValue.BGM_ON) {
				// This reads PlayerPrefs rather than m_bgmState, because SelectOption saves
				// straight to prefs and m_bgmState is only read when the screen opens.
				if(!m_lobbyBGM.IsPlay()) {
					m_lobbyBGM.StartBgm();
				}
			} else {
				if(m_lobbyBGM.IsPlay()) {
					m_lobbyBGM.Pause();
				}
			}

			//sfx는 값을 넘겨준다
			m_sfxPlayer.SetOption(PlayerPrefs.GetInt("OPTION_SFX"));

		} //cancel
	}

	//숨기는 코루틴
	private IEnumerator HideOptionCoroutine() {

		// The loop body runs exactly once. It waits one frame, then fades the texts and hands
		// control back to the main menu.
		bool isLoop = true;
		while(isLoop) {
			yield return null;

			m_bgmOn.StartAlpha(false, 0.05f);
			m_bgmOff.StartAlpha(false, 0.05f, false, EnvValue.TITLE_RED_DARK_ALPHA);
			m_sfxOn.StartAlpha(false, 0.05f);
			m_sfxOff.StartAlpha(false, 0.05f, false, EnvValue.TITLE_RED_DARK_ALPHA);
			m_optionTitle.StartAlpha(false, 0.05f);
			m_sfx.StartAlpha(false, 0.05f, false, EnvValue.TITLE_RED_DARK_ALPHA);
			m_bgm.StartAlpha(false, 0.05f);

			//제자리로
			m_manager.SetTitleState(EnvValue.TITLE_MAIN_MENU);


			isLoop = false;
		}
	}

	#endregion

	#region 옵션창 부분

	//옵션창 SFX와 BGM 선택
	private void SelectMenu(int state) {

		// The selected row is drawn at full alpha and the other row is dimmed.
		if(state == 0) {
			m_sfx.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, EnvValue.TITLE_RED_DARK_ALPHA);
			m_bgm.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		} else {
			m_sfx.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			m_bgm.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, EnvValue.TITLE_RED_DARK_ALPHA);
		}

	}

	//옵션창 on off 선택
	private void SelectOption(bool isOff) {

		// Left passes false and selects ON; right passes true and selects OFF. The lobby BGM and
		// the SFX player only pick up the change when the screen is cancelled.
		if(!isOff) {
			if(m_optionState == 0) {
				m_bgmOff.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, EnvValue.TITLE_RED_DARK_ALPHA);
				m_bgmOn.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				PlayerPrefs.SetInt("OPTION_BGM", EnvValue.BGM_ON);
			} else {
				m_sfxOff.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, EnvValue.TITLE_RED_DARK_ALPHA);
				m_sfxOn.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				PlayerPrefs.SetInt("OPTION_SFX", EnvValue.SFX_ON);
			}
		} else {
			if(m_optionState == 0) {
				m_bgmOff.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_bgmOn.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, EnvValue.TITLE_RED_DARK_ALPHA);
				PlayerPrefs.SetInt("OPTION_BGM", EnvValue.BGM_OFF);
			} else {
				m_sfxOff.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_sfxOn.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, EnvValue.TITLE_RED_DARK_ALPHA);
				PlayerPrefs.SetInt("OPTION_SFX", EnvValue.SFX_OFF);
			}
		}
	}

	//옵션창 문이 열리고 정리가 되면 옵션창 보이기 (정리는 색깔 on off로)
	private void SetOptionSetting() {

		//일단 on, off 옵션창이 보인다 색상도 정리
		if(m_bgmState == EnvValue.BGM_ON) {
			m_bgmOn.StartAlpha(true, 0.05f);
			m_bgmOff.StartAlpha(true, 0.05f, false, EnvValue.TITLE_RED_DARK_ALPHA);
		} else {
			m_bgmOff.StartAlpha(true, 0.05f);
			m_bgmOn.StartAlpha(true, 0.05f, false, EnvValue.TITLE_RED_DARK_ALPHA);
		}
		
		if(m_sfxState == EnvValue.SFX_ON) {
			m_sfxOn.StartAlpha(true, 0.05f);
			m_sfxOff.StartAlpha(true, 0.05f, false, EnvValue.TITLE_RED_DARK_ALPHA);
		} else {
			m_sfxOn.StartAlpha(true, 0.05f, false, EnvValue.TITLE_RED_DARK_ALPHA);
			m_sfxOff.StartAlpha(true, 0.05f);
		}

		//옵션창 SFX BGM 텍스트 출력, 
		m_optionTitle.StartAlpha(true, 0.05f);
		// SFX starts dimmed to match m_optionState being reset to 0, the BGM row.
		m_sfx.StartAlpha(true, 0.05f, false, EnvValue.TITLE_RED_DARK_ALPHA);
		m_bgm.StartAlpha(true, 0.05f);
	}

	#endregion
}
