/*
 * Moves one reusable bullet through one, two or three timed phases, each straight, aimed at the
 * hero, turning by a growing angle, or changing speed, and ends it when it leaves the play area or
 * is hidden. A spawner calls one SetBulletInfo variant, which also resets per-shot state, then
 * optionally SetAddDir, SetAddSpeed and SetSize, then StartShoot. UpdateBullet then advances the
 * bullet by one step per call: it adds the current velocity to a stored position, grants graze and
 * toggles the collider by hero distance, and checks the bounds. Ending a bullet either resets a
 * looping bullet for its next shot or parks it off screen and deactivates it, after a short delay
 * if it was hit.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour {
	/// <summary>
	/// Settings for one phase: angle in degrees, distance moved per call, per-call speed change for
	/// the speed-change type, one of the BULLET_TYPE constants, sprite choice (1 arrow, 2 big
	/// arrow, anything else normal) and how many calls the phase lasts.
	/// </summary>
	private struct SBulletInfo{
		public int dir;
		public float speed;
		public float addSpeed;
		public int bulletType;
		public int picType;
		public int transTime;
		/// <summary>
		/// Clear resets only dir and speed, so type, picture, addSpeed and transTime keep their old
		/// values until they are written again.
		/// </summary>
		public void Clear() { dir=0 ; speed=0 ;}
	}
	private Transform transform;
	private ScoreSoulManager soulManager;
	
	public bool isLoop = false;		//반복되어서 카운팅되는 총알
	public bool isAniBullet = false;	//애니메이션 되는 총알인지
	public bool isSetPicType = false;	//그림 확정되었는지
	private bool isSetAni = false;		//애니메이션 되는 그림 설정이 되었는지
	
	private BulletPic bulletPic;		//현재 적용된 총알 그림
	private BulletPic norBulletPic;	//총알 그림
	private BulletPic arrowBulletPic;	//화살 알 그림
	private BulletPic bigArrowBulletPic;	//큰 화살 알 그림
	private ScoreUI scoreUI;
	
	private const int BULLET_TYPE_DIR = 0;			//그냥 한 쪽 방향	
	private const int BULLET_TYPE_TARGET = 1;		//타겟 각도 참조
	private const int BULLET_TYPE_CIRCLE = 2;		//원의 방향으로
	private const int BULLET_TYPE_CHANGE_SPEED = 3;	//탄속 변화
	
	private BoxCollider2D collision;	//충돌 컴포넌트
	private Util util;
	private Hero hero;
	
	/// <summary>
	/// Calls spent in phase 1; the three-phase mover zeroes it at the switch and then uses it as an
	/// aim-once flag in phase 2, and transCount2 plays the same two roles for phase 2 and phase 3.
	/// </summary>
	private int transCount = 0;	//현재의 카운트
	private int transCount2 = 0;	//현재의 카운트2
	/// <summary>
	/// Set by the SetBulletInfo variant that ran last: 0 for one phase, 1 for two, 2 for three;
	/// UpdateBullet picks the mover from it.
	/// </summary>
	private int transType = 0;
	/// <summary>
	/// isTrans is set when phase 1 ends and isTrans2 when phase 2 ends.
	/// </summary>
	private bool isTrans = false;
	private bool isTrans2 = false;
	private bool isHideBullet = false;
	private bool pause;
	private bool isEliAttackMove = false;
	/// <summary>
	/// Hero distance at or below which each UpdateBullet call grants one graze; Start may replace
	/// this default according to difficulty.
	/// </summary>
	private float m_addGrazeDistance = 0.95f;
	/// <summary>
	/// Read from the SOULGAUGEMODE preference; graze is granted only while it is 0.
	/// </summary>
	private int m_addGrazeMode = 0;
	
	/// <summary>
	/// nextPosVec is the displacement added each call; posVec holds the bullet position and is
	/// written to the transform after each step.
	/// </summary>
	private Vector3 nextPosVec = new Vector3(0,0,0);
	private Vector3 posVec = new Vector3(0,0,0);
	
	private bool isStart = false;
	private bool isPause = false;
	private bool isEnd = false;
	
	/// <summary>
	/// After a hit the bullet stays active while UpdateBullet counts calls in waitUnActiveCount,
	/// then deactivates it.
	/// </summary>
	private bool isWaitUnActive = false;
	private bool setDir1 = false;
	private bool setDir2 = false;
	private int waitUnActiveCount = 0;
	private SBulletInfo bulletInfo1 = new SBulletInfo();
	private SBulletInfo bulletInfo2 = new SBulletInfo();
	private SBulletInfo bulletInfo3 = new SBulletInfo();
	private float shotSpeed1, shotSpeed2, shotSpeed3;	// the speeds as shot, given back to a looping bullet by EndBullet
	/// <summary>
	/// addDir is the running angle offset in degrees that a circle-type phase adds to its base dir;
	/// beforeAddDir is the offset last used to build the velocity.
	/// </summary>
	private float addDir = 0;	//각도건 속도건 총알에 대해서 몇번 더해질 것이냐
	private float addValue = 0;	//각도건 속도건 총알에 대해서 몇번 더해질 것이냐
	private float addValue2 = 0;	//각도건 속도건 총알에 대해서 몇번 더해질 것이냐
	private float addValue3 = 0;	//각도건 속도건 총알에 대해서 몇번 더해질 것이냐
	private float beforeAddDir = 0;	//이전의 각도
	private float size1 = 0;
	private float size2 = 0;
	private float size3 = 0;
	
	/// <summary>
	/// Hides all three sprites so StartShoot can show just one. Every SetBulletInfo variant runs
	/// this, so SetAddDir values set earlier are zeroed, while sizes, addSpeed and the phase 2 and
	/// 3 data are left as they were.
	/// </summary>
	void Init(){
		addDir = 0;
		addValue = 0;
		addValue2 = 0;
		addValue3 = 0;
		beforeAddDir = 0;
		isTrans = false;
		isTrans2 = false;
		transCount = 0;
		transCount2 = 0;
		isHideBullet = false;
		bulletInfo1.Clear();
		transform.localScale = new Vector3(1,1,1);
		norBulletPic.GetComponent<Renderer>().enabled = false;
		arrowBulletPic.GetComponent<Renderer>().enabled = false;
		bigArrowBulletPic.GetComponent<Renderer>().enabled = false;
	}
	/// <summary>
	/// Caches scene objects found by name and the three child sprites, then turns off the collider
	/// and the GameObject, so the bullet stays inactive until StartShoot activates it.
	/// </summary>
	void Awake(){
		transform = GetComponent<Transform>();
		util = GameObject.Find("GameManager").GetComponent<Util>();
		soulManager = GameObject.Find("GameManager").GetComponent<ScoreSoulManager>();
		hero = GameObject.Find("Hero").GetComponent<Hero>();
		norBulletPic = transform.FindChild("NormalBulletPic").GetComponent<BulletPic>();
		arrowBulletPic = transform.FindChild("ArrowBullet2Pic").GetComponent<BulletPic>();
		bigArrowBulletPic = transform.FindChild("ArrowBulletPic").GetComponent<BulletPic>();
		scoreUI = GameObject.Find ("Score").GetComponent<ScoreUI>();
		
		norBulletPic.GetComponent<Renderer>().enabled = false;
		arrowBulletPic.GetComponent<Renderer>().enabled = false;
		bigArrowBulletPic.GetComponent<Renderer>().enabled = false;
		
		m_addGrazeMode = PlayerPrefs.GetInt("SOULGAUGEMODE");
		
		collision = GetComponent<BoxCollider2D>();
		collision.enabled = false;
		gameObject.SetActive (false);
		
	}
	/// <summary>
	/// Difficulty 0 takes the graze distance from EnvValue; 1 and 2 set 0.95, and any other value
	/// keeps the field's initial 0.95.
	/// </summary>
	void Start(){
		switch( PlayerPrefs.GetInt("DIFFICULT"))
		{
		case 0:
			m_addGrazeDistance = EnvValue.ADD_GRAZE_DISTANCE;
			break;
			
		case 1:
			m_addGrazeDistance = 0.95f;
			break;
			
		case 2:
			m_addGrazeDistance = 0.95f;
			break;

		}
	}
	
	/// <summary>
	/// Checked first in UpdateBullet; while set, the bullet neither moves nor counts down toward
	/// deactivation.
	/// </summary>
	void OnPauseGame(){
		isPause = true;
	}
	
	void OnResumeGame(){
		isPause = false;
	}
	
	/// <summary>
	/// Type 0, 1 or 2 picks the phase whose per-call speed change is set, and other values are
	/// ignored. The value survives Init and EndBullet, so it carries over to later shots until it
	/// is set again.
	/// </summary>
	public void SetAddSpeed(int Type, float addSpeed){
		switch(Type){
		case 0:
			bulletInfo1.addSpeed = addSpeed;
			break;
		case 1:
			bulletInfo2.addSpeed = addSpeed;
			break;
		case 2:
			bulletInfo3.addSpeed = addSpeed;
			break;
		}
	}

	/// <summary>
	/// The order within one step is fixed: a pending hide first, then movement for the phase count
	/// in transType, then graze and collider, then the bounds check.
	/// </summary>
	public void UpdateBullet(){
		if(isPause)
			return;
		if(!gameObject.active)
			return;
		
		if(isStart){
			ProcessHideBullet();
			if(!isEliAttackMove){
				switch(transType){
				case 0:
					ProcessMoveBullet();
					break;
				case 1:
					ProcessMoveBullet2();
					break;
				case 2:
					ProcessMoveBullet3();
					break;
				}
				ProcessEnableCollision();
			}
			else{
				ProcessEliAttackMove();
			}
			ProcessBulletEnd();
		}
		else{
			// After EndBullet(true), calls one to four raise waitUnActiveCount from 0 to 4. The
			// fifth call deactivates the object and clears the flags so it can be set up again.
			if(isWaitUnActive)
				if(waitUnActiveCount >= 4){
					isWaitUnActive = false;
					isSetAni = false;
					waitUnActiveCount = 0;
					gameObject.SetActive(false);
				}
				else
					waitUnActiveCount++;
		}
	}
	
	/// <summary>
	/// Must follow a SetBulletInfo call. It saves the phase speeds, places the bullet with z forced
	/// to 0, aims a target-type first phase from the start point, activates the object and shows
	/// the sprite picked by the first phase's picType.
	/// </summary>
	public void StartShoot(Vector3 startPosVec){
		isStart = true;
		isEnd = false;
		posVec = startPosVec;
		posVec.z = 0;
		shotSpeed1 = bulletInfo1.speed;
		shotSpeed2 = bulletInfo2.speed;
		shotSpeed3 = bulletInfo3.speed;
		int picDir = bulletInfo1.dir;
		// For the target type, bulletInfo1.dir is an offset added to the hero direction: a hero
		// direction of 270 and a dir of 10 give a velocity along 280 degrees.
		if(bulletInfo1.bulletType == BULLET_TYPE_TARGET){
			float dir = util.GetHeroDir(startPosVec.x, startPosVec.y);
			if(bulletInfo1.dir != 0)
				dir += bulletInfo1.dir;
			
			// dir keeps the offset for the next shot of a looping bullet; the arrow sprite below
			// faces the aimed angle.
			picDir = (int)dir;
			nextPosVec.x = util.GetCosValue((int)dir) * bulletInfo1.speed;
			nextPosVec.y = util.GetSinValue((int)dir) * bulletInfo1.speed;
		}
		gameObject.SetActive(true);
		switch(bulletInfo1.picType){
		case 1:
			arrowBulletPic.SetDir(picDir+90);
			arrowBulletPic.GetComponent<Renderer>().enabled = true;
			break;
		case 2:
			bigArrowBulletPic.SetDir(picDir+90);
			bigArrowBulletPic.GetComponent<Renderer>().enabled = true;
			break;
		default:
			norBulletPic.GetComponent<Renderer>().enabled = true;
			break;
		}
	}
	
	/// <summary>
	/// Single phase: the velocity is speed along bulletDir and stays fixed unless the type turns or
	/// changes speed; StartShoot replaces it for the target type.
	/// </summary>
	public void SetBulletInfo(int type, int pic, int bulletDir, float bulletSpeed){
		util = GameObject.Find("GameManager").GetComponent<Util>();
		transType = BULLET_TYPE_DIR;
		Init();
		bulletInfo1.bulletType = type;
		bulletInfo1.dir = bulletDir;
		bulletInfo1.speed = bulletSpeed;
		bulletInfo1.bulletType = type;
		bulletInfo1.picType = pic;
		nextPosVec.x = util.GetCosValue(bulletDir) * bulletSpeed;
		nextPosVec.y = util.GetSinValue(bulletDir) * bulletSpeed;	
	}
	
	/// <summary>
	/// Two phases: the first lasts _transTime calls, then the second phase's type, angle and speed
	/// take over. The starting velocity comes from the first phase.
	/// </summary>
	public void SetBulletInfo2(int type, int pic, int bulletDir, float bulletSpeed, int _transTime,
	int type2, int pic2, int bulletDir2, float bulletSpeed2){
		util = GameObject.Find("GameManager").GetComponent<Util>();
		transType = 1;
		Init();
		bulletInfo1.bulletType = type;
		bulletInfo1.dir = bulletDir;
		bulletInfo1.speed = bulletSpeed;
		bulletInfo1.bulletType = type;
		bulletInfo1.picType = pic;
		bulletInfo1.transTime = _transTime;
		
		bulletInfo2.bulletType = type2;
		bulletInfo2.dir = bulletDir2;
		bulletInfo2.speed = bulletSpeed2;
		bulletInfo2.bulletType = type2;
		bulletInfo2.picType = pic2;

		nextPosVec.x = util.GetCosValue(bulletDir) * bulletSpeed;
		nextPosVec.y = util.GetSinValue(bulletDir) * bulletSpeed;	
	}
	
	/// <summary>
	/// Three phases; phase 3 takes no transTime because it runs until the bullet ends.
	/// </summary>
	public void SetBulletInfo3(int type, int pic, int bulletDir, float bulletSpeed, int _transTime,
	int type2, int pic2, int bulletDir2, float bulletSpeed2, int _transTime2,
	int type3, int pic3, int bulletDir3, float bulletSpeed3){
		util = GameObject.Find("GameManager").GetComponent<Util>();
		transType = 2;
		Init();
		bulletInfo1.dir = bulletDir;
		bulletInfo1.speed = bulletSpeed;
		bulletInfo1.bulletType = type;
		bulletInfo1.picType = pic;
		bulletInfo1.transTime = _transTime;
		
		bulletInfo2.dir = bulletDir2;
		bulletInfo2.speed = bulletSpeed2;
		bulletInfo2.bulletType = type2;
		bulletInfo2.picType = pic2;
		bulletInfo2.transTime = _transTime2;	

		bulletInfo3.dir = bulletDir3;
		bulletInfo3.speed = bulletSpeed3;
		bulletInfo3.bulletType = type3;
		bulletInfo3.picType = pic3;
		
		nextPosVec.x = util.GetCosValue(bulletDir) * bulletSpeed;
		nextPosVec.y = util.GetSinValue(bulletDir) * bulletSpeed;	
	}
	
	/// <summary>
	/// Per-call angle steps in degrees for circle-type phases 1 to 3, where a negative step turns
	/// the other way. Must be called after SetBulletInfo, because its Init zeroes them.
	/// </summary>
	public void SetAddDir(float dir1 = 0, float dir2=0, float dir3=0){
		addValue = dir1;
		addValue2 = dir2;
		addValue3 = dir3;
	}
	
	/// <summary>
	/// The one-phase and two-phase movers apply size1 as the x and y scale on every call, and 0
	/// leaves the scale unchanged. Init does not reset these values, so they persist across shots.
	/// </summary>
	public void SetSize(float bulletSize1, float bulletSize2=0, float bulletSize3=0){
		size1 = bulletSize1;
		size2 = bulletSize2;
		size3 = bulletSize3;			
	}
	
	private void ProcessMoveBullet(){
		if(!gameObject.active)
			return;
		
		if(size1 != 0)
			transform.localScale = new Vector3(size1, size1,0);
		
		// The offset grows by addValue each call, but the velocity is rebuilt only once it has
		// moved at least 1 degree past the last offset used, truncated to whole degrees. With a
		// step of 0.4, rebuilds happen at 1.2 and 2.4, using dir+1 and dir+2.
		if(bulletInfo1.bulletType == BULLET_TYPE_CIRCLE){
			if(addValue >= 0)	{	
				addDir += addValue;
				//360도가 넘었을 경우 0도로 내림. 비교를 0~359의 값으로 하기 위함
				if(addDir >= 360){
					addDir = 0;
					beforeAddDir = 1;
				}
				//현재의 총알각도가 이전의 각도에서 1도 이상 변했을 경우에만 새로 벡터 계산. 원래는 계산량(sin,cos계산)목적이었으나
				//이젠 탄막에 그어진 줄이 안보이도록 하는 목적이됨
				if(addDir - beforeAddDir >= 1f){
					beforeAddDir = addDir;
					nextPosVec.x = util.GetCosValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
					nextPosVec.y = util.GetSinValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
					switch(bulletInfo1.picType){
						case 1:
						arrowBulletPic.SetDir(bulletInfo1.dir+beforeAddDir+90f);
						break;
						case 2:
						bigArrowBulletPic.SetDir(bulletInfo1.dir+beforeAddDir+90f);
						break;
					}
				}
			}
			else{
				addDir += addValue;
				//360도가 넘었을 경우 0도로 내림. 비교를 0~359의 값으로 하기 위함
				if(addDir <= -360){
					addDir = 0;
					beforeAddDir = -1;
				}
				//현재의 총알각도가 이전의 각도에서 1도 이상 변했을 경우에만 새로 벡터 계산. 원래는 계산량(sin,cos계산)목적이었으나
				//이젠 탄막에 그어진 줄이 안보이도록 하는 목적이됨
				if(addDir - beforeAddDir <= -1f){
					beforeAddDir = addDir;
					nextPosVec.x = util.GetCosValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
					nextPosVec.y = util.GetSinValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
				}
			}		
		}else if(bulletInfo1.bulletType == BULLET_TYPE_CHANGE_SPEED){
			bulletInfo1.speed += bulletInfo1.addSpeed;
			nextPosVec.x = util.GetCosValue(bulletInfo1.dir) * bulletInfo1.speed;
			nextPosVec.y = util.GetSinValue(bulletInfo1.dir) * bulletInfo1.speed;
		}
		// The position comes from posVec, not from the transform, so other changes to the
		// transform are overwritten here.
		posVec += nextPosVec;
		transform.position = posVec;
	}
	
	/// <summary>
	/// Phase 1 runs until transCount reaches bulletInfo1.transTime; the switch block below then
	/// sets the phase-2 velocity and zeroes the turn offset, and phase 2 runs until the bullet
	/// ends.
	/// </summary>
	private void ProcessMoveBullet2(){
		if(!gameObject.active)
			return;
		
		if(size1 != 0)
			transform.localScale = new Vector3(size1,size1,0);
		
		if(!isTrans){
			transCount++;
			if(bulletInfo1.bulletType == BULLET_TYPE_CIRCLE){
				if(addValue >= 0)	{	
					addDir += addValue;
					//360도가 넘었을 경우 0도로 내림. 비교를 0~359의 값으로 하기 위함
					if(addDir >= 360){
						addDir = 0;
						beforeAddDir = 1;
					}
					//현재의 총알각도가 이전의 각도에서 1도 이상 변했을 경우에만 새로 벡터 계산. 원래는 계산량(sin,cos계산)목적이었으나
					//이젠 탄막에 그어진 줄이 안보이도록 하는 목적이됨
					if(addDir - beforeAddDir >= 1f){
						beforeAddDir = addDir;
						// GetNextPos receives the speed in floored hundredths, so 0.057 is passed
						// as 5.
						nextPosVec = util.GetNextPos(bulletInfo1.dir + (int)beforeAddDir, Mathf.FloorToInt(bulletInfo1.speed*100));
						switch(bulletInfo1.picType){
							case 1:
							arrowBulletPic.SetDir(bulletInfo1.dir+beforeAddDir+90f);
							break;
							case 2:
							bigArrowBulletPic.SetDir(bulletInfo1.dir+beforeAddDir+90f);
							break;
						}
					}
				}
				else{
					addDir += addValue;
					//360도가 넘었을 경우 0도로 내림. 비교를 0~359의 값으로 하기 위함
					if(addDir <= -360){
						addDir = 0;
						beforeAddDir = -1;
					}
					//현재의 총알각도가 이전의 각도에서 1도 이상 변했을 경우에만 새로 벡터 계산. 원래는 계산량(sin,cos계산)목적이었으나
					if(addDir - beforeAddDir <= -1f){
						beforeAddDir = addDir;
						nextPosVec.x = util.GetCosValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
						nextPosVec.y = util.GetSinValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
					}
				}		
			}else if(bulletInfo1.bulletType == BULLET_TYPE_CHANGE_SPEED){
				bulletInfo1.speed += bulletInfo1.addSpeed;
				nextPosVec.x = util.GetCosValue(bulletInfo1.dir) * bulletInfo1.speed;
				nextPosVec.y = util.GetSinValue(bulletInfo1.dir) * bulletInfo1.speed;
			}
		}
		else{
			if(bulletInfo2.bulletType == BULLET_TYPE_CIRCLE){
				if(addValue2 >= 0)	{	
					addDir += addValue2;
					//360도가 넘었을 경우 0도로 내림. 비교를 0~359의 값으로 하기 위함
					if(addDir >= 360){
						addDir = 0;
						beforeAddDir = 1;
					}
					//현재의 총알각도가 이전의 각도에서 1도 이상 변했을 경우에만 새로 벡터 계산. 원래는 계산량(sin,cos계산)목적이었으나
					//이젠 탄막에 그어진 줄이 안보이도록 하는 목적이됨
					if(addDir - beforeAddDir >= 1f){
						beforeAddDir = addDir;
						nextPosVec = util.GetNextPos(bulletInfo2.dir + (int)beforeAddDir, Mathf.FloorToInt(bulletInfo2.speed*100));
						switch(bulletInfo2.picType){
							case 1:
							arrowBulletPic.SetDir(bulletInfo2.dir+beforeAddDir+90f);
							break;
							case 2:
							bigArrowBulletPic.SetDir(bulletInfo2.dir+beforeAddDir+90f);
							break;
						}
					}
				}
				else{
					addDir += addValue2;
					//360도가 넘었을 경우 0도로 내림. 비교를 0~359의 값으로 하기 위함
					if(addDir <= -360){
						addDir = 0;
						beforeAddDir = -1;
					}
					//현재의 총알각도가 이전의 각도에서 1도 이상 변했을 경우에만 새로 벡터 계산. 원래는 계산량(sin,cos계산)목적이었으나
					//이젠 탄막에 그어진 줄이 안보이도록 하는 목적이됨
					if(addDir - beforeAddDir <= -1f){
						beforeAddDir = addDir;
						nextPosVec.x = util.GetCosValue(bulletInfo2.dir + (int)beforeAddDir) * bulletInfo2.speed;
						nextPosVec.y = util.GetSinValue(bulletInfo2.dir + (int)beforeAddDir) * bulletInfo2.speed;
					}
				}		
			}else if(bulletInfo2.bulletType == BULLET_TYPE_CHANGE_SPEED){
				bulletInfo2.speed += bulletInfo2.addSpeed;
				nextPosVec.x = util.GetCosValue(bulletInfo2.dir) * bulletInfo2.speed;
				nextPosVec.y = util.GetSinValue(bulletInfo2.dir) * bulletInfo2.speed;
			}
		}
		// transCount is not counted in phase 2 and is zeroed here, so this block runs only once,
		// unless transTime is 0 or less, in which case it runs again on every call.
		if(transCount >= bulletInfo1.transTime){
			float dir = bulletInfo2.dir;
			// A target phase aims from the current position, at the hero's position at the moment
			// of the switch. A circle phase keeps its old velocity until its offset first moves 1
			// degree.
			if(bulletInfo2.bulletType == BULLET_TYPE_TARGET ){
				dir = util.GetHeroDir(transform.position.x, transform.position.y);
				if(bulletInfo2.dir != 0)
					dir += bulletInfo2.dir;
				nextPosVec.x = util.GetCosValue((int)dir) * bulletInfo2.speed;
				nextPosVec.y = util.GetSinValue((int)dir) * bulletInfo2.speed;
			}else if(bulletInfo2.bulletType != BULLET_TYPE_CIRCLE){
				nextPosVec.x = util.GetCosValue(bulletInfo2.dir) * bulletInfo2.speed;
				nextPosVec.y = util.GetSinValue(bulletInfo2.dir) * bulletInfo2.speed;
			}
			// The sprite is chosen by the first phase's picType but turned to the new angle plus
			// 90.
			switch(bulletInfo1.picType){
				case 1:
				arrowBulletPic.SetDir(dir+90);
				break;
				case 2:
				bigArrowBulletPic.SetDir(dir+90);
				break;
			}
			isTrans = true;		
			transCount = 0;
			beforeAddDir = 0;
			addDir = 0;
		}
		posVec += nextPosVec;
		transform.position = posVec;
	}
	
	/// <summary>
	/// This mover applies no size. In phases 2 and 3 the second half of the method sets the
	/// velocity: straight and speed-change phases rebuild it on every call from dir and speed, a
	/// target phase aims once, and a circle phase turns in the first half.
	/// </summary>
	private void ProcessMoveBullet3(){
		if(!gameObject.active)
			return;
			
		//1구간
		if(!isTrans){
			transCount++;
			if(bulletInfo1.bulletType == BULLET_TYPE_CIRCLE){
				if(addValue >= 0)	//위에서
				{	
					addDir += addValue;
					if(addDir >= 360){
						addDir = 0;
						beforeAddDir = 1;
					}
					if(addDir - beforeAddDir >= 1f){
						beforeAddDir = addDir;
						nextPosVec.x = util.GetCosValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
						nextPosVec.y = util.GetSinValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
					}
				}
				else{
					addDir += addValue;
					if(addDir <= -360){
						addDir = 0;
						beforeAddDir = -1;
					}
					if(addDir - beforeAddDir <= -1f){
						beforeAddDir = addDir;
						nextPosVec.x = util.GetCosValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
						nextPosVec.y = util.GetSinValue(bulletInfo1.dir + (int)beforeAddDir) * bulletInfo1.speed;
					}
				}		
			}else if(bulletInfo1.bulletType == BULLET_TYPE_CHANGE_SPEED){
				bulletInfo1.speed += bulletInfo1.addSpeed;
				nextPosVec.x = util.GetCosValue(bulletInfo1.dir) * bulletInfo1.speed;
				nextPosVec.y = util.GetSinValue(bulletInfo1.dir) * bulletInfo1.speed;
			}
		}
		
		//2구간
		else if(isTrans && !isTrans2){
			transCount2++;
			if(bulletInfo2.bulletType == BULLET_TYPE_CIRCLE){
				if(addValue2 >= 0)	//위에서
				{	
					addDir += addValue2;
					if(addDir >= 360){
						addDir = 0;
						beforeAddDir = 1;
					}
					if(addDir - beforeAddDir >= 1f){
						beforeAddDir = addDir;
						nextPosVec.x = util.GetCosValue(bulletInfo2.dir + (int)beforeAddDir) * bulletInfo2.speed;
						nextPosVec.y = util.GetSinValue(bulletInfo2.dir + (int)beforeAddDir) * bulletInfo2.speed;
					}
				}
				else{
					addDir += addValue2;
					if(addDir <= -360){
						addDir = 0;
						beforeAddDir = -1;
					}
					if(addDir - beforeAddDir <= -1f){
						beforeAddDir = addDir;
						nextPosVec.x = util.GetCosValue(bulletInfo2.dir + (int)beforeAddDir) * bulletInfo2.speed;
						nextPosVec.y = util.GetSinValue(bulletInfo2.dir + (int)beforeAddDir) * bulletInfo2.speed;
					}
				}		
			}else if(bulletInfo2.bulletType == BULLET_TYPE_CHANGE_SPEED){
				// Only the speed changes here; the phase-2 block below rebuilds the velocity from
				// it.
				bulletInfo2.speed += bulletInfo2.addSpeed;
			}
		}
		//3구간
		else{
			if(bulletInfo3.bulletType == BULLET_TYPE_CIRCLE){
				if(addValue3 >= 0)	{	
					addDir += addValue3;
					if(addDir >= 360){
						addDir = 0;
						beforeAddDir = 1;
					}
					if(addDir - beforeAddDir >= 1f){
						beforeAddDir = addDir;
						nextPosVec.x = util.GetCosValue(bulletInfo3.dir + (int)beforeAddDir) * bulletInfo3.speed;
						nextPosVec.y = util.GetSinValue(bulletInfo3.dir + (int)beforeAddDir) * bulletInfo3.speed;
					}
				}
				else{
					addDir += addValue3;
					if(addDir <= -360){
						addDir = 0;
						beforeAddDir = -1;
					}
					if(addDir - beforeAddDir <= -1f){
						beforeAddDir = addDir;
						nextPosVec.x = util.GetCosValue(bulletInfo3.dir + (int)beforeAddDir) * bulletInfo3.speed;
						nextPosVec.y = util.GetSinValue(bulletInfo3.dir + (int)beforeAddDir) * bulletInfo3.speed;
					}
				}		
			}else if(bulletInfo3.bulletType == BULLET_TYPE_CHANGE_SPEED){
				bulletInfo3.speed += bulletInfo3.addSpeed;
			}
		}
		// A switch happens after this call's move step, so the new phase's velocity first applies
		// on the following call.
		if(!isTrans){
			if(transCount >= bulletInfo1.transTime){
				isTrans = true;
				transCount = 0;
				beforeAddDir = 0;
				addDir = 0;
			}
		}
		else if(isTrans && !isTrans2){
			float transDir = bulletInfo2.dir;	//target dir을 그대로 저장해둠
			if(bulletInfo2.bulletType == BULLET_TYPE_TARGET){

				// transCount is 0 on the first phase-2 call and is set to 1 after aiming, so the
				// hero direction is taken only once.
				if(transCount == 0){
					transDir=util.GetHeroDir(transform.position.x, transform.position.y);
					if(bulletInfo2.dir != 0)
						transDir += bulletInfo2.dir;

					nextPosVec.x = util.GetCosValue((int)transDir) * bulletInfo2.speed;
					nextPosVec.y = util.GetSinValue((int)transDir) * bulletInfo2.speed;
	
					//tr phase의 항목을 target dir으로 변경 시 1번만 실행
					transCount = 1;
					switch(bulletInfo1.picType){
						case 1:
						arrowBulletPic.SetDir(transDir+90);
						break;
						case 2:
						bigArrowBulletPic.SetDir(transDir+90);
						break;
					}					
				}
			}else if(bulletInfo2.bulletType != BULLET_TYPE_CIRCLE){
				nextPosVec.x = util.GetCosValue(bulletInfo2.dir) * bulletInfo2.speed;
				nextPosVec.y = util.GetSinValue(bulletInfo2.dir) * bulletInfo2.speed;
			}
			//만약 2번 항목이 target형이 아니면, dir값을 그대로 설정. 여기서 해도, seperate statics 방식에 의해 움직이 않는다.
			if(transCount == 0){
				switch(bulletInfo1.picType){
					case 1:
					arrowBulletPic.SetDir(transDir+90);
					break;
					case 2:
					bigArrowBulletPic.SetDir(transDir+90);
					break;
				}
			}
				
				
			// transCount2 is raised at the start of each phase-2 call, so with a transTime of 3
			// the switch happens on the third phase-2 call.
			if(transCount2 >= bulletInfo2.transTime){
				isTrans2 = true;		
				transCount2 = 0;
				beforeAddDir = 0;
				addDir = 0;
			}
		}
		else{
			// transCount2 was zeroed when phase 2 ended and here serves as the aim-once flag, as
			// transCount did in phase 2.
			float transDir = bulletInfo3.dir;	//target dir을 그대로 저장해둠
			if(bulletInfo3.bulletType == BULLET_TYPE_TARGET){
				if(transCount2 == 0){
					transDir=util.GetHeroDir(transform.position.x, transform.position.y);
					if(bulletInfo3.dir != 0)
						transDir += bulletInfo3.dir;

					nextPosVec.x = util.GetCosValue((int)transDir) * bulletInfo3.speed;
					nextPosVec.y = util.GetSinValue((int)transDir) * bulletInfo3.speed;
	
					//tr phase의 항목을 target dir으로 변경 시 1번만 실행
					transCount2 = 1;
					switch(bulletInfo1.picType){
						case 1:
						arrowBulletPic.SetDir(transDir+90);
						break;
						case 2:
						bigArrowBulletPic.SetDir(transDir+90);
						break;
					}					
				}
			}else if(bulletInfo3.bulletType != BULLET_TYPE_CIRCLE){
				nextPosVec.x = util.GetCosValue(bulletInfo3.dir) * bulletInfo3.speed;
				nextPosVec.y = util.GetSinValue(bulletInfo3.dir) * bulletInfo3.speed;
			}
			//만약 3번 항목이 target형이 아니면, dir값을 그대로 설정. 여기서 해도, seperate statics 방식에 의해 움직이 않는다.
			if(transCount2 == 0){
				switch(bulletInfo1.picType){
					case 1:
					arrowBulletPic.SetDir(transDir+90);
					break;
					case 2:
					bigArrowBulletPic.SetDir(transDir+90);
					break;
				}
			}
		}
		posVec += nextPosVec;
		transform.position = posVec;
	}
	
	/// <summary>
	/// The play area runs from -5.76 to 5.04 in x and from -5.5 to 7.21 in y; leaving either range
	/// ends the bullet.
	/// </summary>
	private void ProcessBulletEnd(){
		if(isEnd)
			return;
		if(transform.position.x > 5.04f || transform.position.x < -5.76f){
			EndBullet();
		}
		if(transform.position.y > 7.21f || transform.position.y < -5.5f){
			EndBullet();
		}
	}
	
	/// <summary>
	/// Graze is granted on every call while the bullet is in range, not once per bullet. The
	/// collider is on only within 1.5 units of the hero, and at exactly 1.5 it keeps its current
	/// state.
	/// </summary>
	private void ProcessEnableCollision(){
		if(isEnd)
			return;
		float distance = util.GetHeroDistance(transform.position.x, transform.position.y);
		if(m_addGrazeMode == 0 && distance <= m_addGrazeDistance){
			hero.AddGraze();
		}
		if(collision.enabled){
			if(distance > 1.5f)
				collision.enabled = false;
		}else{	
			if(distance < 1.5f)
				collision.enabled = true;
		}
	}
	
	/// <summary>
	/// For a non-looping bullet, isHit picks how it is retired: false deactivates it at once, and
	/// true leaves it active for the countdown in UpdateBullet.
	/// </summary>
	public void EndBullet(bool isHit = false){
		// A looping bullet gets back the speeds it was shot with (speed-change phases alter them),
		// and its velocity and phases are reset to phase 1 for reuse. It stays active but is no
		// longer moved.
		if(isLoop){
			collision.enabled = false;
			isEnd = true;
			isStart = false;
			bulletInfo1.speed = shotSpeed1;
			bulletInfo2.speed = shotSpeed2;
			bulletInfo3.speed = shotSpeed3;
			nextPosVec.x = util.GetCosValue(bulletInfo1.dir) * bulletInfo1.speed;
			nextPosVec.y = util.GetSinValue(bulletInfo1.dir) * bulletInfo1.speed;
			transCount = 0;
			isTrans = false;
			transCount2 = 0;
			isTrans2 = false;
			addDir = 0;
			beforeAddDir = 0;
		}
		else{
			collision.enabled = false;
			bulletInfo1.Clear();
			bulletInfo2.Clear();
			bulletInfo3.Clear();
			isEnd = true;
			isStart = false;
			isSetAni = false;
			isEliAttackMove = false;
			// Parks the bullet at (100,100), far outside the bounds, at half scale; the sprite
			// renderers stay enabled until the next Init.
			nextPosVec.x = 100;
			nextPosVec.y = 100;
			transform.position = nextPosVec;
			transform.localScale = new Vector3(0.5f , 0.5f, 0);
			if(!isHit){
				gameObject.SetActive(false);
			}else{
				isWaitUnActive = true;
			}
		}
	}
	
	public bool IsEndBullet(){
		return isEnd;
	}
	
	/// <summary>
	/// Only sets a flag and turns off the collider at once; the score spawn and the ending wait for
	/// the next UpdateBullet and happen only while the bullet is started.
	/// </summary>
	public void HideBullet(){
		if(!gameObject.active)
			return;
		isHideBullet = true;
		if(collision)
			collision.enabled = false;
	}
	
	public void EnableSpawnSoul(){

	}
	
	public void DisalbeSpawnSoul(){
				
	}
	
	private void ProcessHideBullet(){
		if(!isHideBullet)
			return;
		
		// Score items are spawned before EndBullet moves a non-looping bullet to (100,100), so
		// they appear where the bullet was.
		soulManager.SpawnScoreSoul(transform.position, 0);
		scoreUI.SpawnDeadEnemyScore(transform.position);
		
		EndBullet();
		isHideBullet = false;
	}
	
	/// <summary>
	/// Moves straight by nextPosVec with no graze or collider update; UpdateBullet still checks the
	/// bounds afterwards.
	/// </summary>
	private void ProcessEliAttackMove(){
		posVec += nextPosVec;
		transform.position = posVec;
	}
}
