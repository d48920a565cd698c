/*
 * AddBulletInfo fills the segment array. ShootBullet then takes a snapshot of the count, places
 * and activates the bullet, and opens segment 0. From then on, each unpaused Update moves the
 * bullet, checks graze and the hit box against the hero, and ends it once it is off screen.
 * StartBulletInfo and SetNextPos share the per-segment state (direction, speed and accumulated
 * turn) and rebuild nextPosVec, the per-frame step that ProcessMoveBullet adds to posVec.
 * HideBullet only raises a flag, and the next Update pays out a soul and score and deactivates the
 * bullet.
 */
using UnityEngine;

/// <summary>
/// 2面からの敵弾(BulletManager の SEBullet プール)。AddBulletInfo で動きの区間を最大 BULLET_INFO_MAX 個まで
/// 積んでから ShootBullet で撃つ。区間は changeFrame フレーム続いて次の区間へ移り、最後の区間
/// (または changeFrame が 0 の区間)はそのまま画面外まで続く。
/// 区間の中身 : 種類(0 = 指定方向, 1 = 区間の始めに主人公を狙い dir はそこからのずれ)、絵の番号(BulletManager の
/// bulletMaterials)、方向(度)、速さ(1/100 単位/フレーム、10 なら 0.1)、フレーム数、大きさ(0 は変えない)、
/// 加速(速さの単位/フレーム)、回転(度/フレーム)。
/// 動きは自分の Update で行い、BulletBase と同じく主人公から 1.5 以内でだけ当たり判定を持ち、グレイズ範囲内なら
/// 毎フレーム Hero.AddGraze を呼ぶ。"HideBullet" メッセージで消えると、その場に魂と点数を出す。
/// </summary>
public class SEBullet : BaseObject {

	/// <summary>
	/// 1区間分の設定
	/// </summary>
	private struct SBulletInfo{
		public int bulletType;
		public int picType;
		public int dir;
		public float speed;
		public int changeFrame;
		public float size;
		public float addSpeed;
		public float addDir;
	}

	private const int BULLET_INFO_MAX = 4;

	private const int BULLET_TYPE_DIR = 0;		//指定方向
	private const int BULLET_TYPE_TARGET = 1;	//主人公を狙う

	private const float COLLISION_DISTANCE = 1.5f;	//当たり判定を持つ主人公からの距離

	/// <summary>
	/// The array is reused across shots. Slots past the current count keep stale values, but only
	/// the first m_infoCount are read.
	/// </summary>
	private SBulletInfo[] m_bulletInfo = new SBulletInfo[BULLET_INFO_MAX];
	private int m_addInfoCount = 0;		//AddBulletInfo で積んだ数
	/// <summary>
	/// ShootBullet copies m_addInfoCount into this field and resets m_addInfoCount to 0, so the
	/// next AddBulletInfo overwrites slot 0 while the flying bullet keeps its count.
	/// </summary>
	private int m_infoCount = 0;		//今飛んでいる弾の区間数
	private int m_nowInfo = 0;			//今の区間
	private int m_nowFrame = 0;			//今の区間のフレーム数

	private float m_nowDir;				//区間の始めの方向
	private float m_nowSpeed;
	private float m_addDir;				//区間の始めから回った角度
	/// <summary>
	/// Example: with addDir 0.4 per frame, m_addDir goes 0.4, 0.8, 1.2. Only at 1.2 does the step
	/// get rebuilt, and this field becomes 1.2.
	/// </summary>
	private float m_beforeAddDir;		//移動量を作り直したときの m_addDir

	private BulletManager bulletManager;
	private ScoreSoulManager soulManager;
	private ScoreUI scoreUI;
	private Util util;
	private Hero hero;

	private BoxCollider2D collision;
	private BulletPic bulletPic;
	private Renderer bulletPicRenderer;

	private Vector3 posVec;
	private Vector3 nextPosVec;

	private bool isHideBullet = false;
	/// <summary>
	/// This is the value kept unless the stored DIFFICULT equals NORMAL, in which case ShootBullet
	/// replaces it with EnvValue.ADD_GRAZE_DISTANCE.
	/// </summary>
	private float m_addGrazeDistance = 0.95f;
	private int m_addGrazeMode = 0;

