// The "gameScene" scene (scenes.md §4): one scene for every stage STAGENUM 0..4. GameManager with its pools and
// managers, the Hero and its children, the HUD, the pause menu, the stage director "StageDirection" with the boss
// prefabs, EnemyManager (stage 0 waves), FieldPlayer (stages 1-4), the stage-1 background, the warning, the
// credits, the cameras and the sound objects. Art is blank: sprites carry only the alpha their scripts fade from;
// colliders carry sizes that fit the play field (x -4.9..4.9, y -4.3..6.2).
// BossRushScene builds the same set through Make() and adds its manager; the tool scenes take the play objects
// alone (PlayObjects).
using System;
using System.Linq;
using UnityEngine;
using Spine.Unity;

public static class GameScene
{
	[Scene("gameScene")]
	static void Game()
	{
		Make();
	}

	// What a builder adding to the game scene wires to (BossRushManager's inspector fields).
	public class Parts
	{
		public GameManager gameManager;
		public BulletManager bulletManager;
		public InGameUI ingameUI;
		public StageDirectionManager direction;
		public BGMPlayer bgm;
		public DirectionObject fadeOut;
		public GrazeGaugeUI grazeGauge;
		public SecondCollectionUI secondUI;
	}

	// Stage-0 enemy bullets in the pool (BulletManager.poolMaxCount, field default 10). The waves fire aimed
	// shots, 3-way fans and rings of 18 (MiddleZaco2/3) from up to a dozen enemies at once, and GetBullet hands the
	// oldest bullet out again without a check, so the pool must outlast every bullet on screen.
	const int STAGE0_BULLET_COUNT = 400;

	public static Parts Make()
	{
		Parts parts = PlayObjects(true);

		StageBackManager back = StageBack();
		NewWarningUI warning = Warning();
		CreditManager credit = Credit(parts.fadeOut);

		// Stage 0 waves (EnemyManager disables itself on other stages and in boss rush).
		EnemyManager enemies = Top("EnemyManager", typeof(EnemyManager)).GetComponent<EnemyManager>();
		enemies.zaco = Zaco1Prefab();
		enemies.middelZaco = MiddleZacoPrefab();
		enemies.middleZaco2 = CrossZacoPrefab("MiddleZaco3", typeof(MiddleZaco3), 300f, 6);
		enemies.slowBigEnemy = CrossZacoPrefab("MiddleZaco2", typeof(MiddleZaco2), 400f, 8);

		// Stages 1-4: the enemies of the field files (Enemies.xml + Stage2..5Field.xml in Assets).
		FieldPlayer field = FieldPlayer();

		// The stage director: the hero's entry, the mid-boss warning, the field waves, the bosses of STAGENUM
		// 1..4 (normal, then awake form; stage 0 has none here), the stage end and the credits.
		StageDirectionManager direction = Top("StageDirection", typeof(StageDirectionManager)).GetComponent<StageDirectionManager>();
		direction.m_normalBoss = new GameObject[] {
			null,
			BossPrefab("SEBossSpider", typeof(SEBossSpider), false, -1.03f, 8.5f),
			BossPrefab("SEBossSnake", typeof(SEBossSnake), false, 0f, 1.2f),
			BossPrefab("SEBossTiger", typeof(SEBossTiger), false, 1.28f, 8.5f),
			BossPrefab("SEBoss3Head", typeof(SEBoss3Head), false, 0f, 3.5f) };
		direction.m_awakeBoss = new GameObject[] {
			null,
			BossPrefab("SEBossSpiderAwake", typeof(SEBossSpiderAwake), true, 0f, 3.5f),
			BossPrefab("SEBossSnakeAwake", typeof(SEBossSnakeAwake), true, 0f, 0f),
			BossPrefab("SEBossTigerAwake", typeof(SEBossTigerAwake), true, 0f, 4f),
			BossPrefab("SEBoss3HeadAwake", typeof(SEBoss3HeadAwake), true, 0f, 3.5f) };
		direction.m_fieldPlayer = field;
		direction.m_warningUI = warning;
		direction.m_stageBackManager = back;
		direction.m_creditManager = credit;
		parts.direction = direction;

		return parts;
	}

