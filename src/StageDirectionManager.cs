/*
 * Start caches the scene objects. Outside stage 1 and boss rush, it also runs ProcessFieldStage,
 * which plays the opening, waits for the field spawns to finish and the screen to clear, and then
 * calls StartBossFight. ProcessBossFight spawns the normal and awakened forms in turn and runs
 * ProcessBoss for each. m_bossPos carries the normal form's death position over to the awakened
 * form. All timing goes through WaitFrame, so pausing stretches every wait.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ演出管理クラス（"StageDirection" オブジェクト）.
/// 主人公の登場、中ボスの警告、ステージ2以降の敵出現（FieldPlayer）、ボス戦（通常形態→覚醒形態）、
/// ステージ終了（GameManager.StageEnd、最終ステージはクレジット）をつなぐ.
///
/// ステージ(STAGENUM)ごとのボス（m_normalBoss / m_awakeBoss の添字）:
///   0 (ステージ1): このステージのボスは stage 0 の弾（BulletBase）を撃つ. BossRushManager もボス0の間は
///      その弾リストのままで、SEBullet に替えるのはボス0の後. ここにある SEBoss はどれも SEBullet を撃つので
///      ステージ1のボスはこのコードにはない: 0番は空のまま、ボスなしでステージ終了へ進む.
///   1 (ステージ2): SEBossSpider / SEBossSpiderAwake
///   2 (ステージ3): SEBossSnake  / SEBossSnakeAwake
///   3 (ステージ4): SEBossTiger  / SEBossTigerAwake
///   4 (ステージ5): SEBoss3Head  / SEBoss3HeadAwake
/// 順番: 後のボスは前のボスの部品を使う. 蛇と三頭は蜘蛛の SEMoveSpiderLR を、虎は蜘蛛の攻撃定数名と
/// SEMoveSpiderUp を、三頭の覚醒形態は虎の移動3つ（SEMoveTigerRandMove, SEMoveTopPos, SEMvoeTigerUpMove）を
/// 使うので蜘蛛が最初、三頭が最後. 三頭は登場移動がなく（SpawnNormalBoss が空）、ボスラッシュで専用背景の
/// ない最後のボスに合う. 蛇と虎の順はコードからは決まらない: 登場演出が最も長く、覚醒形態のパターンが
/// 最も多い虎を後にした.
/// </summary>
public class StageDirectionManager : BaseObject
{
	public enum DIRECTION_EVENT
	{
		START_STAGE = 0,		//主人公登場（StartDirection(), StartDirection(0)）
		START_MIDDLE_BOSS,		//中ボス警告
	}

	//ステージ(STAGENUM)ごとのボスプレハブ
	public GameObject[] m_normalBoss = new GameObject[5];
	/// <summary>
	/// Both arrays are indexed by STAGENUM, and a null slot skips that form entirely.
	/// </summary>
	public GameObject[] m_awakeBoss = new GameObject[5];

	public FieldPlayer m_fieldPlayer;				//ステージ2以降の敵出現
	public NewWarningUI m_warningUI;				//中ボス警告
	public StageBackManager m_stageBackManager;		//ステージ1の背景
	public CreditManager m_creditManager;			//最終ステージのクレジット

	/// <summary>
	/// Indexed by STAGENUM and passed to BossHP.StartProgress as the full bar.
	/// </summary>
	private static readonly float[] NORMAL_BOSS_HP = {
		EnvValue.STAGE_1_NORMAL_BOSS_HP, EnvValue.STAGE_2_NORMAL_BOSS_HP, EnvValue.STAGE_3_NORMAL_BOSS_HP,
		EnvValue.STAGE_4_NORMAL_BOSS_HP, EnvValue.STAGE_5_NORMAL_BOSS_HP };
	private static readonly float[] AWAKE_BOSS_HP = {
		EnvValue.STAGE_1_AWAKE_BOSS_HP, EnvValue.STAGE_2_AWAKE_BOSS_HP, EnvValue.STAGE_3_AWAKE_BOSS_HP,
		EnvValue.STAGE_4_AWAKE_BOSS_HP, EnvValue.STAGE_5_AWAKE_BOSS_HP };

	//SpawnNormalBoss から戦闘開始までのフレーム数. HPバー（178フレーム）と登場移動を待つ:
	//蜘蛛は2段の移動で約320、虎は移動とフラッシュ演出で約560フレーム
	private static readonly int[] BOSS_ENTRY_FRAME = { 240, 360, 240, 600, 240 };
	private const int AWAKE_ENTRY_FRAME = 180;		//覚醒形態はその場に出てHPバーを待つ
	private const int WARNING_FRAME = 380;			//警告の表示と3回の点滅が終わるまで
	private const int HIDE_HERO_FRAME = 100;		//クレジット背景が出るまで
	private const int LAST_STAGE = 4;

	private Hero m_hero;
	private GameManager m_gameManager;
	private BulletManager m_bulletManager;
	private InGameUI m_ingameUI;
	private BossHP m_bossHp;
	private Vector3 m_bossPos;
	private bool m_isBossRush;

	void Start()
	{
		m_hero = GameObject.Find("Hero").GetComponent<Hero>();
		m_gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		m_bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();
		m_ingameUI = GameObject.Find("InGameUI").GetComponent<InGameUI>();
		m_bossHp = GameObject.Find("BossHP").GetComponent<BossHP>();
		// The game mode is read once here, and every later check uses this cached value.
		m_isBossRush = (PlayerPrefs.GetInt("GAMEMODE") == EnvValue.GAME_MODE_BOSSRUSH);

		//ステージ1は EnemyManager、ボスラッシュは BossRushManager が進める. ステージ2以降はここで進める
		if (PlayerPrefs.GetInt("STAGENUM") > 0 && !m_isBossRush)
		{
			StartCoroutine(ProcessFieldStage());
		}
	}

	public void StartDirection(DIRECTION_EVENT directionEvent = DIRECTION_EVENT.START_STAGE)
	{
		switch (directionEvent)
		{
			case DIRECTION_EVENT.START_STAGE:
				// Backdrop state 2 takes effect only on stage 1 outside boss rush (see
				// SetBackState).
				SetBackState(2);
				m_hero.StartFirstPos();
				break;

			case DIRECTION_EVENT.START_MIDDLE_BOSS:
				StartCoroutine(ProcessWarning());
				break;
		}
	}

	public void StartBossFight()
	{
		// STAGENUM is read at call time, so whatever is stored at that moment picks the boss slot.
		StartCoroutine(ProcessBossFight(PlayerPrefs.GetInt("STAGENUM")));
	}

	/// <summary>
	/// ステージ2以降: EnemyManager と同じ間で UI と主人公を出し、FieldPlayer の出現が終わって
	/// 敵がいなくなったらボス戦.
	/// </summary>
	IEnumerator ProcessFieldStage()
	{
		// The load wait polls every frame and ignores pause.
		while (EnvValue.LOADING_END == false)
		{
			yield return null;
		}
		m_ingameUI.MoveBackUI(0);
		// WaitFrame(80) waits 81 unpaused frames.
		yield return StartCoroutine(WaitFrame(80));
		StartDirection();
		yield return StartCoroutine(WaitFrame(240));

		//フィールドファイルの番号はステージ番号: STAGENUM 1 が Stage2Field.xml
		m_fieldPlayer.RestartField(PlayerPrefs.GetInt("STAGENUM") + 1);
		// Both conditions are required: spawning must be finished and no EnemyBase may remain in
		// the scene.
		while (m_fieldPlayer.IsEndSpawn() == false || IsClearScreen() == false)
		{
			yield return null;
		}
		// Bullets still on screen are removed before the boss appears.
		m_bulletManager.HideBullet();
		StartBossFight();
	}

	IEnumerator ProcessWarning()
	{
		m_warningUI.ShowWarning();
		yield return StartCoroutine(WaitFrame(WARNING_FRAME));
		m_warningUI.HideWarning();
	}

	IEnumerator ProcessBossFight(int stageNum)
	{
		if (m_normalBoss[stageNum])
		{
			SetBackState(1);		//ボス背景
			GameObject boss = Instantiate(m_normalBoss[stageNum], m_normalBoss[stageNum].transform.position, Quaternion.identity) as GameObject;
			// The spawn position is recorded here. If a stage has no normal form, m_bossPos keeps
			// its last value, which is the zero vector on the first fight.
			m_bossPos = boss.transform.position;
			//ボスの Start（パターン登録、mover 取得）が済んでから呼ぶ
			yield return null;
			// RequireReceiver makes Unity log an error if the boss has no SpawnNormalBoss.
			boss.SendMessage("SpawnNormalBoss", SendMessageOptions.RequireReceiver);
			yield return StartCoroutine(ProcessBoss(boss, NORMAL_BOSS_HP[stageNum], BOSS_ENTRY_FRAME[stageNum]));
		}

		if (m_awakeBoss[stageNum])
		{
			SetBackState(5);		//覚醒: 床が消える
			GameObject awakeBoss = Instantiate(m_awakeBoss[stageNum], m_bossPos, Quaternion.identity) as GameObject;
			yield return null;
			// SetAwakeScale is optional, so bosses without it are fine.
			awakeBoss.SendMessage("SetAwakeScale", SendMessageOptions.DontRequireReceiver);
			yield return StartCoroutine(ProcessBoss(awakeBoss, AWAKE_BOSS_HP[stageNum], AWAKE_ENTRY_FRAME));
		}

		//最終ステージはクレジットへ（クレジットが GAMEOVER 1 を書いてリザルトへ）.
		//ボスラッシュでは StageEnd が次のボスへつなぐ
		if (stageNum >= LAST_STAGE && !m_isBossRush)
		{
			StartCoroutine(ProcessCredit());
		}
		else
		{
			m_gameManager.StageEnd();
		}
	}

	/// <summary>
	/// HPバーを出し、登場を待って戦闘開始. HPが0になったら倒し、爆発が終わって消えるまで待つ.
	/// </summary>
	IEnumerator ProcessBoss(GameObject boss, float maxHp, int entryFrame)
	{
		// The HP bar starts filling before the entry wait, so both run in parallel.
		m_bossHp.StartProgress(maxHp);
		yield return StartCoroutine(WaitFrame(entryFrame));
		boss.SendMessage("StartBossFight", SendMessageOptions.RequireReceiver);

		while (m_bossHp.IsDead() == false)
		{
			yield return null;
		}
		// The position is captured before DeadBoss, so the awakened form appears where the normal
		// form died.
		m_bossPos = boss.transform.position;
		// The boss object must carry an SEBossBase component, otherwise this line throws.
		boss.GetComponent<SEBossBase>().DeadBoss();
		m_hero.BossDeadInvincible();
		m_ingameUI.MoveBackUI(6);		//爆発の間は揺れ続ける

		// Unity's null test turns true once the boss has been destroyed, so this waits until its
		// death sequence removes it.
		while (boss)
		{
			yield return null;
		}
		m_ingameUI.MoveBackUI(5);		//揺れを止めて強く1回
	}

	IEnumerator ProcessCredit()
	{
		m_hero.SetHeroKey(true);
		m_hero.SetAnimation(0);
		m_creditManager.StartCreditBack();
		yield return StartCoroutine(WaitFrame(HIDE_HERO_FRAME));
		//CreditManager は主人公が消えるのを待って始まる
		m_hero.gameObject.SetActive(false);
	}

	/// <summary>
	/// ポーズ中でないフレームを frame より多く数えるまで待つ（EnemyManager の "> frame" と同じ）.
	/// </summary>
	IEnumerator WaitFrame(int frame)
	{
		int nowFrame = 0;
		// The test uses <=, so frame+1 unpaused frames are counted. Example: frame 2 ends after
		// the third unpaused frame. A negative value finishes without yielding.
		while (nowFrame <= frame)
		{
			yield return null;
			if (isPause == false)
			{
				nowFrame++;
			}
		}
	}

	private bool IsClearScreen()
	{
		// The whole scene is searched on every call, and this runs every frame during the field
		// loop. Only active objects are counted.
		return GameObject.FindObjectsOfType(typeof(EnemyBase)).Length == 0;
	}

	//StageBackManager はステージ1（STAGENUM 0）の背景. ボスラッシュは自分のボス背景を使う
	private void SetBackState(int backState)
	{
		// An unassigned manager is skipped, so scenes without the stage 1 backdrop still work.
		if (m_stageBackManager && PlayerPrefs.GetInt("STAGENUM") == 0 && !m_isBossRush)
		{
			m_stageBackManager.SetBackState(backState);
		}
	}
}
