using UnityEngine;
using System.Collections;

/// <summary>
/// BOSS TIME ATTACK 보스러시 모드 처리 클래스
/// </summary>
public class BossRushManager : BaseObject
{
	public StageDirectionManager m_stageDirectionManager;		//스테이지 디렉션 관리 매니져
	public InGameUI m_ingameUI;									//인게임 UI매니져
	public NewMainUI m_mainUI;									//메인화면 UI매니져
	public BulletManager m_bulletManager;						//총알 매니져
	public BGMPlayer m_bgmPlayer;								//BGM 플레이어
	public DirectionObject m_fadeOut;							//페이드 이펙트

	private int m_stageNum = 0;									//현재 진행중인 보스 스테이지

	public DirectionObject[]m_bossBackArray = new DirectionObject[4]; //보스화면 배경

	void Awake()
	{
		// Awake runs before any Start in the scene, so scripts that read GAMEMODE in their own
		// Start already see boss-rush mode.
		PlayerPrefs.SetInt("GAMEMODE",EnvValue.GAME_MODE_BOSSRUSH);	//게임모드를 보스러시로 지정한다.
	}

	void Start ()
	{
		PlayerPrefs.SetInt("STAGENUM",m_stageNum); //시작보스를 0번 보스로 설정
		PlayerPrefs.SetInt("LIFECOUNT",EnvValue.BASE_LIFE_COUNT);			//보유한 기회(목숨) 4개
		PlayerPrefs.SetInt("BOMBCOUNT",EnvValue.BASE_BOMB_COUNT);			//보유한 폭탄 4개
		StartCoroutine(HeroSpawnCoroutine());		//보스러시 주인공 등장 코루틴 실행
	}

	/// <summary>
	/// Starts the next boss fight.
	/// 다음 보스 강림
	/// </summary>
	public void StartNextBossFight()
	{
		//0번 보스 등장시 총알 리스트를 파괴하고 적 총알을 다시 생성한다.
		if( m_stageNum == 0 )
		{
			m_bulletManager.DestroyBulletList();
			m_bulletManager.CreateEnemyBullet();
		}
		
		//마지막 보스가 죽었을경우에 결과창 코루틴을 실행한다.
		if( m_stageNum >= 4)
		{
			m_bulletManager.DestroyBulletList();
			m_fadeOut.StartAlpha(true,0.01f,false,1f);
			StartCoroutine(GoResultCoroutine());
			return;
		}
	
		//목숨 횟수를 +1 한다.
		m_ingameUI.SetLifeCount(PlayerPrefs.GetInt("LIFECOUNT")+1);
		//폭탄 횟수를 +1 한다.
		m_ingameUI.SetBombCount(PlayerPrefs.GetInt("BOMBCOUNT")+1);
		//배경 등장 코루틴 실행
		StartCoroutine(ChangeBackCoroutine(m_stageNum));
		// ChangeBackCoroutine gets the index before this increment, so it fades background N out
		// and N+1 in, while the BGM and STAGENUM below use N+1. For example, the first call moves
		// background 0 to background 1, with BGM 1 and STAGENUM 1.
		m_stageNum++;
		//BGM연주
		if( m_stageNum < 4 )
		m_bgmPlayer.PlayStageBGM(m_stageNum);
		PlayerPrefs.SetInt("STAGENUM",m_stageNum);
		//스테이지 디렉션 실행
		m_stageDirectionManager.StartBossFight();
	}

	/// <summary>
	/// Gos the result coroutine.
	/// 결과창 코루틴
	/// </summary>
	/// <returns>The result coroutine.</returns>
	private IEnumerator GoResultCoroutine()
	{
		bool isLoop = true;
		int waitFrame = 0;
		while(isLoop)
		{
			yield return null;
			// The count is in frames, not seconds: the scene loads on about the 182nd frame after
			// the fade starts.
			if( waitFrame > 180 )
			{
				Application.LoadLevel("result");
				isLoop = false;
			}
			waitFrame++;
		}
	}

	/// <summary>
	/// 보스이동시 배경을 바꿔주는 코루틴
	/// Changes the back coroutine.
	/// </summary>
	/// <returns>The back coroutine.</returns>
	/// <param name="stageNum">Stage number.</param>
	private IEnumerator ChangeBackCoroutine(int stageNum)
	{
		// Index 3 is the last of the four backgrounds and has no successor, so it only fades out.
		if( stageNum < 3 )
		m_bossBackArray[stageNum+1].gameObject.SetActive(true);
		
		bool isLoop = true;
		int state = 0;
		while(isLoop)
		{
			yield return null;
			
			switch (state) {
			case 0:
				//현재배경 페이드 아웃
				m_bossBackArray[stageNum].StartAlpha(false,0.01f,false,1f);
				// For the last background the loop ends here, so that object is faded but never
				// destroyed.
				if( stageNum < 3 )
					state++;
				else
					isLoop = false;
				break;
			case 1:
				//다음배경 페이드 인
				m_bossBackArray[stageNum+1].StartAlpha(true,0.01f,false,1f);
				state++;
				break;
			case 2:
				//알파값이 0 이하일경우 게임오브젝트 삭제
				if( m_bossBackArray[stageNum].GetComponent<SpriteRenderer>().color.a <= 0f )
				{
					Destroy(m_bossBackArray[stageNum].gameObject);
					state++;
					isLoop = false;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Heroes the spawn coroutine.
	/// 영웅등장 코루틴
	/// </summary>
	/// <returns>The spawn coroutine.</returns>
	private IEnumerator HeroSpawnCoroutine()
	{
		bool isLoop = true;
		int waitFrame = 0;
		int spawnState = 0;
		while(isLoop)
		{
			yield return null;
			// While paused, neither the state nor the frame counters advance.
			if(isPause == false )
			{
				if( EnvValue.LOADING_END == true )
				{
					switch (spawnState) {
					case 0:
						//UI소환
						if( m_ingameUI.GetIngameUIState() == 0 )
						{
							m_ingameUI.MoveBackUI(0,0.01f);
							spawnState++;
						}
						break;
					case 1:
						// About 122 frames after the UI starts moving, the charge direction
						// starts. The counter is then reset for the 240-frame wait before the
						// fight.
						if(waitFrame > 120 )
						{
							//1번 디렉션 소환(돌진)
							m_stageDirectionManager.StartDirection(0);
							spawnState++;
							waitFrame = 0;
						}
						waitFrame++;
						break;
					case 2:
						if(waitFrame > 240 )
						{
							//보스전 시작
							isLoop = false;
							m_stageDirectionManager.StartBossFight();
						}
						waitFrame++;
						break;
					}
				}
			}
		}
	}
}