	// The play objects, what the enemies, their bullets, the souls and the hero look up by name: the cameras, the
	// sounds, "GameManager" (every pool, the camera effects, the souls), the HUD, the pause menu, the "Hero" and
	// "KangrimBomb". The stage (stage true) has its own among them: the BGM, the black screen, the tiger's flash, the
	// GameManager script (the load gate and the stage end), the leaves of the boss patterns and the boss bar.
	// The tool scenes (scenes.md §8) show the field enemies with the rest alone (stage false). With no director the
	// hero keeps its keys stopped (Hero.Start) and waits below the field at y -6.5, where it stands before the
	// stage's entry, so enemy shots aim at it and can graze it but not hit it; the enemy bullet pool is the stage
	// one (SEBullet) only when PlayerPrefs STAGENUM is not 0 (BulletManager).
	public static Parts PlayObjects(bool stage)
	{
		var parts = new Parts();

		// Cameras: "Main Camera" (Camera.main, CameraShake; CameraDirection 0) and "UICamera" (CameraMover,
		// CameraDirection 1), both at z -10 (CameraShake leaves the camera alone when it is zoomed in, z > -10).
		GameObject mainCamera = Build.At(Top("Main Camera", typeof(Camera)).transform, 0f, 0.9f, -10f).gameObject;
		mainCamera.tag = "MainCamera";
		Camera uiCamera = Build.At(Top("UICamera", typeof(Camera)).GetComponent<Camera>(), 0f, 0.9f, -10f);

		// Sounds: SFXPlayer with its 33 children and Explosion1..3; the stage BGM (GameManager waits for it).
		Build.SoundPlayer();
		if (stage)
		{
			// One track per stage (boss rush plays 0..3 in turn).
			GameObject bgmObj = Top("BGMPlayer", typeof(BGMPlayer));
			parts.bgm = bgmObj.GetComponent<BGMPlayer>();
			parts.bgm.m_stageBGM = Build.Array(5, i => Build.Obj("StageBGM" + i, bgmObj, typeof(BgmSoundPlayer)).GetComponent<BgmSoundPlayer>());

			// The black screen: opaque while the stage loads, faded out by GameManager, faded in at the stage end
			// (GameManager, BossRushManager) and by the credits (CreditManager finds it by name).
			parts.fadeOut = Build.Alpha(Build.Dir("FadeOut"), 1f);

			// Found by name by SEBossTiger: the white flash of the tiger's entry (DirectionUtil fades the material).
			MaterialAlpha(Top("flash", typeof(SpriteRenderer), typeof(DirectionUtil)), 0f);
		}

		GameManagerObject(parts, uiCamera, stage);

		Hud(parts);
		if (stage) BossBar();
		Pause();
		Hero(parts);

		// The bomb the hero throws: waits off screen (y 20), flies up the screen with its collider on.
		GameObject bomb = Top("KangrimBomb", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(KangrimBomb));
		bomb.tag = "Bomb";
		Box(bomb, 6f, 3f);
		return parts;
	}

	// "GameManager": the load gate and stage end (GameManager), every pool (BulletManager), the camera effects, the
	// soul and leaf effects, the maths (Util) and the souls (ScoreSoulManager), all looked up on this one object;
	// without the stage, no GameManager and no leaves.
	static void GameManagerObject(Parts parts, Camera uiCamera, bool stage)
	{
		Type[] scripts = { typeof(GameManager), typeof(BulletManager), typeof(CameraShake), typeof(CameraMover),
			typeof(CameraDirection), typeof(EffectManager), typeof(LeafEffectManager), typeof(Util), typeof(ScoreSoulManager) };
		GameObject go = Top("GameManager", stage ? scripts : scripts.Except(new[] { typeof(GameManager), typeof(LeafEffectManager) }).ToArray());
		if (stage)
		{
			GameManager gm = go.GetComponent<GameManager>();
			gm.m_fadeOut = parts.fadeOut;
			gm.m_bgmPlayer = parts.bgm;
			parts.gameManager = gm;
			go.GetComponent<LeafEffectManager>().leftEffect = Build.Prefab("Leaf", typeof(SpriteRenderer), typeof(LelfMove));
		}

		go.GetComponent<CameraMover>().camera = uiCamera;
		// The HUD doors and the warning shake the UI camera.
		go.GetComponent<CameraDirection>().cameraIndex = 1;

		go.GetComponent<EffectManager>().breakSoulEffect = Build.Prefab("BreakSoulEffect", typeof(SpriteRenderer), typeof(BreakSoulEffect));

		// A soul: rises, then flies into the hero; its trail is the particle child "soul_ani".
		GameObject coin = Build.Prefab("ScoreCoin", typeof(SpriteRenderer), typeof(ScoreCoin));
		Build.Obj("soul_ani", coin, typeof(ParticleSystem));
		go.GetComponent<ScoreSoulManager>().m_scoreCoin = coin;

		BulletManager bm = go.GetComponent<BulletManager>();
		parts.bulletManager = bm;
		GameObject hitEffect = Build.Prefab("EnemyHitEffect", typeof(SpriteRenderer), typeof(EnemyHitEffect));
		bm.damageEffect = hitEffect;
		// The tool scenes keep the field default (10) for the stage-0 pool.
		if (stage) bm.poolMaxCount = STAGE0_BULLET_COUNT;
		bm.bulletBase = BulletBasePrefab();
		bm.seBulletObject = SEBulletPrefab();
		bm.bulletMaterials = Build.Array(BulletPicNames.Length, i => new Material { name = BulletPicNames[i] });
		// Kangrim (hero 0): shots, soul-collect shots, super-attack laser shots.
		bm.heroBullet = HeroBulletPrefab("HeroBullet", typeof(HeroBullet), "HeroBullet", 0, hitEffect);
		bm.heroBulletSoulCol = HeroBulletPrefab("HeroBulletSoulCol", typeof(HeroBullet), "SoulColBullet", 0, hitEffect);
		bm.laserBullet = HeroBulletPrefab("HeroLaserBullet", typeof(HeroLaserBullet), "HeroLaser", 0, hitEffect);
		// The girl (hero 1): her shots have no turning picture (heroType 1).
		bm.heroBullet2 = HeroBulletPrefab("HeroBullet2", typeof(HeroBullet), "HeroBullet", 1, hitEffect);
		bm.heroBulletSoulCol2 = HeroBulletPrefab("HeroBulletSoulCol2", typeof(HeroBullet), "SoulColBullet", 1, hitEffect);

		GameObject homing = Build.Prefab("HomingShot", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(HomingShot));
		homing.tag = "SoulColBullet";
		Box(homing, 0.3f, 0.3f);
		homing.GetComponent<HomingShot>().damageEffect = hitEffect;
		bm.homingBullet = homing;

		GameObject sub = Build.Prefab("GirlSubBullet", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(GirlSubBullet));
		sub.tag = "SoulColBullet";
		Box(sub, 0.3f, 0.3f);
		bm.heroBulletGirlSubBullet = sub;
	}

