using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

public class Hero : MonoBehaviour
{
	
	//변수들
	private float speed = 5.6f;//의미는 스피드지만, 캐릭터의 움직임에 동반되는 이동효과를 줄입니다;
	private static float lowSpeed = 1.5f; // 스피드에 대한 나누기값(즉, 스피드size/lowspeed로 해야 속도가 서서히 감소함)
	private float damageSpeed = 3.0f;
	private const int MOTION_WAIT = 0;
	private const int MOTION_RIGHT = 1;
	private const int MOTION_LEFT = 2;
	private const int MOTION_SOUL_COL = 3;
	private int motionState;
	
	private int grazeCount = 0;
	private float m_soulColGaugeMax = 100.0f;
	private int nowGrazeFrame = 0;
	const int GRAZE_FRAME = 3;
	private int m_attackSoulColFrame = 0;

	private const int SECOND_SOUL_COL_STATE_NONE = 0;
	private const int SECOND_SOUL_COL_STATE_ADD = 1;
	private const int SECOND_SOUL_COL_STATE_FULL = 2;
	
	private int m_secondSoulGauge = 0;
	
	public GameObject secondColEffect;	
	public SecondCollectionUI secondColUI;
	
	public GetGaugeEff m_getSoulGaugeEff;
	
	//캐릭터 머리위에 들어오는 이펙트
	private Transform soulColOkEff;
	private Transform heroShield;
	
	//위쪽 방향키를 누를 시에 총구 부분(발사 지점)에 빛나는 이펙트
	private Transform fireStart1;
	private Transform fireStart2;
	private Transform fireStart3;
	
	//레이져 객체
	private HeroLaser leftLaser;
	private HeroLaser rightLaser;
	
	//슈퍼 공격 중일 시 레이져
	private HeroLaser leftLaser2;
	private HeroLaser rightLaser2;
	
	//화면에 표시되는 폭탄 옆의 사각박(클래스)
	private KangrimBomb kangrimBomb;

	private GirlShoot girlShoot;
	
	//UI
	private InGameUI ingameUI;
	private SoulCountUI spiritGem;
	private ScoreUI scoreUI;
	
	//레이져 위치 셋팅용 변수
	private Vector3 laserPos;
	
	//회전을 위한 transform 
	private Transform transform;
	
	//키보드 컨트롤러
	private HeroControl control;
	
	//효과음 컨트롤러
	private FxSoundPlayer sfxPlayer;

	//영혼 회수 이펙트 컨트롤러
	private SoulCollectDirection soulCollectDirection;
	
	//게임 매니저
	private GameManager gameManager;
	
	//이펙트 매니저
	private EffectManager effManager;
	
	//카메라 쉐이크 매니저
	private CameraShake cameraShake;
	//카메라 나타나기 컨트롤러
	private CameraMover uiCamera;
	
	//슈퍼모드시 흔들림 프레임
	private int shakeFrame = 0;
	
	//스파인 에니메이션
	private SkeletonAnimation heroAni;

	//그레이즈UI에 데이터 보내는 용도
	private GrazeUI grazeUI;
	
	//발사 위치 임시 변수
	private Vector3 shootPos;
	
	private HeroSubOption leftOption;//정찰팩
	private HeroSubOption rightOption;//정찰팩
	
	//슬로우 모드 변경용 변수
	private int optionState = 0;
	
	private PauseMenu pauseMenu;
	
	private bool isPause = false;
	
	private bool isKeyStop = false;
	
	private bool isSoulCollectMode = false;
	private bool isReadySecondCollect = false;
	private bool isSlowMode = false;
	//초필살 레이져 공격 중인지 여부
	private bool isSuperBullet = false;
	private bool isInvincible = false;
	private int invincibleFrame = 0;
	
    //상태를 체크할 변수 
	private int modeState;
	private int m_secondSoulColState;
	
	private const int MODE_STATE_NORMAL = 0;
	private const int MODE_STATE_SOUL_COLLECT = 1;
	private const int MODE_STATE_SECOND_COLLECT = 2;
	private const int MODE_STATE_DEAD = 3;
	
	//총알매니져
	private BulletManager bulletManager;
	
	//생성할 총알 종류
	private HeroBullet heroBullet;
	private HeroLaserBullet laserBullet;
	//탄환 레이져를 만드는 자동 추적 총
	private HomingShot homingBullet;
	
	//발사를 조절할 변수
	private int shootFrame = 0;
	
	private bool isStartFirstPos = false;
	private float firstPosSpeed = 0.0f;
	private Vector3 heroPos;
	
	private bool isDeadMotion = false;
	private bool isContinueMotion = false;
	
	private int deadFrame = 0;

    private bool isStartTest = false;
    
    //히어로 타입을 체크할 숫자 : 0 - 강림, 1 - 소녀
    int heroIndex = 0;
    
    private int m_addGrazeMode;
    
    private int m_secondSoulColMode;
    private int m_soulGaugeUseValue = 1; 
    
    //데미지 모션(피격) 중일 경우
    private bool isDamageMotion;
    private int damageMotionFrame;
    private int m_luckPoint = 95;
	private int m_difficult = 1;
    private bool isSoulColAniEnd = false;
    private int m_lifeTypeMode = 0;
	