	void Awake(){
		collision = GetComponent<BoxCollider2D>();
		// The prefab must have a child named "BulletPic" carrying a BulletPic component, because
		// its renderer's material is swapped for each segment.
		bulletPic = transform.FindChild("BulletPic").GetComponent<BulletPic>();
		bulletPicRenderer = bulletPic.GetComponent<Renderer>();

		collision.enabled = false;
		// 初めて ShootBullet で点いたときに Awake が来た場合は消さない
		if(!isStart){
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 区間を1つ積む。前の ShootBullet の後の最初の呼び出しで積み直しになる。BULLET_INFO_MAX を超えた分は捨てる。
	/// </summary>
	public void AddBulletInfo(int type, int pic, int dir, int speed, int changeFrame,
		float size = 0, float addSpeed = 0, float addDir = 0){
		if(m_addInfoCount >= BULLET_INFO_MAX) return;

		m_bulletInfo[m_addInfoCount].bulletType = type;
		m_bulletInfo[m_addInfoCount].picType = pic;
		m_bulletInfo[m_addInfoCount].dir = dir;
		m_bulletInfo[m_addInfoCount].speed = speed;
		m_bulletInfo[m_addInfoCount].changeFrame = changeFrame;
		m_bulletInfo[m_addInfoCount].size = size;
		m_bulletInfo[m_addInfoCount].addSpeed = addSpeed;
		m_bulletInfo[m_addInfoCount].addDir = addDir;
		m_addInfoCount++;
	}

	/// <summary>
	/// 積んだ区間で pos から撃つ。飛んでいる途中の弾でも最初からやり直す。
	/// </summary>
	public void ShootBullet(Vector3 pos){
		// Scene lookups run only on this bullet's first shot, keyed on util being unset. Update
		// needs them, but it cannot run before isStart is set here.
		if(!util){
			util = GameObject.Find("GameManager").GetComponent<Util>();
			bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();
			soulManager = GameObject.Find("GameManager").GetComponent<ScoreSoulManager>();
			scoreUI = GameObject.Find("Score").GetComponent<ScoreUI>();
			hero = GameObject.Find("Hero").GetComponent<Hero>();

			// グレイズは SOULGAUGEMODE 0 のときだけ。範囲は難易度 0 で 1.2、それ以外 0.95 (BulletBase と同じ)
			m_addGrazeMode = PlayerPrefs.GetInt("SOULGAUGEMODE");
			if(PlayerPrefs.GetInt("DIFFICULT") == (int)DIFFICULT.NORMAL){
				m_addGrazeDistance = EnvValue.ADD_GRAZE_DISTANCE;
			}
		}

		m_infoCount = m_addInfoCount;
		m_addInfoCount = 0;
		// 区間が1つもなければ撃たない
		if(m_infoCount == 0) return;

		posVec = pos;
		// Bullets always fly at z 0, whatever z the caller passes.
		posVec.z = 0;
		transform.position = posVec;
		// The scale is reset so that a segment with size 0 keeps 1 instead of the previous shot's
		// size.
		transform.localScale = new Vector3(1, 1, 1);

		isHideBullet = false;
		// isStart has to be set before SetActive(true). On the first activation Awake runs inside
		// SetActive, and it deactivates the object if isStart is still false.
		isStart = true;
		gameObject.SetActive(true);

		m_nowInfo = 0;
		StartBulletInfo();
	}

	//今の区間を始める
	private void StartBulletInfo(){
		m_nowFrame = 0;
		m_addDir = 0;
		m_beforeAddDir = 0;
		m_nowSpeed = m_bulletInfo[m_nowInfo].speed;

		// 狙う弾は区間の始めの位置から主人公への方向に dir を足す
		if(m_bulletInfo[m_nowInfo].bulletType == BULLET_TYPE_TARGET){
			// The aim is taken once, from the segment's starting position, and the sum is
			// truncated to an int. Example: a hero direction of 250.7 plus dir 10 gives 260.
			m_nowDir = (int)(util.GetHeroDir(transform.position.x, transform.position.y) + m_bulletInfo[m_nowInfo].dir);
		}else{
			m_nowDir = m_bulletInfo[m_nowInfo].dir;
		}

		// Size 0 leaves whatever scale the previous segment set.
		if(m_bulletInfo[m_nowInfo].size != 0){
			transform.localScale = new Vector3(m_bulletInfo[m_nowInfo].size, m_bulletInfo[m_nowInfo].size, 1);
		}

		bulletPicRenderer.material = bulletManager.GetBulletPic(m_bulletInfo[m_nowInfo].picType);

		SetNextPos();
	}

	//今の方向と速さから1フレームの移動量を作る。絵は進む方向へ向ける
	private void SetNextPos(){
		// Both parts are truncated before they are added. Example: m_nowDir 90 and m_beforeAddDir
		// 2.9 give 92.
		int dir = (int)m_nowDir + (int)m_beforeAddDir;
		// Speed is in hundredths, so speed 10 scales the cos/sin values by 0.1 per frame.
		nextPosVec.x = util.GetCosValue(dir) * m_nowSpeed * 0.01f;
		nextPosVec.y = util.GetSinValue(dir) * m_nowSpeed * 0.01f;
		bulletPic.SetDir(dir + 90);
	}

	void Update(){
		if(isPause) return;
		if(!isStart) return;

		// 消された弾は動く前に魂と点数を出して終わる
		if(isHideBullet){
			ProcessHideBullet();
			return;
		}

		ProcessMoveBullet();
		ProcessEnableCollision();
		ProcessBulletEnd();
	}

	private void ProcessMoveBullet(){
		// 回転は 1 度以上たまったときだけ移動量を作り直す(BulletBase と同じ)
		if(m_bulletInfo[m_nowInfo].addDir != 0){
			// Turning accumulates in floats, and SetNextPos truncates it, so the path turns in
			// whole-degree steps.
			m_addDir += m_bulletInfo[m_nowInfo].addDir;
			if(Mathf.Abs(m_addDir - m_beforeAddDir) >= 1f){
				m_beforeAddDir = m_addDir;
				SetNextPos();
			}
		}
		// 加速には下限がなく、負の加速は弾を逆向きにもする
		if(m_bulletInfo[m_nowInfo].addSpeed != 0){
			// Any nonzero acceleration rebuilds the step every frame, including at segment frames
			// where the turn did not rebuild it.
			m_nowSpeed += m_bulletInfo[m_nowInfo].addSpeed;
			SetNextPos();
		}

		// The position is accumulated in posVec and written to the transform, so the transform is
		// never read back for movement.
		posVec += nextPosVec;
		transform.position = posVec;

		m_nowFrame++;
		// The segment switches after the changeFrame-th move, so changeFrame 30 gives exactly 30
		// frames, because StartBulletInfo resets m_nowFrame. On the last segment the bullet just
		// keeps going.
		if(m_bulletInfo[m_nowInfo].changeFrame > 0 && m_nowFrame >= m_bulletInfo[m_nowInfo].changeFrame){
			if(m_nowInfo + 1 < m_infoCount){
				m_nowInfo++;
				StartBulletInfo();
			}
		}
	}

	private void ProcessEnableCollision(){
		// The distance is measured after this frame's move. Graze is added on every frame spent
		// inside range, not once per bullet.
		float distance = util.GetHeroDistance(transform.position.x, transform.position.y);
		if(m_addGrazeMode == 0 && distance <= m_addGrazeDistance){
			hero.AddGraze();
		}
		// At exactly COLLISION_DISTANCE neither test passes, so the collider keeps its previous
		// state.
		if(collision.enabled){
			if(distance > COLLISION_DISTANCE)
				collision.enabled = false;
		}else{
			if(distance < COLLISION_DISTANCE)
				collision.enabled = true;
		}
	}

	//範囲は BulletBase と同じ x -5.76～5.04, y -5.5～7.21
	private void ProcessBulletEnd(){
		// The test runs after moving, so the bullet spends its final frame just outside the bounds
		// before it deactivates.
		if(transform.position.x > 5.04f || transform.position.x < -5.76f
			|| transform.position.y > 7.21f || transform.position.y < -5.5f){
			EndBullet();
		}
	}

	/// <summary>
	/// Returns the bullet to the pool. With isStart false, Update does nothing until the next
	/// ShootBullet.
	/// </summary>
	private void EndBullet(){
		isStart = false;
		isHideBullet = false;
		collision.enabled = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// BulletManager.HideBullet から "HideBullet" メッセージで呼ばれる。次の Update で消える。
	/// </summary>
	public void HideBullet(){
		// Pooled bullets that are inactive ignore the message, so no soul or score appears for
		// them.
		if(!gameObject.active)
			return;
		isHideBullet = true;
		// The hit box is turned off at once, so the bullet cannot hit the hero between the message
		// and the next Update.
		collision.enabled = false;
	}

	private void ProcessHideBullet(){
		// Soul type 0 and the score popup are spawned where the bullet stood when it was removed.
		soulManager.SpawnScoreSoul(transform.position, 0);
		scoreUI.SpawnDeadEnemyScore(transform.position);

		EndBullet();
	}
}