	// Stage-0 enemy bullet: three pictures (round, arrow, big arrow) shown one at a time.
	static GameObject BulletBasePrefab()
	{
		GameObject prefab = Build.Prefab("BulletBase", typeof(BoxCollider2D), typeof(BulletBase));
		prefab.tag = "EnemyBullet";
		Box(prefab, 0.15f, 0.15f);
		foreach (string n in new[] { "NormalBulletPic", "ArrowBullet2Pic", "ArrowBulletPic" })
			Build.Obj(n, prefab, typeof(SpriteRenderer), typeof(BulletPic));
		return prefab;
	}

	// Enemy bullet of stages 1-4 and of the bosses (2500 in the pool): its picture "BulletPic" takes one of
	// BulletManager's materials by number.
	static GameObject SEBulletPrefab()
	{
		GameObject prefab = Build.Prefab("SEBullet", typeof(BoxCollider2D), typeof(SEBullet));
		prefab.tag = "EnemyBullet";
		Box(prefab, 0.15f, 0.15f);
		Build.Obj("BulletPic", prefab, typeof(SpriteRenderer), typeof(BulletPic));
		return prefab;
	}

	// The bullet pictures by number (EnvValue.BULLET_PIC_TYPE_*): red, green, blue, purple, sword, arrow.
	static readonly string[] BulletPicNames = { "BulletRed", "BulletGreen", "BulletBlue", "BulletPurple", "BulletSword", "BulletArrow" };

	// A hero shot: the muzzle effect child "BulletEff" and, for Kangrim's shots (heroType 0), the turning picture
	// "HeroBulletPic". Each shot clones the hit effect for itself.
	static GameObject HeroBulletPrefab(string name, Type type, string tag, int heroType, GameObject hitEffect)
	{
		GameObject prefab = Build.Prefab(name, typeof(BoxCollider2D), type);
		prefab.tag = tag;
		Box(prefab, 0.2f, 0.5f);
		HeroBullet bullet = prefab.GetComponent<HeroBullet>();
		bullet.heroType = heroType;
		bullet.damageEffect = hitEffect;
		Build.Obj("BulletEff", prefab, typeof(SpriteRenderer));
		if (heroType == 0) Build.Obj("HeroBulletPic", prefab, typeof(SpriteRenderer), typeof(HeroBulletPic));
		return prefab;
	}