	void Start()
	{
		//캐릭터 기본 데이터
		transform = this.GetComponent<Transform>();
		control = this.GetComponent<HeroControl>();
		
		// PlayerPrefs.GetInt returns 0 for a missing key, giving hero 0, a gauge of 100 and second
		// mode 0. Any heroIndex other than 0 takes the second hero's path.
		heroIndex = PlayerPrefs.GetInt("HEROINDEX");
		m_addGrazeMode = PlayerPrefs.GetInt("SOULGAUGEMODE");
		m_secondSoulColMode = PlayerPrefs.GetInt("SECOND_SOULCOL_GAUGE_MODE");
		
		if( m_addGrazeMode == 0 )
		{
			m_soulColGaugeMax = 100.0f;	
		}
		else
		{
			m_soulColGaugeMax = 250.0f;
		}
		
		// The cast binds before the division, so each drain step is 100 / 100 = 1 or 250 / 100 =
		// 2. A gauge of 250 therefore empties in 125 steps, not 250.
		m_soulGaugeUseValue = (int)m_soulColGaugeMax / 100;
        m_lifeTypeMode = PlayerPrefs.GetInt("LIFETYPEMODE");

        pauseMenu = GameObject.Find("PauseMenu").GetComponent<PauseMenu>();
		
		//각종 매니져 설정
		bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();
		sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
		soulCollectDirection = GameObject.Find("SoulCollectMode").GetComponent<SoulCollectDirection>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		effManager = GameObject.Find("GameManager").GetComponent<EffectManager>();
		cameraShake = GameObject.Find("GameManager").GetComponent<CameraShake>();
		uiCamera = GameObject.Find("GameManager").GetComponent<CameraMover>();
		
		grazeUI = transform.FindChild("GrazeUI").GetComponent<GrazeUI>();

        //레이져 설정들
        leftOption = transform.FindChild("HeroOptionLeft").GetComponent<HeroSubOption>();
        rightOption = transform.FindChild("HeroOptionRight").GetComponent<HeroSubOption>();
        
        leftLaser = transform.FindChild("KangrimLShootLeft1").GetComponent<HeroLaser>();
		rightLaser = transform.FindChild("KangrimLShootRight1").GetComponent<HeroLaser>();
		
        leftLaser2 = transform.FindChild("KangrimLShootLeft2").GetComponent<HeroLaser>();
		rightLaser2 = transform.FindChild("KangrimLShootRight2").GetComponent<HeroLaser>();
		// These are the same rotations ShootNormal restores after slow firing.
		rightLaser2.SetRotate(355.0f);
		leftLaser2.SetRotate(5.0f);
		
		//발사 시 강림의 손에 반짝여 보이는 이펙트록 설정(꺼있다가 켜짐)
		//기본적으로 setActive(false)
		fireStart1 = transform.FindChild("firestart");
		fireStart2 = transform.FindChild("firestart2");
		fireStart3 = transform.FindChild("firestart3");
		
		fireStart1.gameObject.SetActive(false);
		fireStart2.gameObject.SetActive(false);
		fireStart3.gameObject.SetActive(false);
		
		ingameUI = GameObject.Find("InGameUI").GetComponent<InGameUI>();
		
		spiritGem = GameObject.Find("SoulCount").GetComponent<SoulCountUI>();
		scoreUI = GameObject.Find("Score").GetComponent<ScoreUI>();
		
		kangrimBomb = GameObject.Find("KangrimBomb").GetComponent<KangrimBomb>();
		
		SetHeroKey(true);
		

        
        heroShield = transform.FindChild("HeroShield");
        soulColOkEff = transform.FindChild("GrazeWidthEff");
        heroShield.gameObject.SetActive(false);
        soulColOkEff.gameObject.SetActive(false);
        
        if( heroIndex == 0 )
        {
			heroAni = transform.FindChild("KangrimPic").GetComponent<SkeletonAnimation>();
			transform.FindChild("GirlPic").gameObject.SetActive(false);
        }
        else
        {
        	heroAni = transform.FindChild("GirlPic").GetComponent<SkeletonAnimation>();
			transform.FindChild("KangrimPic").gameObject.SetActive(false);
			
			leftOption.gameObject.SetActive(false);
			rightOption.gameObject.SetActive(false);
			
			girlShoot = this.GetComponent<GirlShoot>();
			girlShoot.InitGirlShoot();
        }
		
		//에니메이션(Spine.unity 사용중)
		SetAnimation(MOTION_WAIT);
		//에니메이션 속도 임의로 조정(기본은 0.5로 해놈, 강림 기준)
		heroAni.timeScale = 0.7f;
		heroAni.state.Complete += AnimationEnd;
		
		//난이도에 따라서 좀 다른데, 기본은 95
		m_difficult = PlayerPrefs.GetInt("DIFFICULT");
		
		// Difficulty values not listed keep the field's starting 95. A missing key reads 0, which
		// also gives 95.
		switch(m_difficult)
		{
		case -1 :
			m_luckPoint = 90;
			break;
		case 0 :
			m_luckPoint = 95;
			break;
		case 1 :
			m_luckPoint = 97;
			break;
		case 2 :
			m_luckPoint = 99;
			break;
		
		}
	}
	
	/// <summary>
	/// Spine raises Complete each time a looping track finishes a pass. The looping "bomb"
	/// animation therefore still arrives here after its first pass, which releases the lock set in
	/// SetAnimation and returns to idle.
	/// </summary>
	private void AnimationEnd(TrackEntry trackEntry)
    {
        //에니메이션 끝났다는 설정을 했을 때, bomb(영혼 회수 모드) 에니메이션이라면 체크 한번 꺼줌
        if( trackEntry.animation.name == "bomb" )
        {
        	isSoulColAniEnd = false;
        	SetAnimation(MOTION_WAIT);
        }
    }

	void OnPauseGame()
	{
		isPause = true;
		
	}
	
	void OnResumeGame()
	{
		isPause = false;
	}
	
	/// <summary>
	/// The shield check comes first, so hits during invincibility never reach the luck roll or any
	/// damage.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		//무적 상태일 경우
		if( isInvincible ) return;
		
