using UnityEngine;

/// <summary>
/// 주인공("Hero" 오브젝트)의 키 입력과 일시정지 메뉴를 담당.
/// 이동/발사/슬로우/스킬은 누르고 있는 동안 true (Input 버튼 "Up","Down","Left","Right","Shoot","SlowMove","Skill").
/// "Pause" 버튼을 누르면 모든 루트 오브젝트에 OnPauseGame 을 보내고 일시정지 메뉴(PauseMenu 타입 0)를 연다.
/// 게임 오버 때는 Hero 가 StartPause() 를 불러 컨티뉴 메뉴(타입 1)를 연다.
/// 메뉴: Up/Down 으로 행 이동, "Shoot"(또는 Return)으로 결정.
///   0행 : 타입 0 = 돌아가기(OnResumeGame), 타입 1 = 컨티뉴(OnResumeGame 후 Hero.StartContinue)
///   1행 : 다시 하기 - 라이프/폭탄 4, 점수와 영혼 수 0 으로 지금 스테이지를 처음부터
///   2행 : 끝내기 - GAMEOVER=1 로 결과 화면으로
/// 타입 0 에서는 "Pause" 를 다시 누르면 돌아가기.
/// </summary>
public class HeroControl : MonoBehaviour {

	private const int PAUSE_TYPE_PAUSE = 0;		//일시정지 메뉴
	private const int PAUSE_TYPE_CONTINUE = 1;	//게임 오버 후 컨티뉴 메뉴

	private const int MENU_RESUME = 0;		//돌아가기 / 컨티뉴
	private const int MENU_RESTART = 1;		//다시 하기
	private const int MENU_EXIT = 2;		//끝내기

	//FxSoundPlayer 코드
	private const int SOUND_MENU_SELECT = 20;
	private const int SOUND_MENU_MOVE = 25;
	private const int SOUND_MENU_CANCEL = 26;

	private Hero hero;
	private PauseMenu pauseMenu;
	private FxSoundPlayer sfxPlayer;

	private bool isPause = false;
	private int m_pauseType = PAUSE_TYPE_PAUSE;
	private int m_menuIndex = MENU_RESUME;

	void Start () {
		hero = GetComponent<Hero>();
		pauseMenu = GameObject.Find("PauseMenu").GetComponent<PauseMenu>();
		sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
	}

	public bool GetLeftKey(){
		return Input.GetButton("Left");
	}

	public bool GetRightKey(){
		return Input.GetButton("Right");
	}

	public bool GetUpKey(){
		return Input.GetButton("Up");
	}

	public bool GetDownKey(){
		return Input.GetButton("Down");
	}

	public bool GetSlowMoveKey(){
		return Input.GetButton("SlowMove");
	}

	public bool GetShootKey(){
		return Input.GetButton("Shoot");
	}

	public bool GetSkillKey(){
		return Input.GetButton("Skill");
	}

	void Update () {
		if(!isPause){
			// 로딩이 끝나 게임이 시작된 뒤에만 일시정지할 수 있음
			if(EnvValue.LOADING_END && Input.GetButtonDown("Pause")){
				StartPauseMenu(PAUSE_TYPE_PAUSE);
			}
			return;
		}

		ProcessMenuKey();
	}

	/// <summary>
	/// 게임 오버 때 Hero 가 부름. 컨티뉴 메뉴를 연다. 이미 일시정지 중이라면 메뉴만 바꾼다.
	/// </summary>
	public void StartPause(){
		StartPauseMenu(PAUSE_TYPE_CONTINUE);
	}

	private void StartPauseMenu(int type){
		if(!isPause){
			isPause = true;
			SendPauseMessage("OnPauseGame");
		}

		m_pauseType = type;
		m_menuIndex = MENU_RESUME;
		pauseMenu.ShowMenu(m_pauseType);
	}

	private void EndPauseMenu(){
		isPause = false;
		pauseMenu.HideMenu();
		SendPauseMessage("OnResumeGame");
	}

	//모든 루트 오브젝트와 그 자식에게 보냄
	private void SendPauseMessage(string message){
		Object[] objects = GameObject.FindObjectsOfType(typeof(GameObject));
		foreach(Object o in objects){
			GameObject obj = (GameObject)o;
			if(obj.transform.parent == null){
				obj.BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void ProcessMenuKey(){
		//일시정지 메뉴는 Pause 를 다시 누르면 바로 돌아감
		if(m_pauseType == PAUSE_TYPE_PAUSE && Input.GetButtonDown("Pause")){
			sfxPlayer.PlayFxSound(SOUND_MENU_CANCEL);
			EndPauseMenu();
			return;
		}

		if(Input.GetButtonDown("Up")){
			if(m_menuIndex > MENU_RESUME){
				m_menuIndex--;
				sfxPlayer.PlayFxSound(SOUND_MENU_MOVE);
				pauseMenu.MoveSelecter(m_menuIndex);
			}
		}else if(Input.GetButtonDown("Down")){
			if(m_menuIndex < MENU_EXIT){
				m_menuIndex++;
				sfxPlayer.PlayFxSound(SOUND_MENU_MOVE);
				pauseMenu.MoveSelecter(m_menuIndex);
			}
		}

		if(Input.GetButtonDown("Shoot") || Input.GetKeyDown(KeyCode.Return)){
			sfxPlayer.PlayFxSound(SOUND_MENU_SELECT);
			SelectMenu();
		}
	}

	private void SelectMenu(){
		switch(m_menuIndex){
		case MENU_RESUME:
			EndPauseMenu();
			if(m_pauseType == PAUSE_TYPE_CONTINUE){
				//라이프, 폭탄, 점수를 되돌리고 다시 등장
				hero.StartContinue();
			}
			break;

		case MENU_RESTART:
			//컨티뉴와 같은 초기값으로 지금 스테이지를 처음부터
			PlayerPrefs.SetInt("LIFECOUNT", EnvValue.BASE_LIFE_COUNT);
			PlayerPrefs.SetInt("BOMBCOUNT", EnvValue.BASE_BOMB_COUNT);
			PlayerPrefs.SetString("SCOREITEMCOUNTALL", "0");
			PlayerPrefs.SetInt("SCOREITEMCOUNT", 0);
			PlayerPrefs.SetString("SCORE", "0");
			PlayerPrefs.SetInt("GAMEOVER", 0);
			EnvValue.LOADING_END = false;
			if(PlayerPrefs.GetInt("GAMEMODE") == EnvValue.GAME_MODE_BOSSRUSH){
				Application.LoadLevel("bossRush");
			}else{
				Application.LoadLevel("gameScene");
			}
			break;

		case MENU_EXIT:
			//게임 오버로 결과 화면에
			PlayerPrefs.SetInt("GAMEOVER", 1);
			EnvValue.LOADING_END = false;
			Application.LoadLevel("result");
			break;
		}
	}
}