	// The HUD: side panels and life/bomb icons (InGameUI), score, soul count, the soul-collect banners, the
	// second-collect wings and the graze gauge; then the boss HP bar (BossBar) and the pause menu (Pause).
	static void Hud(Parts parts)
	{
		GameObject uiObj = Top("InGameUI", typeof(InGameUI));
		InGameUI ui = uiObj.GetComponent<InGameUI>();
		// The two panels start closed over the sides (MoveBackUI 0 slides them out to x ±11.1).
		Build.At(Build.Dir("leftBack", uiObj.transform), -5.8f, 0.9f);
		Build.At(Build.Dir("rightBack", uiObj.transform), 5.9f, 0.9f);
		ui.m_life = Build.Prefab("LifeIcon", typeof(SpriteRenderer));
		ui.m_bomb = Build.Prefab("BombIcon", typeof(SpriteRenderer));
		parts.ingameUI = ui;

		// The score: ScoreUI keeps it and shows it on the HighScore digits of the same object; a killed enemy
		// or a cleared bullet pops a "100" (NumberRender, pool of 30) that rises.
		GameObject scoreObj = Build.At(Top("Score", typeof(HighScore), typeof(ScoreUI)).transform, 5.6f, 5.8f).gameObject;
		Build.Digits(scoreObj, 14);
		GameObject deadScore = Build.Prefab("DeadEnemyScore", typeof(NumberRender));
		Build.Digits(deadScore, 7);
		scoreObj.GetComponent<ScoreUI>().m_deadScore = deadScore;
		ui.scoreUI = scoreObj.GetComponent<ScoreUI>();

		// The soul count: SoulCountUI and the NewNumbers it reads (ScoreCoin adds to the NewNumbers).
		NewNumbers soulCount = Build.Numbers("SoulCount", null);
		soulCount.gameObject.AddComponent<SoulCountUI>();
		Build.At(soulCount, 5.6f, 4.8f);

		// Soul collect mode: the dark screen (material alpha, DirectionUtil), the "ready" banner, the mode
		// pictures sliding in and the wings fading in.
		GameObject soulObj = Top("SoulCollectMode", typeof(SoulCollectDirection));
		SoulCollectDirection soul = soulObj.GetComponent<SoulCollectDirection>();
		MaterialAlpha(Build.Obj("SoulColAlpha", soulObj, typeof(SpriteRenderer), typeof(DirectionUtil)), 0f);
		Local(Build.Dir("soulcolReady", soulObj), -6.45f, 5.69f);
		soul.m_soulColPic = Local(Build.Dir("soulColPic", soulObj), -8.3f, 3.85f);
		soul.m_modePic = Local(Build.Dir("modePic", soulObj), 7.44f, 2.22f);
		soul.m_leftWing = Hidden("leftWing", soulObj.transform);
		soul.m_rightWing = Hidden("rightWing", soulObj.transform);

		// Second collect: wings that open (Sprite_ width) and two pictures that fly through.
		GameObject secondObj = Top("SecondCollectionUI", typeof(SecondCollectionUI));
		SecondCollectionUI second = secondObj.GetComponent<SecondCollectionUI>();
		second.m_leftWing = Build.Obj("leftWing", secondObj, typeof(SpriteRenderer), typeof(Sprite_)).GetComponent<Sprite_>();
		second.m_rightWing = Build.Obj("rightWing", secondObj, typeof(SpriteRenderer), typeof(Sprite_)).GetComponent<Sprite_>();
		second.m_mainPic = Build.At(Build.Dir("mainPic", secondObj), 0f, 2f, 5f);
		second.m_subPic = Build.At(Build.Dir("subPic", secondObj), 0f, 0f, 5f);

		// The graze gauge bars beside the field; the second bar only in SECOND_SOULCOL_GAUGE_MODE 1.
		GameObject gaugeObj = Build.At(Top("GrazeGaugeUI", typeof(GrazeGaugeUI)).transform, -9.5f, -3.5f).gameObject;
		GrazeGaugeUI gauge = gaugeObj.GetComponent<GrazeGaugeUI>();
		gauge.grazeGauge = Build.Obj("grazeGauge", gaugeObj, typeof(SpriteRenderer), typeof(Sprite_)).GetComponent<Sprite_>();
		Transform gauge2Back = Build.Obj("gauge2Back", gaugeObj, typeof(SpriteRenderer)).transform;
		gauge.grazeGauge2 = Build.Obj("grazeGauge2", gauge2Back, typeof(SpriteRenderer), typeof(Sprite_)).GetComponent<Sprite_>();
		parts.grazeGauge = gauge;
		parts.secondUI = second;
	}

	static void BossBar()
	{
		// Boss HP: the bar and its back (Sprite_ width, renderers off until a boss appears), the frame and the
		// pointer that slides with the HP (from x 3 to -4.1).
		GameObject hpObj = Build.At(Top("BossHP", typeof(BossHP)).transform, 0f, 6.3f).gameObject;
		BossHP hp = hpObj.GetComponent<BossHP>();
		Build.Obj("BossHPBar", hpObj, typeof(SpriteRenderer), typeof(Sprite_));
		Build.Obj("BossHPBack", hpObj, typeof(SpriteRenderer), typeof(Sprite_));
		hp.bossHpBase = Build.Sprite("BossHPBase", hpObj.transform);
		hp.bossHpPoint = Build.At(Build.Sprite("BossHPPoint", hpObj.transform), 3f, 6.3f);
	}