		//데미지 모션 표시
		if( other.CompareTag("EnemyBullet") )
		{
			int rand = UnityEngine.Random.Range(0 , 100);
			
			// Random.Range with ints returns 0..99, and a hit is ignored only when the roll is
			// above m_luckPoint. At 95 that is 96..99, a 4 in 100 chance. At 90 it is 9 in 100, at
			// 97 it is 2 in 100, and at 99 no roll escapes.
			if( rand > m_luckPoint )
			{
				return;	
			}
			
			//데미지 쉐이크
			cameraShake.ShakeOn(0);
			
			//라이프 깍기
			ingameUI.SetLifeCount(ingameUI.GetLifeCount() - 1);
			
			// The life is taken before StartDeadSequence reads the remaining count. A count of 1
			// before the hit becomes 0 and ends the run in life-type mode 0.
			sfxPlayer.PlayFxSound(13);
			
			//데드 에니메이션 실행
            if (StartDeadSequence()) return;
			
			//라이프가 남아 있다면 
			
			bulletManager.HideBullet(0);

			
			//데미지 모션 시작
			StartCoroutine(StartDamageMotion());
			
			//무적 설정 시작
			StartCoroutine(StartInvincible());
		}
	}
    /// <summary>
    /// Returns true when the dead motion has started, and the caller then skips the damage motion
    /// and invincibility. With m_lifeTypeMode 0, only the last life kills. With any other value,
    /// every hit that gets past luck and the shield starts the dead motion.
    /// </summary>
    private bool StartDeadSequence()
    {
        //라이프 타입이라면
        if(m_lifeTypeMode == 0)
        {
            if ((ingameUI.GetLifeCount() <= 0))
            {
                //데드 모션 시작
                StartDeadMotion();

                print("Dead");
                return true;
            }
            else return false;
        }
        else
        {
            //데드 모션 시작
            StartDeadMotion();

            return true;
        }

    }
	
	//콜렉션 총 사용시에 백그라운드 색 바꿀 때 체크할 밤 모드 숫자를 보냄
	public int GetModeState()
	{
		return modeState;
	}
	
	//그레이즈를 추가하는 함수
	public void AddGraze()
	{
		if(m_secondSoulColMode == 0 )
		{
			// In this mode the gauge charges only in normal mode, never while it is being spent.
			if( modeState != MODE_STATE_NORMAL ) return;
			
			//만약 그레이즈가 꽉 찼다면,
			if( grazeCount >= m_soulColGaugeMax )
			{
				
				// Checking the effect's active state makes the sound, shake and ready effect play
				// once, when the gauge first fills, not on every later graze.
				if( soulColOkEff.gameObject.active == false )
				{
					//소환 준비 사운드
					sfxPlayer.PlayFxSound(14);
					
					//흔들리는 이펙트 주자
					grazeUI.SetGrazeMaxEff(true);
					
					soulCollectDirection.StartSoulColReady();
					
					//소환 OK!가 뜬건 클릭할 때, 모드 1로 진입했을 때 사운드가 출력됨
					soulColOkEff.gameObject.SetActive(true);
				}
				
				return;
			}
			else 
			{
				//그레이즈 카운트를 늘려줌
				if( nowGrazeFrame > GRAZE_FRAME )
				{
					grazeCount++;
					nowGrazeFrame = 0;
					grazeUI.SetGrazeGauge(grazeCount);
					m_getSoulGaugeEff.StartEffect();
				}
			}
		}
		else
		{
			//추가 영혼 계산 모드(보조 코어, 50% 증가)
			SecondSoulColAttackMode();
		}
	}
	//보조코어 영혼 추가 공격 공식
	private void SecondSoulColAttackMode()
	{
		//메인 영혼 가득..
		if( grazeCount >= m_soulColGaugeMax || modeState == MODE_STATE_SOUL_COLLECT )
		{
			
			//대기
			if( m_secondSoulColState == SECOND_SOUL_COL_STATE_NONE )
			{
				//재생 사운드.
				sfxPlayer.PlayFxSound(14);

                //보스 게이지와 영혼 게이지가 가득 차있다면, 영혼 수집 출발!
                soulCollectDirection.StartSoulColReady();

                
				// The first graze after the main gauge fills only announces it and arms the extra
				// gauge. Charging starts on later grazes.
				m_secondSoulColState = SECOND_SOUL_COL_STATE_ADD;
			}
			//추가 모드라면
            else if( m_secondSoulColState == SECOND_SOUL_COL_STATE_ADD)
			{
				//추가 영혼이 가득 차면.
				if( m_secondSoulGauge >= m_soulColGaugeMax )
				{
					//영혼 수거 모드 사운드
					sfxPlayer.PlayFxSound(14);
					
					//흔들리는 이펙트 주자
					grazeUI.SetGrazeMaxEff(true);
					
					soulCollectDirection.StartSoulColReady();
					
					//'등장 안내 이펙트' - spirit
					soulColOkEff.gameObject.SetActive(true);
					
					//영혼 수거 준비
					m_secondSoulColState = SECOND_SOUL_COL_STATE_FULL;
					return;
				}
				else
				{
					//추가 게이지가 충전됨. 
					//그레이즈 카운트를 늘려줌
					if( nowGrazeFrame > GRAZE_FRAME )
					{
						m_secondSoulGauge++;
						m_getSoulGaugeEff.StartEffect();
						nowGrazeFrame = 0;
					}
					
					// The UI is refreshed on every graze call, even when the frame gate skips the
					// increment.
					grazeUI.SetSecondSoulGauge(m_secondSoulGauge);
					
				}
			}
		}
		else
		{
			if( modeState != MODE_STATE_NORMAL ) return;
			//메인 영혼까지...
			//그레이즈 카운트를 늘려줌
			if( nowGrazeFrame > GRAZE_FRAME )
			{
				grazeCount++;
				nowGrazeFrame = 0;
				m_getSoulGaugeEff.StartEffect();
				grazeUI.SetGrazeGauge(grazeCount);
			}
		}
	}
	//게이지 사용, 및 애니메이션 처리
	private void ProcessGraze()
	{
		nowGrazeFrame++;
		m_attackSoulColFrame++;
		
		//영혼 회수 및 합체 중이라면
		if( modeState != MODE_STATE_NORMAL )
		{
			//그레이즈 카운트를 줄여줌
			if( m_attackSoulColFrame % 5 == 0 )
			{
				//보조 코어 모드이고 초필살
				if( modeState == MODE_STATE_SECOND_COLLECT && isSuperBullet == true )
				{
					grazeCount -= m_soulGaugeUseValue;
				}
				
				//영혼 수거 공격 중이라면...
				if( modeState == MODE_STATE_SOUL_COLLECT )
				{
					//영혼 게이지 감소! (영혼 수거 공격 중)
					grazeCount -= m_soulGaugeUseValue;
				}
			}
			
			//영혼 게이지가 끝났다면. (수거 모드든 보조 영혼 수거 모드든) 해당 공격 멈춤! 
			if( grazeCount <= 0 )
			{
				grazeCount = 0;
				
				//기존 총알 제거
				bulletManager.HideBullet(0);
				
				if( modeState == MODE_STATE_SECOND_COLLECT )
				{
					//이펙트 출력
					GameObject secondColEff = (GameObject)Instantiate(secondColEffect, transform.position ,
				                       Quaternion.identity);
					//1초 뒤에 제거함
					Destroy(secondColEff , 1.0f);
					
					//레이져 비활성화
					leftLaser.SetActiveObject(false);
					
					rightLaser.SetActiveObject(false);
					
                    leftLaser2.SetActiveObject(false);
					
                    rightLaser2.SetActiveObject(false);
					
					//초필살 공격 종료
					isSuperBullet = false; 
				}
				
				//영혼 수거 UI애니메이션 초기화
				spiritGem.EndSoulCollect();
				
				uiCamera.ShakeOff();
				
				//초기화.
				modeState = MODE_STATE_NORMAL;
				
				
				if( heroIndex == 1 )
				{
					girlShoot.SetHeroMode(0);
				}
				
				//만약 서브 그레이즈가 있다면, 아래와 같이 게이지 연결
				if( m_secondSoulGauge > 0 )
				{
					grazeCount = m_secondSoulGauge;
					m_secondSoulGauge = 0;
					grazeUI.SetSecondSoulGauge(m_secondSoulGauge);
					
					if( m_secondSoulColState == SECOND_SOUL_COL_STATE_FULL )
					{
						m_secondSoulColState = SECOND_SOUL_COL_STATE_NONE;
					}
				}
			}
			
			//그레이즈 게이지 UI 반영
			grazeUI.SetGrazeGauge(grazeCount);
		}
		else
		{
			// Outside attack modes the counter resets to 0 once it passes 60, so the modulo count
			// restarts low when a mode begins.
			if( m_attackSoulColFrame > 60 )
			{
				m_attackSoulColFrame = 0;
			}
		}
		
	}
	
	// Spine에 관한 메서드들 ------------------
    ///<summary>에니메이션 바꾸는 메서드</summary>
    public void SetAnimation(int motionIndex)
    {
    	//영혼 회수 모드 및 에니메이션이 끝날때까지 대기중임
   		if( isSoulColAniEnd ) return;
    	
    	// Reached only when the bomb animation is not holding the lock, so movement cannot cut it
    	// short. MOTION_SOUL_COL leaves motionState unchanged.
    	switch(motionIndex)
    	{
    		//오른쪽 모션
    		case MOTION_RIGHT :
    			if(heroAni.AnimationName != "right_move")
    			{
    				//에니메이션 변경
    				heroAni.state.SetAnimation(0, "right_move", true);
    			}
    			//모션 값 변경
    			motionState = MOTION_RIGHT;
    			break;
    		case MOTION_LEFT :
    			if(heroAni.AnimationName != "left_move")
    			{
    				//에니메이션 변경
    				heroAni.state.SetAnimation(0, "left_move", true);
    			}
    			//모션 값 변경
    			motionState = MOTION_LEFT;
    			break;
			case MOTION_SOUL_COL :
    			if(heroAni.AnimationName != "bomb")
    			{
    				//에니메이션 변경
    				heroAni.state.SetAnimation(0, "bomb", true);
    				
    				isSoulColAniEnd = true;
    			}
    			break;
    		
    		case MOTION_WAIT:
    		default :
    			if(heroAni.AnimationName != "idle")
    			{
    				//에니메이션 변경
    				heroAni.state.SetAnimation(0, "idle", true);
    			}
    			
    			//모션 값 변경
    			motionState = MOTION_WAIT;
    			break;
    	}
    }
    
    public void HandleEvent(TrackEntry trackEntry, UnityEngine.Event e)
    {
        UnityEngine.Debug.Log("Play a footstep sound!");
    }
    
    //--------------------------------------
    
	void Update()
	{
		
		if( isPause )
			return;
 		
 		//플레이어 키 입력 받기
		ProcessInput();
		
		//그레이즈 게이지 처리
		ProcessGraze();
		
	}

	//키 컨트롤을 멈추는 함수로 변경 
	public void SetHeroKey(bool isStop)
	{
		isKeyStop = isStop;
		
	}
	
	//키 컨트롤 처리 
	private void ProcessInput()
	{
		if(isKeyStop) return;
	
		//Move left
		if( control.GetLeftKey() )
		{
			//만약 슬로우 모드일 경우
			if( control.GetUpKey() || control.GetDownKey() )
			{
				// The bound is checked before the step, so one frame's step can end slightly past
				// -4.87. The other edges are 4.86 on the right, 6.23 at the top and -4.3 at the
				// bottom.
				if( transform.position.x > -4.87f )
				{
					// Horizontal movement slows only when a vertical key is also held, so
					// diagonals move at speed / lowSpeed per axis. That is 5.6 / 1.5 ≈ 3.73 units
					// per second, or 2.5 / 1.5 ≈ 1.67 with the slow key.
					transform.Translate(Vector3.left * (speed/lowSpeed) * Time.smoothDeltaTime);
				}
			}
			else
			{
				if( transform.position.x > -4.87f )
				{
					transform.Translate(Vector3.left * speed * Time.smoothDeltaTime);
				}
			}
			
			SetAnimation(MOTION_LEFT);
		}
		//모션 중지
		if( control.GetLeftKey() == false && control.GetRightKey() == false )
			{
				if(motionState != MOTION_WAIT)
				{
					SetAnimation(MOTION_WAIT);
				}
			}
		
		//Move right
		if( control.GetRightKey() )
		{
			if( control.GetUpKey() || control.GetDownKey() )
			{
				if( transform.position.x < 4.86f )
				{
					transform.Translate(Vector3.right * (speed/lowSpeed) * Time.smoothDeltaTime);
				}
			}
			else
			{
				if( transform.position.x < 4.86f )
				{
					transform.Translate(Vector3.right * speed * Time.smoothDeltaTime);
				}
			}
			
			SetAnimation(MOTION_RIGHT);
		}
		
		//Move up
		if( control.GetUpKey() )
		{
			if( control.GetRightKey() || control.GetLeftKey() )
			{
					if( transform.position.y < 6.23f )
					{
						transform.Translate(Vector3.up * (speed/lowSpeed) * Time.smoothDeltaTime);
					}
			}
			else
			{
				if( transform.position.y < 6.23f)
				{
					transform.Translate(Vector3.up * speed * Time.smoothDeltaTime);
				}
			}
		}
		
		//Move down
		if( control.GetDownKey() )
		{
			if( control.GetRightKey() || control.GetLeftKey() )
			{
					if( transform.position.y > -4.3f )
					{
						transform.Translate(Vector3.down * (speed/lowSpeed) * Time.smoothDeltaTime);
					}
			}
			else
			{
				if( transform.position.y > -4.3f )
				{
					transform.Translate(Vector3.down * speed * Time.smoothDeltaTime);
				}
			}
		}
		
		//슬로우 무브 스피트를 느리게 
		if( control.GetSlowMoveKey() )
		{
			// The slow key clamps speed to 2.5, and releasing it restores the starting 5.6.
			// Movement already ran this frame, so the change applies from the next one.
			if( speed >= 2.5f )
			{
				speed = 2.5f;
			}
		}
		else
		{
			if( speed <= 2.5f )
			{
				speed = 5.6f;
			}
		}
		
		//발사
		ProcessShoot();
		
	}
	
	/// <summary>
	/// Only fireStart1's state is compared. The three effects are always switched together, so it
	/// stands for all of them.
	/// </summary>
	private void SetFireStart(bool isVisible)
	{
		//켜져있어라고 명령이 "안으면" 실행 
		if(fireStart1.gameObject.active != isVisible)
			{
				fireStart1.gameObject.SetActive(isVisible);
				fireStart2.gameObject.SetActive(isVisible);
				fireStart3.gameObject.SetActive(isVisible);
			}
	}
	
	private void ProcessShoot()
	{
		//shootFrame은 연사력을 조절하기 위한 변수
		if( control.GetShootKey() )
		{
			// Fires on every third frame the key is held, starting with the first because
			// shootFrame begins at 0. At 60 frames per second that is 20 volleys a second.
			if( shootFrame % 3 == 0 )
			{
				//발사 사운드(보이스 o)
				sfxPlayer.PlayFxSound(1);
				
				if( heroIndex == 0 )
				{
					//슬로우 모드가 아닐 때
					if( !isSlowMode )
					{
						ShootNormal();
					}
					else
					{
						//슬로우 모드일 때 
						ShootSlow();
					}
					
					//슈퍼 모드라면
					if( modeState != MODE_STATE_NORMAL )
					{
						//60프레임에 맞춰 (0.5초)에 맞춰 발사
						if( shootFrame % 30 == 0 )
						{
							//발사 사운드(보이스 x)
							sfxPlayer.PlayFxSound(9);
							
							for( int i = 0; i < 8; i++ ) 
							{
								bulletManager.GetHomingShot().StartLockOnLaser(transform.position , i * 45);
							}
						}
					}
				}
				else

                {
					//슬로우 모드가 아닐 때 
					if( !isSlowMode )
					{
						girlShoot.ShootNormal();
					}
					else
					{
						//슬로우 모드일 때 
						girlShoot.ShootSlow();
					}
				}
			}
			
			SetFireStart(true);
			shootFrame++;
		}
		else
		{
			//발사 모드 아웃(손에 들고있는 것만 비활성화)
			SetFireStart(false);
			
			//레이져 모드 비활성화
            if (leftLaser.IsLaserActive())
            {
                leftLaser.SetActiveObject(false);
				
                rightLaser.SetActiveObject(false);
				
                leftLaser2.SetActiveObject(false);
				
                rightLaser2.SetActiveObject(false);
            }
		}
		//슬로우 모드일 경우(슬로우 모드 변경) 서브 옵션 모드 변경
		if( control.GetSlowMoveKey() )
		{
			//슬로우 모드 상태
			isSlowMode = true;
			
			//get Graze ui slow mode
			if( grazeUI.IsRender() == false )
			{
				grazeUI.ShowUI(true);
			}
			
			if( heroIndex == 0 )
			{
				if( optionState != 1 )
				{
					optionState = 1;
					leftOption.SetOptionPos(optionState);
					rightOption.SetOptionPos(optionState);
				}
			}
		}
		else
		{
			//기본값 지정
			if( grazeUI.IsRender() == true )
			{
				if( modeState == MODE_STATE_NORMAL )
				{
					grazeUI.ShowUI(false);
					// shootFrame resets only here, with the slow key released and the graze UI
					// showing in normal mode, or on continue. Otherwise it keeps counting across
					// releases of the shoot key.
					shootFrame = 0;
				}
			}
			
			if( heroIndex == 0 )
			{
				if( optionState != 0 )
				{
					optionState = 0;
					leftOption.SetOptionPos(optionState);
					rightOption.SetOptionPos(optionState);
				}
			}
			
			isSlowMode = false;
		}
		
		//영혼 회수 모드 키를 눌렀다면 변경... 
		//변경 조건으로 영혼 게이지가 가득 찼을 경우로 하자(또는 슈퍼 모드를 발동중이라면)
		if( control.GetSkillKey() )
		{
			//초필살 상태 
			if( modeState == MODE_STATE_SECOND_COLLECT  )
			{
				// In this mode a bomb is allowed only once SecondCollect has reached frame 90. The
				// return keeps the skill key from doing anything else here.
				if( shakeFrame >= 90 )
				{
					StartBomb();
				}
				
				return;
			}
			//영혼 회수 모드 
			else if( modeState == MODE_STATE_SOUL_COLLECT )
			{
				//키를 새로 눌렀을 때만 처리
				if( isReadySecondCollect == false )
				{
					//보조 코어 영혼 수집 시작 시도
					StartSecondCollect();
					
					//보조 코어 영혼 수집 모드 (게이지 양 50% 증가)
					if( m_secondSoulColMode == 1 )
					{
						//m_secondSoulColState가 0이 아니면 보조 영혼 수거 모드 진행 중
						if( m_secondSoulColState != SECOND_SOUL_COL_STATE_NONE )
						{
							StartBomb();
						}
					}
				}
				
				return;
			}

            //게이지가 가득 찼다면
			if( grazeCount >= m_soulColGaugeMax )
			{
				//안내 이펙트 끄기
				soulColOkEff.gameObject.SetActive(false);
				
				//수행 그래픽 카운트 리셋 
				nowGrazeFrame = 0;
				
				//기존 총알 제거
				bulletManager.HideBullet(0);
				

				//on background color soul collect begin
				soulCollectDirection.StartSoulCollect();

				//change mode
				modeState = MODE_STATE_SOUL_COLLECT;
				
				//get cameare
				cameraShake.ShakeOn(0);
				
				//reset before graze animation
				grazeUI.SetGrazeMaxEff(false);
				
				//set hero shield
				StartCoroutine(StartInvincible(220));
				
				uiCamera.ShakeOn(2);
				
				if( heroIndex == 1 )
				{
					//걸 setHeroMode 수집 모드로 바꾸고, 
					girlShoot.SetHeroMode(1);
					girlShoot.StartSubShoot(0);
				}
				
				isReadySecondCollect = true;
				
				spiritGem.StartSoulCollect(0);
				
			}
			else 
			{
				//폭탄 사용
				StartBomb();
			}
		} else if(isReadySecondCollect) isReadySecondCollect = false;
	}
	
	//폭탄 공격 시작 처리
	private void StartBomb()
	{
		//남은 폭탄이 있고 폭탄이 발사 중이 아닐 때
		if( ingameUI.GetBombCount() > 0 && !kangrimBomb.IsShootBomb() )
		{
			//해당 궁극기 시작 시 무적 설정 시작
			StartCoroutine(StartInvincible(220));
			
			//기존 총알 제거
			bulletManager.HideBullet(0);
			
			//"KangrimBomb" (kangrim스크립트가 적용된)게임 오브젝트로 폭탄 발사
			kangrimBomb.ShootBomb();
			
			//폭탄 갯수 감소
			ingameUI.SetBombCount(ingameUI.GetBombCount() - 1);
		}
	}
	
	private void StartSecondCollect()
	{
		// In mode 0 the second collect costs one bomb and starts at once. In mode 1 it costs
		// nothing but needs the extra gauge to be FULL, and the state returns to NONE.
		if( m_secondSoulColMode == 0 )
		{
			if( ingameUI.GetBombCount() > 0 )
			{
				//폭탄 하나 소모
				ingameUI.SetBombCount(ingameUI.GetBombCount() - 1);
				
				//초필살 바로 실행
				StartSecondSoulCollect();
			}
		}//이건 보조 코어 영혼 수집 모드 프로세스 
		else
		{
			//발동 상태라면, 초필살 모드 실행.
			if( m_secondSoulColState == SECOND_SOUL_COL_STATE_FULL )
			{
				m_secondSoulColState = SECOND_SOUL_COL_STATE_NONE;
				StartSecondSoulCollect();
			}
		}
	}
	
	private void StartSecondSoulCollect()
	{
		// Zeroing shakeFrame below also closes the skill-key bomb until SecondCollect reaches
		// frame 90.
		modeState = MODE_STATE_SECOND_COLLECT;
		
		//set camera struggle
		cameraShake.ShakeOn(2);
		
		//리셋
		shakeFrame = 0;
		
		//넉백 이펙트가 사라지면서 보라색으로 채워지는 창이 나타남
		effManager.StartSoulCollectEffect();
		
		//배경 색 변화 밝아지고 어두워지고, 끝나면, 다크해짐.
		soulCollectDirection.StartSoulFadeOut();
		
		//효과음(soul charge process)
		sfxPlayer.PlayFxSound(6);
		
		if( heroIndex == 1 )
		{
			girlShoot.StartSubShoot(1);
			girlShoot.SetHeroMode(2);
		}
		
		//해당 궁극기 시작 시 무적 설정
		StartCoroutine(StartInvincible(220));
		
		//개인기 시작
		StartCoroutine(SecondCollect());
	}
	
	//보스 쓰러 뜨릴 때 강림 무적 모드 돌입
	public void BossDeadInvincible()
	{
		StartCoroutine(StartInvincible(1000));
	}
	
	//무적 상태를 설정하는 클래스
	private IEnumerator StartInvincible(int invincibleTime = 220)
	{
		// Frames are counted per yield, so the shield lasts invincibleTime + 1 frames. A value of
		// 220 gives 221 frames, about 3.7 s at 60 frames per second. invincibleFrame holds the frames
		// left: a shield started while one runs only moves its end later, and the running loop counts.
		if( invincibleFrame < invincibleTime + 1 ) invincibleFrame = invincibleTime + 1;
		if( isInvincible ) yield break;
		
		isInvincible = true;
		
		heroShield.gameObject.SetActive(true);
		
		while(isInvincible)
		{
			yield return null;
			
			invincibleFrame--;
			
			if( invincibleFrame <= 0 )
			{
				isInvincible = false;
				heroShield.gameObject.SetActive(false);
			}
		}
	}
	
	//데미지 모션 시작 클래스
	private IEnumerator StartDamageMotion()
	{
		SetHeroKey(true);
		isDamageMotion = true;
		
		//데미지 에니메이션...
		while( isDamageMotion )
		{
			yield return null;
				
			damageMotionFrame++;
			
			// Knock-back moves down only while above -3.9. damageSpeed starts at 3.0 and drops 0.1
			// per frame, so it is about zero when the 31-frame motion ends and is restored to 3.0.
			// Input stays locked for those 31 frames.
			if( transform.position.y > -3.9f )
			{
				transform.Translate(Vector3.down * damageSpeed * Time.smoothDeltaTime);
				damageSpeed -= 0.1f;
			}
			
			if( damageMotionFrame > 30 )
			{
				isDamageMotion = false;
				SetHeroKey(false);
				damageMotionFrame = 0;
				damageSpeed = 3.0f;
			}
		}
	}
	
	//영혼 회수!
	private IEnumerator SecondCollect()
	{
		//개인기 애니메이션 
		while( shakeFrame <= 90 )
		{
			// shakeFrame counts from the zero set in StartSecondSoulCollect. At 40 the bomb
			// animation starts, at 90 the super attack begins, and the loop exits after 91.
			yield return null;
			//offbackground
			if( shakeFrame == 40 )
			{
				SetAnimation(MOTION_SOUL_COL);
			}
			
			if( shakeFrame >= 90 )
			{
				//UI 영혼 수집 연출
				spiritGem.StartSoulCollect(1);
				
				//초필살 버튼 UI 기계 조작 시행
				secondColUI.StartSecondCollection();
				
				//사운드 출력
				sfxPlayer.PlayFxSound(4);
				
				//카메라 흔들림 정지
				cameraShake.ShakeOff();
				
				//모든 총알 제거
				bulletManager.HideBullet(0);
				
				if( m_secondSoulColMode == 1 )
				{
					m_secondSoulGauge = 0;
					grazeUI.SetSecondSoulGauge(0);
				}
				
				// Refilling the main gauge gives the super attack its full drain time in
				// ProcessGraze.
				grazeCount = (int)m_soulColGaugeMax;
				
				//이펙트 생성!
				GameObject gameObj = (GameObject)Instantiate(secondColEffect, transform.position ,Quaternion.identity);
				//1초 뒤에 제거함
				Destroy(gameObj , 1.0f);
				
				//초필살 시작
				isSuperBullet = true;
			}
			
			shakeFrame++;
		}
	}
	
	private void ShootNormal()
	{
		if( optionState != 0 )
		{
			optionState = 0;
			leftOption.SetOptionPos(optionState);
			rightOption.SetOptionPos(optionState);
		}
		
		//발사 슛 처리
		shootPos = transform.position;
		// Seven bullets per volley: 90 at the centre, 85/95 at ±0.3, 80/100 at ±1.0 and 70/110 at
		// ±1.3, with angles opening as the offset grows. Only the inner three pass the extra flag
		// in second collect.
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos);
				break; 
			
			case MODE_STATE_SOUL_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos);
				break;
				
			case MODE_STATE_SECOND_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos, true);
				break;
		}
		
		shootPos = transform.position;
		shootPos.x += 0.3f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
				case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				heroBullet.gameObject.SetActive(true);
				
				heroBullet.SetBulletInfo(85 , 0.3f , shootPos);
				break; 
			
			case MODE_STATE_SOUL_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				heroBullet.gameObject.SetActive(true);
				
				heroBullet.SetBulletInfo(85 , 0.3f , shootPos);
				break;
				
			case MODE_STATE_SECOND_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(85 , 0.3f , shootPos, true);
				break;
		}
		
		shootPos = transform.position;
		shootPos.x -= 0.3f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				
				heroBullet.SetBulletInfo(95 , 0.3f , shootPos);
				break; 
			
			case MODE_STATE_SOUL_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				
				heroBullet.SetBulletInfo(95 , 0.3f , shootPos);
				break;
				
			case MODE_STATE_SECOND_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(95 , 0.3f , shootPos, true);
				break;
		}
		
		shootPos = transform.position;
		shootPos.x += 1.0f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				break; 
			
			default :
				heroBullet = bulletManager.GetSoulColBullet();
				break;
		}
		
		//불을 키고
		heroBullet.gameObject.SetActive(true);
		heroBullet.SetBulletInfo(80 , 0.3f , shootPos);
		
		shootPos = transform.position;
		shootPos.x += 1.3f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				break; 
			
			default :
				heroBullet = bulletManager.GetSoulColBullet();
				break;
		}
		
		//불을 키고
		heroBullet.gameObject.SetActive(true);
		heroBullet.SetBulletInfo(70 , 0.3f , shootPos);
		
		shootPos = transform.position;
		shootPos.x -= 1.0f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				break; 
			
			default :
				heroBullet = bulletManager.GetSoulColBullet();
				break;
		}
		
		//불을 키고
		heroBullet.gameObject.SetActive(true);
		heroBullet.SetBulletInfo(100 , 0.3f , shootPos);
		
		shootPos = transform.position;
		shootPos.x -= 1.3f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				break; 
			
			default :
				heroBullet = bulletManager.GetSoulColBullet();
				break;
		}
		
		//불을 키고
		heroBullet.gameObject.SetActive(true);
		heroBullet.SetBulletInfo(110 , 0.3f , shootPos);
		
		
		
		//레이져 위치를 강림 손에 위치시킴, 레이져 총구 위치 설정
		//Slow 방식에서 바꾸었을 때, 다시 원래 normal 레이저 위치로 wa룬시킴
		if(leftLaser2.transform.localPosition.x != -2.1f)
		{
			// The test compares against the exact value last assigned, so this repositioning runs
			// once per switch from slow to normal firing. The slow path tests -0.76 the same way.
			laserPos.x = -2.1f;
			laserPos.y = -0.11f;
			
			leftLaser2.transform.localPosition = laserPos;
			
			leftLaser2.SetRotate(5.0f);
			
			laserPos.x = 2.1f;
			laserPos.y = -0.11f;
			
			rightLaser2.transform.localPosition = laserPos;

			rightLaser2.SetRotate(355.0f);
		}
		
		//만약 슈퍼 공격 모드라면 레이져 공격도 수행함
		if( modeState == MODE_STATE_SECOND_COLLECT )
		{
			if( isSuperBullet )
			{
				if( !leftLaser.IsLaserActive() )
				{
					leftLaser.SetActiveObject(true);
					leftLaser.SetRotate(5.0f);
					
					leftLaser2.SetActiveObject(true);
					
					rightLaser.SetActiveObject(true);
					rightLaser.SetRotate(355.0f);
					
					rightLaser2.SetActiveObject(true);
				}
				
				
				//각 레이져 발사!
				laserBullet = bulletManager.GetLaserBullet();
				laserBullet.gameObject.SetActive(true);
				laserBullet.SetBulletInfo(95 , 0.3f , leftLaser.transform.position);
				
				laserBullet = bulletManager.GetLaserBullet();
				laserBullet.gameObject.SetActive(true);
				laserBullet.SetBulletInfo(95 , 0.3f , leftLaser2.transform.position);
				
				laserBullet = bulletManager.GetLaserBullet();
				laserBullet.gameObject.SetActive(true);
				laserBullet.SetBulletInfo(85 , 0.3f , rightLaser.transform.position);
				
				laserBullet = bulletManager.GetLaserBullet();
				laserBullet.gameObject.SetActive(true);
				laserBullet.SetBulletInfo(85 , 0.3f , rightLaser2.transform.position);
			}
		}
	}
	
	private void ShootSlow()
	{
		//발사 슛 처리
		shootPos = transform.position;
		// The slow volley is narrower: 90 at the centre and ±0.2, 92/88 at ±0.7, and 92/88 at
		// ±1.0.
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos);
				break; 
			
			case MODE_STATE_SOUL_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos);
				break;
				
			case MODE_STATE_SECOND_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos, true);
				break;
		}
		
		shootPos = transform.position;
		shootPos.x += 0.2f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos);
				break; 
			
			case MODE_STATE_SOUL_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos);
				break;
				
			case MODE_STATE_SECOND_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos, true);
				break;
		}
		
		shootPos = transform.position;
		shootPos.x -= 0.2f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos);
				break; 
			
			case MODE_STATE_SOUL_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos);
				break;
				
			case MODE_STATE_SECOND_COLLECT :
				heroBullet = bulletManager.GetSoulColBullet();
				//불을 키고
				heroBullet.gameObject.SetActive(true);
				heroBullet.SetBulletInfo(90 , 0.3f , shootPos, true);
				break;
		}
		
		shootPos = transform.position;
		shootPos.x += 0.7f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				break; 
			
			default :
				heroBullet = bulletManager.GetSoulColBullet();
				break;
		}
		
		//불을 키고
		heroBullet.gameObject.SetActive(true);
		
		heroBullet.SetBulletInfo(92 , 0.3f , shootPos);
		
		shootPos = transform.position;
		shootPos.x += 1.0f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				break; 
			
			default :
				heroBullet = bulletManager.GetSoulColBullet();
				break;
		}
		
		//불을 키고
		heroBullet.gameObject.SetActive(true);
		
		heroBullet.SetBulletInfo(92 , 0.3f , shootPos);
		
		shootPos = transform.position;
		shootPos.x -= 0.7f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				break; 
			
			default :
				heroBullet = bulletManager.GetSoulColBullet();
				break;
		}
		
		//불을 키고
		heroBullet.gameObject.SetActive(true);
		
		heroBullet.SetBulletInfo(88 , 0.3f , shootPos);
		
		shootPos = transform.position;
		shootPos.x -= 1.0f;
		shootPos.y += 0.5f;
		
		switch(modeState) 
		{
			case MODE_STATE_NORMAL : 
				heroBullet = bulletManager.GetHeroBullet();
				break; 
			
			default :
				heroBullet = bulletManager.GetSoulColBullet();
				break;
		}
		
		//불을 키고
		heroBullet.gameObject.SetActive(true);
		
		heroBullet.SetBulletInfo(88 , 0.3f , shootPos);
		
		
		//레이져 위치를 강림 손에 위치시킴, 레이져 총구 위치 설정
		//Normal 방식에서 바꾸었을 때, slow 레이저 위치로 이동시킴
		if(leftLaser2.transform.localPosition.x != -0.76f)
		{
			// In slow firing the second lasers move in toward the body and point straight ahead at
			// rotation 0.
			laserPos.x = -0.76f;
			laserPos.y = 0.4f;
			
			leftLaser2.transform.localPosition = laserPos;
			
			leftLaser2.SetRotate(0f);
			
			laserPos.x = 0.8f;
			laserPos.y = 0.4f;
			
			rightLaser2.transform.localPosition = laserPos;

			rightLaser2.SetRotate(0f);
		}
		
		//만약 슈퍼 공격 모드라면 레이져 공격도 수행함
		if( modeState == MODE_STATE_SECOND_COLLECT )
		{
			if( isSuperBullet )
			{
				if( !leftLaser.IsLaserActive() )
				{
					leftLaser.SetActiveObject(true);
					leftLaser.SetRotate(5.0f);
					
					leftLaser2.SetActiveObject(true);
					
					rightLaser.SetActiveObject(true);
					rightLaser.SetRotate(355.0f);
					
					rightLaser2.SetActiveObject(true);
				}
				
				
				//각 레이져 발사!
				laserBullet = bulletManager.GetLaserBullet();
				laserBullet.gameObject.SetActive(true);
				laserBullet.SetBulletInfo(95 , 0.3f , leftLaser.transform.position);
				
				laserBullet = bulletManager.GetLaserBullet();
				laserBullet.gameObject.SetActive(true);
				laserBullet.SetBulletInfo(90 , 0.3f , leftLaser2.transform.position);
				
				laserBullet = bulletManager.GetLaserBullet();
				laserBullet.gameObject.SetActive(true);
				laserBullet.SetBulletInfo(85 , 0.3f , rightLaser.transform.position);
				
				laserBullet = bulletManager.GetLaserBullet();
				laserBullet.gameObject.SetActive(true);
				laserBullet.SetBulletInfo(90 , 0.3f , rightLaser2.transform.position);
			}
		}
	}
	
	/////////////////////////////
	//처음 위치 잡는 부분
	public void StartFirstPos()
	{
		isStartFirstPos = true;
		heroPos = transform.position;
		heroPos.y = -6.5f;
		firstPosSpeed = 0.2f;
		transform.position = heroPos;
		StartCoroutine(ProcessFirstPos());
	}
	
	private IEnumerator ProcessFirstPos()
	{
		while(isStartFirstPos)
		{
			yield return null;
			
			if( !isPause )
			{
				// Speed starts at 0.2 and drops 0.0025 per frame. The hero rises for 80 frames,
				// about 8.1 units to y ≈ 1.6, then falls at up to 0.05 per frame until y ≤ -3.6,
				// when input returns. Paused frames skip both the motion and the slowdown.
				heroPos.y += firstPosSpeed;
				transform.position = heroPos;
				
				if( firstPosSpeed > -0.05f )
				{
					firstPosSpeed -= 0.0025f;
				}
				if( firstPosSpeed < 0.0f )
				{
					if( transform.position.y <= -3.6 )
					{
						isStartFirstPos = false;
						firstPosSpeed = 0.0f;
						SetHeroKey(false);
					}
				}
			}
		}
	}
	
	//////////////////////////////
	//Dead Motion
	//강림, 소녀 모습이 사라지고, 들어가는 모션
	private void StartDeadMotion()
	{
		uiCamera.ShakeOff();
		SetHeroKey(true);
		heroPos = transform.position;
		deadFrame = 0;
		StartCoroutine(ProcessDeadMotion());
	}
	
	private IEnumerator ProcessDeadMotion()
	{
		isDeadMotion = true;
		modeState = MODE_STATE_DEAD;
		// The collider stays off until ProcessContinueMotion ends, so no hits register while dying
		// or rising back in.
		GetComponent<BoxCollider2D>().enabled = false;
		leftLaser.SetActiveObject(false);
		rightLaser.SetActiveObject(false);
		leftLaser2.SetActiveObject(false);
		rightLaser2.SetActiveObject(false);
		isSuperBullet = false; 
		
		while(isDeadMotion)
		{
			yield return null;
			
			// Each frame the hero sinks 0.1 and moves 0.05 in z. After about 122 frames, life-type
			// mode 0 pauses the game, and other modes continue only while lives remain.
			heroPos.z += 0.05f;
			heroPos.y -= 0.1f;
			transform.position = heroPos;
			
			if( deadFrame > 120)
			{
				isDeadMotion = false;
				
				//라이프 타입 모드
				if(m_lifeTypeMode == 0)
				{
					control.StartPause();
				}
				else
				{
					//라이프가 잔량이 있다면 컨티뉴 처리 아님 pause - Game end
					if(ingameUI.GetLifeCount() <= 0)
					{
						control.StartPause();
					}
					else
					{
						//컨티뉴 처리
						StartContinue(true);
					}
 				}
			}
			
			deadFrame++;
		}
	}
	
	//Continue process
	public void StartContinue(bool isLifeTypeCountMode = false)
	{
		//만약 강림이 아니라 소녀라면 이펙트 원위치 시키기
		if( heroIndex == 1 )
		{
			girlShoot.SetHeroMode(0);
		}
		
		StartCoroutine(StartInvincible());
		StartCoroutine(ProcessContinueMotion());
		
		//모드 초기화
		modeState = MODE_STATE_NORMAL;
		
		//라이프 카운트를 4개로, 또한 폭탄도 4개 만들어줌
		if( isLifeTypeCountMode == false )
		{
			ingameUI.SetLifeCount(4);
			ingameUI.SetBombCount(4);
			scoreUI.InitScore();
			
			//화면에 쌓여있는 점수를 리셋하도록 함
			PlayerPrefs.SetString("SCOREITEMCOUNTALL", "0");
			PlayerPrefs.SetInt("SCOREITEMCOUNT", 0);
			PlayerPrefs.SetString("SCORE", "0");
		}
		else
		{
			ingameUI.SetBombCount(4);
		}

		shootFrame = 0;
		
		//그레이즈 카운트 초기화	
		grazeCount = 0;
		m_secondSoulGauge = 0;
		
		//그레이즈 카운트 UI에 반영
		grazeUI.SetGrazeGauge(grazeCount);

		//효과 초기화
		grazeUI.SetGrazeMaxEff(false);
		soulColOkEff.gameObject.SetActive(false);
		grazeUI.SetSecondSoulGauge(0);
		
		//효과 비활성화
		spiritGem.EndSoulCollect();
		
		//리셋 처리 보조코어 영혼 초기화	
		m_secondSoulColState = SECOND_SOUL_COL_STATE_NONE;
	}
	
	
	//컨티뉴 모션 시작
	private IEnumerator ProcessContinueMotion()
	{
		isContinueMotion = true;
		
		heroPos.x = -0.38f;
		heroPos.y = -6.5f;
		heroPos.z = 0;
		
		transform.position = heroPos;
		
		while(isContinueMotion)
		{
			yield return null;
			
			// Rising 0.1 per frame from -6.5 to -2.0 takes 45 frames. Input, the collider and a
			// bullet clear return at the end, while the shield started in StartContinue keeps
			// running.
			heroPos.y += 0.1f;
			transform.position = heroPos;
			
			if( transform.position.y >= -2.0f )
			{
				isContinueMotion = false;
				
				SetHeroKey(false);
				GetComponent<BoxCollider2D>().enabled = true;
				
				//기존 총알 제거
				bulletManager.HideBullet(0);
			}
		}
	}
}
