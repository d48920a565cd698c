// Helpers for the scene builders: objects, children, prefabs (inactive templates) and inspector values.
using System;
using UnityEngine;

public static class Build
{
	// A scene object (or a child of parent) with the given components added in order.
	public static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		return Obj(name, parent == null ? null : parent.transform, components);
	}

	// A template that Instantiate clones; it is not part of the scene itself.
	public static GameObject Prefab(string name, params Type[] components)
	{
		var go = Engine.NewPrefab(name);
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		var c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	// Sets an inspector field (any visibility) of a component.
	public static T Set<T>(T target, string field, object value)
	{
		Engine.Set(target, field, value);
		return target;
	}

	public static object Get(object target, string field) { return Engine.Get(target, field); }

	// A sprite object driven by DirectionObject (fades, moves).
	public static DirectionObject Dir(string name, Transform parent = null)
	{
		return Obj(name, parent, typeof(SpriteRenderer), typeof(DirectionObject)).GetComponent<DirectionObject>();
	}

	public static DirectionObject Dir(string name, GameObject parent)
	{
		return Dir(name, parent == null ? null : parent.transform);
	}

	public static T[] Array<T>(int count, Func<int, T> make)
	{
		var a = new T[count];
		for (int i = 0; i < count; i++) a[i] = make(i);
		return a;
	}

	static readonly string[] SoundNames = {
		"HeroShot1", "HeroShot2", "HeroShot3", "GetSoul1", "GetSoul2", "GetSoul3", "GetSoulMode", "ReadySoulMode",
		"Stage1BossLaughter", "HitNormal1", "HitNormal2", "HitNormal3", "Bomb", "Homing", "TalismanImpact",
		"TalismanImpact2", "TalismanImpact3", "ClickBig", "OpenDoor", "HeroDamage", "GaugeMax", "Ok", "Cancel",
		"BossEnd", "DoorMove", "DoorClose", "MenuSelect", "EngageLeaf", "StarMagicCircle", "LastExplosion",
		"HeartBeat", "MenuMove", "MenuCancel" };

	// The shared sound object of every game scene: "SFXPlayer" with its 33 sound children, and Explosion1..3.
	public static FxSoundPlayer SoundPlayer()
	{
		var sfx = Obj("SFXPlayer", (Transform)null, typeof(FxSoundPlayer));
		foreach (var n in SoundNames) Obj(n, sfx, typeof(AudioPlay));
		for (int i = 1; i <= 3; i++) Obj("Explosion" + i, (Transform)null, typeof(AudioPlay));
		return sfx.GetComponent<FxSoundPlayer>();
	}

	// Sets the starting alpha of the object's SpriteRenderer (a colour the scene holds), e.g. 0 for a
	// sprite that its script fades in.
	public static T Alpha<T>(T component, float alpha) where T : Component
	{
		var r = component.GetComponent<SpriteRenderer>();
		Color c = r.color;
		c.a = alpha;
		r.color = c;
		return component;
	}

	// Places the object at a world position.
	public static T At<T>(T component, float x, float y, float z = 0f) where T : Component
	{
		component.transform.position = new Vector3(x, y, z);
		return component;
	}

	// Makes the object start inactive (an object its script shows with SetActive(true) later).
	public static T Inactive<T>(T component) where T : Component
	{
		component.gameObject.SetActive(false);
		return component;
	}

	// A plain sprite object (SpriteRenderer only).
	public static SpriteRenderer Sprite(string name, Transform parent = null)
	{
		return Obj(name, parent, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
	}

	// "TextGenerator" with its sprite templates for 'a'..'z' and '0'..'9', found by name (ScoreInfo) or
	// set in the inspector (SaveScoreManager, SaveScoreInfoView).
	public static TextGenerator TextGenerator()
	{
		var gen = Obj("TextGenerator", (Transform)null, typeof(TextGenerator)).GetComponent<TextGenerator>();
		gen.m_alphabetObject = Array(26, i => Prefab(((char)('a' + i)).ToString(), typeof(SpriteRenderer)));
		gen.m_numberObject = Array(10, i => Prefab(((char)('0' + i)).ToString(), typeof(SpriteRenderer)));
		return gen;
	}

	// A NewNumbers display with its fourteen digit children "Num0".."Num13" (Number on a Sprite_ with its
	// renderer), as the score, soul count and result tallies use.
	public static NewNumbers Numbers(string name, Transform parent = null)
	{
		var go = Obj(name, parent, typeof(NewNumbers));
		Digits(go, 14);
		return go.GetComponent<NewNumbers>();
	}

	// The digit children "Num0".."Num<count-1>" of a number display (NewNumbers, HighScore: 14; NumberRender: 7).
	public static void Digits(GameObject display, int count)
	{
		for (int i = 0; i < count; i++) Obj("Num" + i, display, typeof(SpriteRenderer), typeof(Sprite_), typeof(Number));
	}

	// ---- The play objects for scenes that show the field enemies without the stage flow (the tool scenes, scenes.md
	// §8): what the enemies, their bullets, the souls and the hero look up by name, built as in the stage scene (§4).

	// A field enemy (FieldPlayer, StageGenerator; hp, souls, size, move and attack come from the data files): tag
	// "Enemy", hit box, its route (SEEnemyMove, an EnemyMoverNew), its attack (SEEnemyAttack) and EnemyBase with an
	// explosion of type 1-3, which stays off until the enemy dies.
	public static GameObject FieldMonster(string name, int explosionType, float size)
	{
		GameObject prefab = Prefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(DirectionUtil),
			typeof(SEEnemyMove), typeof(SEEnemyAttack), typeof(EnemyBase));
		prefab.tag = "Enemy";
		prefab.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
		EnemyBase enemy = prefab.GetComponent<EnemyBase>();
		enemy.m_explosionType = explosionType;
		Type[] kinds = { typeof(Explosion), typeof(MiddelExplosion), typeof(CrossExplosion) };
		GameObject explosion = Prefab(name + "Explosion", typeof(SpriteRenderer), kinds[explosionType - 1]);
		explosion.SetActive(false);
		if (explosionType == 1) enemy.m_normalExplosion = explosion;
		else if (explosionType == 2) enemy.m_midExplosion = explosion;
		else enemy.m_crossExplosion = explosion;
		return prefab;
	}

	// The seven field enemies in EnvValue.ENEMY_TYPE_* order: doll, tree, goblin, schema, hannya, ghost, light.
	public static GameObject[] FieldMonsters()
	{
		return new[] {
			FieldMonster("MonRedDoll", 1, 0.5f), FieldMonster("MonTree", 2, 1.0f), FieldMonster("MonGoblin", 2, 0.8f),
			FieldMonster("MonSchema", 2, 0.8f), FieldMonster("MonHanya", 3, 1.2f), FieldMonster("MonGhost", 1, 0.6f),
			FieldMonster("MonLight", 1, 0.4f) };
	}

	// "FieldPlayer" with its seven monster prefabs (its pools are cloned at the doll's position).
	public static FieldPlayer FieldPlayer()
	{
		FieldPlayer field = Obj("FieldPlayer", (Transform)null, typeof(FieldPlayer)).GetComponent<FieldPlayer>();
		GameObject[] m = FieldMonsters();
		field.m_monRedDoll = m[0]; field.m_monTree = m[1]; field.m_monGoblin = m[2]; field.m_monSchema = m[3];
		field.m_monHanya = m[4]; field.m_monGhost = m[5]; field.m_monLight = m[6];
		return field;
	}

	// Cameras, "SFXPlayer", "GameManager" (BulletManager with every pool's prefab, camera effects, Util, souls),
	// "Score", "SoulCount", the HUD parts the hero looks up (InGameUI, SoulCollectMode, SecondCollectionUI,
	// GrazeGaugeUI, PauseMenu), "KangrimBomb" and the "Hero" with its children. No GameManager script (the stage's load
	// gate and end) and no director: the hero keeps its keys stopped (Hero.Start) and waits below the field at y -6.5,
	// where it stands before the stage's entry, so enemy shots aim at it and can graze it but not hit it.
	// The enemy bullet pool is the stage one (SEBullet) only when PlayerPrefs STAGENUM is not 0 (BulletManager).
	public static Hero PlayObjects()
	{
		At(Obj("Main Camera", (Transform)null, typeof(Camera)).transform, 0f, 0.9f, -10f).gameObject.tag = "MainCamera";
		Camera uiCamera = At(Obj("UICamera", (Transform)null, typeof(Camera)).GetComponent<Camera>(), 0f, 0.9f, -10f);
		SoundPlayer();

		GameObject gm = Obj("GameManager", (Transform)null, typeof(BulletManager), typeof(CameraShake), typeof(CameraMover),
			typeof(CameraDirection), typeof(EffectManager), typeof(Util), typeof(ScoreSoulManager));
		gm.GetComponent<CameraMover>().camera = uiCamera;
		gm.GetComponent<CameraDirection>().cameraIndex = 1;
		gm.GetComponent<EffectManager>().breakSoulEffect = Prefab("BreakSoulEffect", typeof(SpriteRenderer), typeof(BreakSoulEffect));
		GameObject coin = Prefab("ScoreCoin", typeof(SpriteRenderer), typeof(ScoreCoin));
		Obj("soul_ani", coin, typeof(ParticleSystem));
		gm.GetComponent<ScoreSoulManager>().m_scoreCoin = coin;
		BulletPools(gm.GetComponent<BulletManager>());

		// Score (HighScore digits and the rising "100" of a kill), soul count.
		GameObject score = At(Obj("Score", (Transform)null, typeof(HighScore), typeof(ScoreUI)).transform, 5.6f, 5.8f).gameObject;
		Digits(score, 14);
		GameObject deadScore = Prefab("DeadEnemyScore", typeof(NumberRender));
		Digits(deadScore, 7);
		score.GetComponent<ScoreUI>().m_deadScore = deadScore;
		At(Numbers("SoulCount"), 5.6f, 4.8f).gameObject.AddComponent<SoulCountUI>();

		GameObject uiObj = Obj("InGameUI", (Transform)null, typeof(InGameUI));
		InGameUI ui = uiObj.GetComponent<InGameUI>();
		At(Dir("leftBack", uiObj), -5.8f, 0.9f);
		At(Dir("rightBack", uiObj), 5.9f, 0.9f);
		ui.m_life = Prefab("LifeIcon", typeof(SpriteRenderer));
		ui.m_bomb = Prefab("BombIcon", typeof(SpriteRenderer));
		ui.scoreUI = score.GetComponent<ScoreUI>();

		GameObject soulObj = Obj("SoulCollectMode", (Transform)null, typeof(SoulCollectDirection));
		SoulCollectDirection soul = soulObj.GetComponent<SoulCollectDirection>();
		Material m = Obj("SoulColAlpha", soulObj, typeof(SpriteRenderer), typeof(DirectionUtil)).GetComponent<Renderer>().material;
		m.color = new Color(m.color.r, m.color.g, m.color.b, 0f);
		Dir("soulcolReady", soulObj);
		soul.m_soulColPic = Dir("soulColPic", soulObj);
		soul.m_modePic = Dir("modePic", soulObj);
		soul.m_leftWing = Alpha(Dir("leftWing", soulObj), 0f);
		soul.m_rightWing = Alpha(Dir("rightWing", soulObj), 0f);

		GameObject secondObj = Obj("SecondCollectionUI", (Transform)null, typeof(SecondCollectionUI));
		SecondCollectionUI second = secondObj.GetComponent<SecondCollectionUI>();
		second.m_leftWing = Obj("leftWing", secondObj, typeof(SpriteRenderer), typeof(Sprite_)).GetComponent<Sprite_>();
		second.m_rightWing = Obj("rightWing", secondObj, typeof(SpriteRenderer), typeof(Sprite_)).GetComponent<Sprite_>();
		second.m_mainPic = Dir("mainPic", secondObj);
		second.m_subPic = Dir("subPic", secondObj);

		GameObject gaugeObj = Obj("GrazeGaugeUI", (Transform)null, typeof(GrazeGaugeUI));
		GrazeGaugeUI gauge = gaugeObj.GetComponent<GrazeGaugeUI>();
		gauge.grazeGauge = Obj("grazeGauge", gaugeObj, typeof(SpriteRenderer), typeof(Sprite_)).GetComponent<Sprite_>();
		Transform gauge2Back = Obj("gauge2Back", gaugeObj, typeof(SpriteRenderer)).transform;
		gauge.grazeGauge2 = Obj("grazeGauge2", gauge2Back, typeof(SpriteRenderer), typeof(Sprite_)).GetComponent<Sprite_>();

		// The pause menu (HeroControl opens it with Pause): its rows, highlights and cursor, hidden.
		GameObject pauseObj = Obj("PauseMenu", (Transform)null, typeof(PauseMenu));
		PauseMenu pause = pauseObj.GetComponent<PauseMenu>();
		foreach (string n in new[] { "resume", "restart", "exit", "continue" }) Alpha(Dir(n, pauseObj), 0f);
		pause.m_pauseFadeOut = Alpha(Dir("pauseFadeOut", pauseObj), 0f);
		pause.m_selecter = Inactive(Sprite("selecter", pauseObj.transform)).transform;
		pause.m_menuResumeSelect = Alpha(Dir("resumeSelect", pauseObj), 0f);
		pause.m_menuRestartSelect = Alpha(Dir("restartSelect", pauseObj), 0f);
		pause.m_menuExitSelect = Alpha(Dir("exitSelect", pauseObj), 0f);
		pause.m_menuContinueSelect = Alpha(Dir("continueSelect", pauseObj), 0f);

		GameObject bomb = Obj("KangrimBomb", (Transform)null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(KangrimBomb));
		bomb.tag = "Bomb";
		bomb.GetComponent<BoxCollider2D>().size = new Vector2(6f, 3f);

		return PlayHero(gauge, second);
	}

	// "Hero": Hero, HeroControl, its small hit box, the girl's shot, and the children Hero.Start looks up.
	static Hero PlayHero(GrazeGaugeUI gauge, SecondCollectionUI second)
	{
		GameObject go = At(Obj("Hero", (Transform)null, typeof(BoxCollider2D), typeof(Hero), typeof(HeroControl), typeof(GirlShoot)).transform, 0f, -6.5f).gameObject;
		Transform t = go.transform;
		go.GetComponent<BoxCollider2D>().size = new Vector2(0.12f, 0.12f);
		go.GetComponent<GirlShoot>().funnel = Prefab("Funnel", typeof(SpriteRenderer), typeof(Funnel));
		Hero hero = go.GetComponent<Hero>();

		GameObject grazeObj = Obj("GrazeUI", t, typeof(GrazeUI));
		Obj("GrazeProgressBack", grazeObj, typeof(SpriteRenderer), typeof(Sprite_), typeof(RenderCount));
		Obj("GrazeProgress", grazeObj, typeof(SpriteRenderer), typeof(CiclularProgress), typeof(RenderCount)).GetComponent<Renderer>().enabled = false;
		Obj("SecondProgress", grazeObj, typeof(SpriteRenderer), typeof(CiclularProgress)).GetComponent<Renderer>().enabled = false;
		grazeObj.GetComponent<GrazeUI>().m_grazeGaugeUI = gauge;

		Obj("HeroOptionLeft", t, typeof(SpriteRenderer), typeof(HeroSubOption)).transform.localPosition = new Vector3(-0.9f, -0.2f, 0f);
		Obj("HeroOptionRight", t, typeof(SpriteRenderer), typeof(HeroSubOption)).transform.localPosition = new Vector3(0.9f, -0.2f, 0f);
		foreach (string n in new[] { "KangrimLShootLeft1", "KangrimLShootRight1", "KangrimLShootLeft2", "KangrimLShootRight2" })
			Obj(n, t, typeof(SpriteRenderer), typeof(HeroLaser)).SetActive(false);
		foreach (string n in new[] { "firestart", "firestart2", "firestart3", "HeroShield", "GrazeWidthEff" }) Sprite(n, t);
		Obj("KangrimPic", t, typeof(Spine.Unity.SkeletonAnimation));
		Obj("GirlPic", t, typeof(Spine.Unity.SkeletonAnimation));

		hero.secondColEffect = Prefab("SecondColEffect", typeof(SpriteRenderer));
		hero.secondColUI = second;
		GetGaugeEff gaugeEff = Obj("GetGaugeEff", t, typeof(GetGaugeEff)).GetComponent<GetGaugeEff>();
		hero.m_getSoulGaugeEff = gaugeEff;
		gaugeEff.m_getEff = Array(8, i =>
		{
			SoulGetEffUnit unit = Inactive(Obj("SoulGetEff" + i, (Transform)null, typeof(SpriteRenderer), typeof(SoulGetEffUnit)).GetComponent<SoulGetEffUnit>());
			unit.m_heroPos = t;
			return unit;
		});
		return hero;
	}

	// Every pool's prefab of BulletManager: the stage-0 enemy bullet (BulletBase) and the stage one (SEBullet) with
	// their pictures, the two heroes' shots, homing shots, the girl's sub bullets and the hit effect.
	static void BulletPools(BulletManager bm)
	{
		GameObject hitEffect = Prefab("EnemyHitEffect", typeof(SpriteRenderer), typeof(EnemyHitEffect));
		bm.damageEffect = hitEffect;
		bm.bulletBase = PlayBullet("BulletBase", typeof(BulletBase), "EnemyBullet", 0.15f, 0.15f, "NormalBulletPic", "ArrowBullet2Pic", "ArrowBulletPic");
		bm.seBulletObject = PlayBullet("SEBullet", typeof(SEBullet), "EnemyBullet", 0.15f, 0.15f, "BulletPic");
		string[] pics = { "BulletRed", "BulletGreen", "BulletBlue", "BulletPurple", "BulletSword", "BulletArrow" };
		bm.bulletMaterials = Array(pics.Length, i => new Material { name = pics[i] });
		bm.heroBullet = HeroShot("HeroBullet", typeof(HeroBullet), "HeroBullet", 0, hitEffect);
		bm.heroBulletSoulCol = HeroShot("HeroBulletSoulCol", typeof(HeroBullet), "SoulColBullet", 0, hitEffect);
		bm.laserBullet = HeroShot("HeroLaserBullet", typeof(HeroLaserBullet), "HeroLaser", 0, hitEffect);
		bm.heroBullet2 = HeroShot("HeroBullet2", typeof(HeroBullet), "HeroBullet", 1, hitEffect);
		bm.heroBulletSoulCol2 = HeroShot("HeroBulletSoulCol2", typeof(HeroBullet), "SoulColBullet", 1, hitEffect);
		bm.homingBullet = PlayBullet("HomingShot", typeof(HomingShot), "SoulColBullet", 0.3f, 0.3f);
		bm.homingBullet.GetComponent<HomingShot>().damageEffect = hitEffect;
		bm.heroBulletGirlSubBullet = PlayBullet("GirlSubBullet", typeof(GirlSubBullet), "SoulColBullet", 0.3f, 0.3f);
	}

	static GameObject PlayBullet(string name, Type script, string tag, float w, float h, params string[] pictures)
	{
		GameObject prefab = Prefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D), script);
		prefab.tag = tag;
		prefab.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
		foreach (string n in pictures) Obj(n, prefab, typeof(SpriteRenderer), typeof(BulletPic));
		return prefab;
	}

	// A hero shot: the muzzle effect "BulletEff" and, for Kangrim's shots (heroType 0), the turning picture.
	static GameObject HeroShot(string name, Type script, string tag, int heroType, GameObject hitEffect)
	{
		GameObject prefab = PlayBullet(name, script, tag, 0.2f, 0.5f);
		HeroBullet bullet = prefab.GetComponent<HeroBullet>();
		bullet.heroType = heroType;
		bullet.damageEffect = hitEffect;
		Obj("BulletEff", prefab, typeof(SpriteRenderer));
		if (heroType == 0) Obj("HeroBulletPic", prefab, typeof(SpriteRenderer), typeof(HeroBulletPic));
		return prefab;
	}
}