	static void Pause()
	{
		// Pause menu (HeroControl drives it): rows resume / continue (same row), restart, exit, a cursor and one
		// highlight per row, over a dark cover; all hidden until ShowMenu.
		GameObject pauseObj = Top("PauseMenu", typeof(PauseMenu));
		PauseMenu pause = pauseObj.GetComponent<PauseMenu>();
		Build.At(Hidden("resume", pauseObj.transform), 0f, 1.5f);
		Build.At(Hidden("restart", pauseObj.transform), 0f, 0.5f);
		Build.At(Hidden("exit", pauseObj.transform), 0f, -0.5f);
		Build.At(Hidden("continue", pauseObj.transform), 0f, 1.5f);
		pause.m_pauseFadeOut = Hidden("pauseFadeOut", pauseObj.transform);
		pause.m_selecter = Build.Inactive(Build.At(Build.Sprite("selecter", pauseObj.transform), -1.5f, 1.8f)).transform;
		pause.m_menuResumeSelect = Build.At(Hidden("resumeSelect", pauseObj.transform), 0f, 1.5f);
		pause.m_menuRestartSelect = Build.At(Hidden("restartSelect", pauseObj.transform), 0f, 0.5f);
		pause.m_menuExitSelect = Build.At(Hidden("exitSelect", pauseObj.transform), 0f, -0.5f);
		pause.m_menuContinueSelect = Build.At(Hidden("continueSelect", pauseObj.transform), 0f, 1.5f);
	}

	// "Hero": Hero, its key and pause control (HeroControl), its hit box, the girl's shot (GirlShoot), and the
	// children Hero.Start looks up. It waits below the screen until the director's StartFirstPos.
	static void Hero(Parts parts)
	{
		GameObject go = Build.At(Top("Hero", typeof(BoxCollider2D), typeof(Hero), typeof(HeroControl), typeof(GirlShoot)).transform, 0f, -6.5f).gameObject;
		Transform t = go.transform;
		// The hit box is the small core of the sprite (grazing is measured by distance, not by the box).
		Box(go, 0.12f, 0.12f);
		Hero hero = go.GetComponent<Hero>();

		// The girl's options: two funnels at her sides and four for the soul collect.
		go.GetComponent<GirlShoot>().funnel = Build.Prefab("Funnel", typeof(SpriteRenderer), typeof(Funnel));

		// The graze ring (shown with the slow key): back, gauge and second gauge.
		GameObject grazeObj = Build.Obj("GrazeUI", t, typeof(GrazeUI));
		Build.Obj("GrazeProgressBack", grazeObj, typeof(SpriteRenderer), typeof(Sprite_), typeof(RenderCount));
		// The rings are drawn only while the graze UI shows (GrazeUI.ShowUI).
		Build.Obj("GrazeProgress", grazeObj, typeof(SpriteRenderer), typeof(CiclularProgress), typeof(RenderCount)).GetComponent<Renderer>().enabled = false;
		Build.Obj("SecondProgress", grazeObj, typeof(SpriteRenderer), typeof(CiclularProgress)).GetComponent<Renderer>().enabled = false;
		grazeObj.GetComponent<GrazeUI>().m_grazeGaugeUI = parts.grazeGauge;

		// Kangrim's scouts, beside him (slow move pulls them in).
		Local(Build.Obj("HeroOptionLeft", t, typeof(SpriteRenderer), typeof(HeroSubOption)).transform, -0.9f, -0.2f);
		Local(Build.Obj("HeroOptionRight", t, typeof(SpriteRenderer), typeof(HeroSubOption)).transform, 0.9f, -0.2f);

		// The super-attack lasers (muzzles the laser shots start from), off until the super attack.
		Laser("KangrimLShootLeft1", t, -0.5f, 0.4f);
		Laser("KangrimLShootRight1", t, 0.5f, 0.4f);
		Laser("KangrimLShootLeft2", t, -2.1f, -0.11f);
		Laser("KangrimLShootRight2", t, 2.1f, -0.11f);

		// Muzzle flashes, the shield, the "soul collect ready" effect over the head.
		Local(Build.Sprite("firestart", t).transform, 0f, 0.5f);
		Local(Build.Sprite("firestart2", t).transform, -0.3f, 0.4f);
		Local(Build.Sprite("firestart3", t).transform, 0.3f, 0.4f);
		Build.Sprite("HeroShield", t);
		Local(Build.Sprite("GrazeWidthEff", t).transform, 0f, 1.2f);

		// The two heroes' Spine pictures (Hero.Start keeps the one of HEROINDEX).
		Build.Obj("KangrimPic", t, typeof(SkeletonAnimation));
		Build.Obj("GirlPic", t, typeof(SkeletonAnimation));

		// Effects: the burst when the second collect starts and ends (cloned, destroyed after 1 s), and the sparks
		// that gather into the hero when the gauge rises (eight in turn, each off after its flight).
		hero.secondColEffect = Build.Prefab("SecondColEffect", typeof(SpriteRenderer));
		hero.secondColUI = parts.secondUI;
		GetGaugeEff gaugeEff = Build.Obj("GetGaugeEff", t, typeof(GetGaugeEff)).GetComponent<GetGaugeEff>();
		hero.m_getSoulGaugeEff = gaugeEff;
		gaugeEff.m_getEff = Build.Array(8, i =>
		{
			SoulGetEffUnit unit = Build.Inactive(Top("SoulGetEff" + i, typeof(SpriteRenderer), typeof(SoulGetEffUnit)).GetComponent<SoulGetEffUnit>());
			unit.m_heroPos = t;
			return unit;
		});
	}

	static void Laser(string name, Transform hero, float x, float y)
	{
		GameObject go = Build.Obj(name, hero, typeof(SpriteRenderer), typeof(HeroLaser));
		Local(go.transform, x, y);
		go.SetActive(false);
	}

	// The stage-1 background (the director drives it on STAGENUM 0): star and cloud layers that fade out, the
	// cloud that slides down to y 0 before the scrolling back (a clone of "stage1Back") fades in, two objects
	// that pass by, and the boss back with its floor.
	static StageBackManager StageBack()
	{
		GameObject go = Top("StageBackManager", typeof(StageBackManager));
		StageBackManager back = go.GetComponent<StageBackManager>();
		foreach (string n in new[] { "BackStar_1", "BackStar_2", "CloudBack0", "CloudBack1", "CloudBack2" })
			Build.Obj(n, go, typeof(SpriteRenderer), typeof(BackRoad));
		Local(Build.Obj("cloud0", go, typeof(SpriteRenderer), typeof(DirectionUtil)).transform, 0f, 11.6f);

		GameObject bossBackObj = Build.Obj("Stage1BossBack", go, typeof(Stage1BossBack));
		Stage1BossBack bossBack = bossBackObj.GetComponent<Stage1BossBack>();
		bossBack.m_back = Build.Inactive(Build.Dir("bossBack", bossBackObj));
		bossBack.m_floor = Build.Inactive(Build.Dir("bossFloor", bossBackObj));
		bossBackObj.SetActive(false);

		GameObject mover = Build.Prefab("stage1Back", typeof(StageBackMover));
		Local(Hidden("back0", mover.transform), 0f, 0f);
		Local(Hidden("back1", mover.transform), 0f, 12.95f);
		Local(Hidden("back1_2_0", mover.transform), 0f, 0f);
		Local(Hidden("back1_2_1", mover.transform), 0f, 12.95f);
		back.stage1Back = mover;
		back.stage1Object0 = Build.At(Build.Prefab("stage1Object0", typeof(SpriteRenderer), typeof(BackObject)).transform, -3.5f, 9f).gameObject;
		back.stage1Object1 = Build.At(Build.Prefab("stage1Object1", typeof(SpriteRenderer), typeof(BackObject)).transform, 3.5f, 9f).gameObject;
		return back;
	}

	// The mid-boss warning: clouds from both sides, the spinning light, the caption and a dark cover.
	static NewWarningUI Warning()
	{
		GameObject go = Top("NewWarningUI", typeof(NewWarningUI));
		NewWarningUI warning = go.GetComponent<NewWarningUI>();
		warning.m_leftCloud = Build.Array(3, i => Build.At(Hidden("leftCloud" + i, go.transform), -14f, 2f - i * 2f));
		warning.m_rightCloud = Build.Array(5, i => Build.At(Hidden("rightCloud" + i, go.transform), 14f, 4f - i * 2f));
		GameObject light = Build.Obj("mainLight", go, typeof(SpriteRenderer), typeof(DirectionObject), typeof(NewWarningLight));
		warning.m_mainLight = Build.Alpha(light.GetComponent<DirectionObject>(), 0f);
		warning.m_warningText = Build.At(Hidden("warningText", go.transform), 0.25f, 0.72f);
		warning.m_fadeOut = Hidden("warningFadeOut", go.transform);
		return warning;
	}

	// The credits of the last stage: the back, the two hero pictures that slide in, and the logo, the credits
	// and the special thanks that scroll up until the last passes y 11.8.
	static CreditManager Credit(DirectionObject fadeOut)
	{
		GameObject go = Top("CreditManager", typeof(CreditManager));
		CreditManager credit = go.GetComponent<CreditManager>();
		credit.m_creditBack = Build.Inactive(Build.Alpha(Build.Obj("CreditBack", go, typeof(SpriteRenderer), typeof(CreditBack)).GetComponent<CreditBack>(), 0f));
		credit.m_kangrimPic = Build.At(Build.Dir("creditKangrim", go), -8f, -8f);
		credit.m_girlPic = Build.At(Build.Dir("creditGirl", go), 8f, -8f);
		credit.m_fadeOut = fadeOut;
		credit.m_logo = Build.At(Build.Sprite("creditLogo", go.transform), 0f, -5.5f).transform;
		credit.m_credit = Build.At(Build.Sprite("creditText", go.transform), 0f, -8f).transform;
		credit.m_specialThanks = Build.At(Build.Sprite("specialThanks", go.transform), 0f, -10f).transform;
		return credit;
	}

	// Stage-0 small enemy: 40 in the pool, many entry routes, one aimed shot (EnemyShoot type 0); its own
	// explosion drifts down (Zaco1.OnDeadEnemy), so EnemyBase adds none (type 0).
	static GameObject Zaco1Prefab()
	{
		GameObject prefab = EnemyPrefab("Zaco1", typeof(Zaco1), 20f, 1, 0.6f);
		prefab.AddComponent<EnemyShoot>();
		prefab.GetComponent<Zaco1>().explosionObj = ExplosionPrefab("ZacoExplosion", typeof(Explosion));
		return prefab;
	}

	// Stage-0 middle enemy (MiddleZaco): the 3-way fan and two aimed shots (EnemyShoot type 1).
	static GameObject MiddleZacoPrefab()
	{
		GameObject prefab = EnemyPrefab("MiddleZaco", typeof(MiddleZaco), 150f, 5, 1.0f);
		EnemyShoot shoot = prefab.AddComponent<EnemyShoot>();
		shoot.type = 1;
		prefab.GetComponent<MiddleZaco>().explosionObj = ExplosionPrefab("MiddleExplosion", typeof(MiddelExplosion));
		return prefab;
	}

	// Stage-0 big enemies (MiddleZaco2: rings, MiddleZaco3: fans and rings); they shoot by themselves.
	static GameObject CrossZacoPrefab(string name, Type type, float hp, int souls)
	{
		GameObject prefab = EnemyPrefab(name, type, hp, souls, 1.4f);
		GameObject explosion = ExplosionPrefab(name + "Explosion", typeof(CrossExplosion));
		if (type == typeof(MiddleZaco2)) prefab.GetComponent<MiddleZaco2>().explosionObj = explosion;
		else prefab.GetComponent<MiddleZaco3>().explosionObj = explosion;
		return prefab;
	}

	// An enemy: tag "Enemy", hit box, EnemyBase (hp, souls), the route mover (EnemyMoverNew on DirectionUtil).
	static GameObject EnemyPrefab(string name, Type script, float hp, int souls, float size)
	{
		GameObject prefab = Build.Prefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(DirectionUtil),
			typeof(EnemyMoverNew), typeof(EnemyBase), script);
		prefab.tag = "Enemy";
		Box(prefab, size, size);
		EnemyBase enemy = prefab.GetComponent<EnemyBase>();
		enemy.hp = hp;
		enemy.soulCount = souls;
		return prefab;
	}

	// "FieldPlayer" with its seven monster prefabs (its pools are cloned at the doll's position, off the field).
	public static FieldPlayer FieldPlayer()
	{
		FieldPlayer field = Top("FieldPlayer", typeof(FieldPlayer)).GetComponent<FieldPlayer>();
		GameObject[] m = FieldMonsters();
		field.m_monRedDoll = m[0]; field.m_monTree = m[1]; field.m_monGoblin = m[2]; field.m_monSchema = m[3];
		field.m_monHanya = m[4]; field.m_monGhost = m[5]; field.m_monLight = m[6];
		m[0].transform.position = new Vector3(999.9f, 0f, 0f);		// off the field, where EnemyBase.Init parks an enemy
		return field;
	}

	// The seven field enemies in EnvValue.ENEMY_TYPE_* order: doll, tree, goblin, schema, hannya, ghost, light
	// (FieldPlayer, and StageGenerator in the tool scenes).
	public static GameObject[] FieldMonsters()
	{
		return new[] {
			FieldMonster("MonRedDoll", 1, 0.5f), FieldMonster("MonTree", 2, 1.0f), FieldMonster("MonGoblin", 2, 0.8f),
			FieldMonster("MonSchema", 2, 0.8f), FieldMonster("MonHanya", 3, 1.2f), FieldMonster("MonGhost", 1, 0.6f),
			FieldMonster("MonLight", 1, 0.4f) };
	}

	// A field enemy (FieldPlayer; hp, souls, size, move and attack come from the data files): its route
	// (SEEnemyMove, an EnemyMoverNew), its attack (SEEnemyAttack) and its explosion by EnemyBase type 1-3.
	static GameObject FieldMonster(string name, int explosionType, float size)
	{
		GameObject prefab = Build.Prefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(DirectionUtil),
			typeof(SEEnemyMove), typeof(SEEnemyAttack), typeof(EnemyBase));
		prefab.tag = "Enemy";
		Box(prefab, size, size);
		EnemyBase enemy = prefab.GetComponent<EnemyBase>();
		enemy.m_explosionType = explosionType;
		switch (explosionType)
		{
			case 1: enemy.m_normalExplosion = ExplosionPrefab(name + "Explosion", typeof(Explosion)); break;
			case 2: enemy.m_midExplosion = ExplosionPrefab(name + "Explosion", typeof(MiddelExplosion)); break;
			case 3: enemy.m_crossExplosion = ExplosionPrefab(name + "Explosion", typeof(CrossExplosion)); break;
		}
		return prefab;
	}

	// An enemy's explosion: each enemy clones one and keeps it off until StartExplosion turns it on; it turns
	// itself off when its frames are over.
	static GameObject ExplosionPrefab(string name, Type type)
	{
		GameObject prefab = Build.Prefab(name, typeof(SpriteRenderer), type);
		prefab.SetActive(false);
		return prefab;
	}

	// A boss: tag "Enemy", a large hit box, EnemyBase with isBoss (hits go to BossHP),
	// the mover (the normal tiger adds its own), the magic circle child, its explosion (normal: three blasts of
	// BossNormalExplosion; awake: one WakeBossExplosion) and the snakes' sub-object.
	static GameObject BossPrefab(string name, Type script, bool awake, float x, float y)
	{
		GameObject prefab = script == typeof(SEBossTiger)
			? Build.Prefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(DirectionUtil), typeof(EnemyBase), script)
			: Build.Prefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(DirectionUtil), typeof(EnemyMoverNew), typeof(EnemyBase), script);
		if (prefab.GetComponent<EnemyMoverNew>() != null) prefab.GetComponent<EnemyMoverNew>().isBoss = true;
		prefab.GetComponent<EnemyBase>().isBoss = true;
		prefab.tag = "Enemy";
		Box(prefab, 2.4f, 2.0f);
		// The spider, the snake and the tiger switch their box on when the fight starts (their Start turns it
		// off); the others are open to hits from the start (BossHP ignores damage until its bar is full).
		if (script == typeof(SEBossSpider) || script == typeof(SEBossSnake) || script == typeof(SEBossTiger))
			prefab.GetComponent<BoxCollider2D>().enabled = false;
		Build.At(prefab.transform, x, y);
		if (script == typeof(SEBossTiger)) prefab.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

		SEBossBase boss = prefab.GetComponent<SEBossBase>();
		boss.explosion = awake
			? Build.Prefab(name + "Explosion", typeof(SpriteRenderer), typeof(WakeBossExplosion))
			: Build.Prefab(name + "Explosion", typeof(SpriteRenderer), typeof(BossNormalExplosion));

		if (script != typeof(SEBossSpider))
		{
			MagicCircle circle = Build.Obj("MagicCircle", prefab, typeof(SpriteRenderer), typeof(MagicCircle)).GetComponent<MagicCircle>();
			Build.Set(boss, "m_magicCircle", circle);
		}
		if (script == typeof(SEBossSnake) || script == typeof(SEBossSnakeAwake))
			Build.Set(boss, "m_subObject", Build.Prefab("SnakeSubObject", typeof(SpriteRenderer), typeof(SnakeSubObject)));
		return prefab;
	}

	// ---- small helpers ----

	static GameObject Top(string name, params Type[] components)
	{
		return Build.Obj(name, (Transform)null, components);
	}

	// A sprite its script fades in from alpha 0.
	static DirectionObject Hidden(string name, Transform parent)
	{
		return Build.Alpha(Build.Dir(name, parent), 0f);
	}

	static T Local<T>(T component, float x, float y) where T : Component
	{
		component.transform.localPosition = new Vector3(x, y, 0f);
		return component;
	}

	static void Box(GameObject go, float w, float h)
	{
		go.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
	}

	// The start alpha of the material colour (what DirectionUtil fades).
	static void MaterialAlpha(GameObject go, float alpha)
	{
		Material m = go.GetComponent<Renderer>().material;
		Color c = m.color;
		c.a = alpha;
		m.color = c;
	}
}
