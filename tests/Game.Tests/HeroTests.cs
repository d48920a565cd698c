using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The hero side of gameScene (jobs 12-21, 32, 33): loading and entry, moves, shots, bomb, graze and soul gauge,
// hits and continue, the HUD and the pause menu.
public class HeroTests
{
	const float Step56 = 5.6f / 60f;

	static Dictionary<string, object> Prefs(params object[] kv)
	{
		var p = new Dictionary<string, object> { { "STAGENUM", 0 }, { "HEROINDEX", 0 }, { "DIFFICULT", 0 },
			{ "LIFECOUNT", 4 }, { "BOMBCOUNT", 4 }, { "GAMEMODE", 0 }, { "SCORE", "0" } };
		for (int i = 0; i < kv.Length; i += 2) p[(string)kv[i]] = kv[i + 1];
		return p;
	}

	static Play Load(params object[] kv)
	{
		return new Play(Prefs(kv)).Load("gameScene");
	}

	// Frame 400: the director has brought the hero in and freed the keys; the waves are stopped there.
	static Play Ready(params object[] kv)
	{
		var play = Load(kv).Step(400);
		Play.Find<EnemyManager>("EnemyManager").enabled = false;
		return play;
	}

	static Hero Hero { get { return Play.Find<Hero>("Hero"); } }
	static Vector3 Pos { get { return GameObject.Find("Hero").transform.position; } }
	static int Active(string name) { return Engine.Objects().Count(o => o.name == name && o.activeInHierarchy); }
	static T[] All<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	static bool Playing(string sound) { return Play.Find<AudioPlay>(sound).IsPlay(); }
	static int[] Dirs(string bullet)
	{
		return All<HeroBullet>().Where(b => b.name == bullet).Select(b => (int)Engine.Get(b, "dir")).Distinct().OrderBy(d => d).ToArray();
	}

	// A still middle enemy (150 hp, no route) in front of the hero.
	static EnemyBase Target(float dy)
	{
		var prefab = Play.Find<EnemyManager>("EnemyManager").middelZaco;
		return ((GameObject)Object.Instantiate(prefab, Pos + new Vector3(0f, dy, 0f), Quaternion.identity)).GetComponent<EnemyBase>();
	}

	// Grazes as BulletBase does, one every 4 frames.
	static void Graze(Play play, int count)
	{
		for (int i = 0; i < count; i++) { Hero.AddGraze(); play.Step(4); }
	}

	static void Tap(Play play, string key) { play.Step(1, key); play.Step(1); }

	static void WaitHit(Play play)
	{
		while (play.Writes("LIFECOUNT").Count == 0 && Engine.Frame < 800) play.Step(1);
	}

	[Fact]
	public void AuthorsRunPlaysBombsPausesAndExitsToTheResult()
	{
		var play = new Play(Prefs()).Run("gameScene", "wait:420,hold:Left:40,hold:Up+Right:30,hold:Shoot:120,tap:Skill,wait:30,"
			+ "tap:Pause,wait:60,tap:Pause,wait:30,tap:Pause,tap:Down,tap:Down,tap:Shoot,wait:200", 1000);
		Assert.Empty(Engine.Errors);
		Assert.Equal(new[] { "3" }, play.Writes("BOMBCOUNT"));
		Assert.True(int.Parse(play.Writes("SCORE").Last()) > 0);
		Assert.Equal(new[] { "1" }, play.Writes("GAMEOVER"));
		Assert.Equal("result", play.LoadedScenes().Last());
	}

	[Fact]
	public void LoadingEnds121FramesAfterThePoolsThenTheDirectorBringsTheHeroIn()
	{
		var play = Load();
		var bullets = Play.Find<BulletManager>("GameManager");
		while (!bullets.IsLoadEnd()) play.Step(1);
		Assert.True(Play.Find<BGMPlayer>("BGMPlayer").IsCreateBGM());
		Assert.Equal(100, Engine.Objects().Count(o => o.name == "HeroBullet(Clone)"));
		Assert.Equal(400, Engine.Objects().Count(o => o.name == "BulletBase(Clone)"));
		play.Step(120);
		Assert.False(EnvValue.LOADING_END);
		play.Step(1);
		Assert.True(EnvValue.LOADING_END);

		// the keys stay locked while the hero rises from y -6.5 and sinks back; they free at y <= -3.6
		float top = -10f;
		while (Pos.y > -3.6f || top < 0f)
		{
			play.Step(1, "Left");
			top = Mathf.Max(top, Pos.y);
			Assert.Equal(0f, Pos.x);
			Assert.True(Engine.Frame < 600);
		}
		Assert.True(top > 1.5f);
		play.Step(5, "Left");
		Assert.True(Pos.x < 0f);
		Assert.True(GameObject.Find("FadeOut").GetComponent<SpriteRenderer>().color.a < 0.1f);
		Assert.True(GameObject.Find("leftBack").transform.position.x < -10f);	// HUD panels open
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MovesAtItsSpeedsSlowsWithTheRingAndOptionsAndStaysInBounds()
	{
		var play = Ready();
		var start = Pos;
		play.Step(1, "Left");
		Assert.Equal(start.x - Step56, Pos.x, 4);
		start = Pos;
		play.Step(1, "Up", "Right");		// diagonal: each axis / 1.5
		Assert.Equal(start.x + Step56 / 1.5f, Pos.x, 4);
		Assert.Equal(start.y + Step56 / 1.5f, Pos.y, 4);

		// slow from the key's second frame, with the graze ring and the options pulled in
		play.Step(1, "SlowMove", "Right");
		start = Pos;
		play.Step(20, "SlowMove", "Right");
		Assert.Equal(start.x + 20 * 2.5f / 60f, Pos.x, 3);
		Assert.True(GameObject.Find("GrazeProgress").GetComponent<Renderer>().enabled);
		Assert.Equal(-0.45f, GameObject.Find("HeroOptionLeft").transform.localPosition.x, 2);
		Assert.Equal(0.3f, GameObject.Find("HeroOptionLeft").transform.localPosition.y, 2);
		play.Step(20);
		Assert.False(GameObject.Find("GrazeProgress").GetComponent<Renderer>().enabled);
		Assert.Equal(-0.9f, GameObject.Find("HeroOptionLeft").transform.localPosition.x, 2);
		start = Pos;
		play.Step(1, "Right");
		Assert.Equal(start.x + Step56, Pos.x, 4);

		play.Step(120, "Left");
		Assert.InRange(Pos.x, -4.87f - Step56, -4.87f);
		play.Step(150, "Up");
		Assert.InRange(Pos.y, 6.23f, 6.23f + Step56);
		play.Step(120, "Right");
		Assert.InRange(Pos.x, 4.86f, 4.86f + Step56);
		play.Step(150, "Down");
		Assert.InRange(Pos.y, -4.3f - Step56, -4.3f);
	}

	[Fact]
	public void KangrimFiresSevenEveryThirdFrameNarrowerWhenSlowAndHitsEnemies()
	{
		var play = Ready();
		play.Step(1, "SlowMove");
		play.Step(1, "SlowMove", "Shoot");
		Assert.Equal(7, Active("HeroBullet(Clone)"));
		Assert.Equal(new[] { 88, 90, 92 }, Dirs("HeroBullet(Clone)"));
		play.Step(50);
		Assert.Equal(0, Active("HeroBullet(Clone)"));

		play.Step(3, "Shoot");
		Assert.Equal(new[] { 70, 80, 85, 90, 95, 100, 110 }, Dirs("HeroBullet(Clone)"));
		play.Step(1, "Shoot");
		Assert.Equal(14, Active("HeroBullet(Clone)"));
		play.Step(50);

		// 4 a hit, with the hit effect, the sound and a soul; killed: the dead-enemy score
		var enemy = Target(3f);
		play.Step(12, "Shoot");
		Assert.True(enemy.hp < 150f && enemy.hp % 4f == 2f);
		Assert.True(Active("EnemyHitEffect(Clone)") > 0);
		Assert.True(Playing("HitNormal1"));
		Assert.True(Active("ScoreCoin(Clone)") > 0);
		play.Step(60, "Shoot");
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(100, int.Parse(play.Writes("SCORE").Last()) % 1000);	// souls 1000 each, the kill 100
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GirlFiresThreeHerFunnelsShootAndHopAndTheCollectReleasesSubBullets()
	{
		var play = Ready("HEROINDEX", 1);
		Assert.Equal(6, Engine.Objects().Count(o => o.name == "Funnel(Clone)"));
		Assert.Equal(2, Active("Funnel(Clone)"));
		play.Step(1, "Shoot");
		Assert.Equal(3, Active("HeroBullet2(Clone)"));		// no target: the funnels hold fire
		play.Step(50);

		Target(4f);
		play.Step(2);
		play.Step(3, "Shoot");		// the shot counter goes on from 1: the third frame fires
		Assert.Equal(5, Active("HeroBullet2(Clone)"));
		play.Step(1, "SlowMove");
		play.Step(40, "SlowMove", "Shoot");
		Assert.Contains(All<Funnel>(), f => Vector3.Distance(f.transform.position, Pos) > 1.5f);	// hopping at it
		play.Step(60);

		Graze(play, 100);
		play.Step(1, "Skill");
		Assert.Equal(3, Active("Funnel(Clone)"));		// collect mode adds one
		play.Step(70);
		Assert.Equal(70, Active("GirlSubBullet(Clone)"));
		var sub = All<GirlSubBullet>().First();
		var at = sub.transform.position;
		play.Step(40);
		Assert.True(Vector3.Distance(at, sub.transform.position) > 1f);		// released
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GrazeFillsTheGaugeAtMostEveryFourFramesAndAFullGaugeAnnouncesItself()
	{
		var play = Ready();
		var gauge = Play.Find<Sprite_>("grazeGauge");
		for (int i = 0; i < 40; i++) { Hero.AddGraze(); play.Step(1); }
		Assert.Equal(512f * 10 / 100, gauge.m_sizeX, 2);		// 10 of 40
		Graze(play, 90);
		Assert.Equal(512f, gauge.m_sizeX, 2);
		Assert.Equal(0, Active("GrazeWidthEff"));
		Graze(play, 1);
		Assert.Equal(1, Active("GrazeWidthEff"));
		Assert.True(Playing("GaugeMax"));
	}

	[Fact]
	public void FullGaugeSkillStartsSoulCollectWithHomingShotsAndTheDrainEndsIt()
	{
		var play = Ready();
		Graze(play, 100);
		play.Step(1, "Skill");
		Assert.Equal(1, Hero.GetModeState());
		Assert.Equal(1, Active("HeroShield"));
		play.Step(60);
		play.Step(3, "Shoot");
		Assert.Equal(7, Active("HeroBulletSoulCol(Clone)"));
		Assert.Equal(0, Active("HeroBullet(Clone)"));
		Assert.Equal(8, Active("HomingShot(Clone)"));
		Assert.True(Playing("Homing"));

		// 1 every 5 frames: 100 -> 0 in about 500 frames
		play.Step(400);
		Assert.Equal(1, Hero.GetModeState());
		play.Step(60);
		Assert.Equal(0, Hero.GetModeState());
		Assert.Equal(0f, Play.Find<Sprite_>("grazeGauge").m_sizeX);
	}

	[Fact]
	public void CollectPicturesMoveInTheSpaceOfTheirParentAwayFromTheOrigin()
	{
		// DirectionObject's local flag with the parents at (1, 1): a move with an end speed, the soul-collect
		// picture sliding in (StartMove) and the second-collect picture coming forward (StartMoveZ) keep to
		// their parent's space and end on their targets there
		var play = Ready();
		GameObject.Find("SoulCollectMode").transform.position = new Vector3(1f, 1f, 0f);
		GameObject.Find("SecondCollectionUI").transform.position = new Vector3(1f, 1f, 0f);
		var ready = GameObject.Find("soulcolReady").transform;
		ready.GetComponent<DirectionObject>().StartMove(new Vector3(-3f, 5f, 0f), 0.1f, 0.05f, true);
		play.Step(30);
		Assert.Equal(-3f, ready.localPosition.x, 3);
		Assert.Equal(5f, ready.localPosition.y, 3);

		Graze(play, 100);
		Tap(play, "Skill");
		play.Step(1, "Skill");
		play.Step(40);
		var pic = GameObject.Find("soulColPic").transform;
		Assert.Equal(0.16f, pic.localPosition.x, 3);
		Assert.Equal(3.85f, pic.localPosition.y, 3);
		var main = GameObject.Find("mainPic").transform;
		for (int f = 0; f < 100 && main.localPosition.z == 5f; f++) play.Step(1);
		Assert.Equal(1f, main.position.x, 3);		// it starts where it is, no jump
		Assert.Equal(3f, main.position.y, 3);
		play.Step(30);
		Assert.Equal(0f, main.localPosition.x, 3);
		Assert.Equal(2f, main.localPosition.y, 3);
		Assert.Equal(0f, main.localPosition.z, 3);
	}

	[Fact]
	public void HomingShotsTurnUntilTheyFaceTheTargetThenHomeOnIt()
	{
		// eight shots leave at 0, 45 ... 315 and turn 5 degrees a frame either way, so each one's heading
		// reaches the target's direction within a turn, across 0/360, and locks on
		var play = Ready();
		Graze(play, 100);
		play.Step(1, "Skill");
		play.Step(60);
		var target = Target(0f);
		target.transform.position = Pos + new Vector3(4f, 5f, 0f);		// off the straight shots' way
		play.Step(1, "Shoot");
		play.Step(120);
		// the three that leave downwards go off the field before they face it; the other five hit it
		Assert.Equal(150f - 5 * 6f, target.hp);
	}

	[Fact]
	public void SecondCollectFiresTheLasersAndCostsABombOrASecondGauge()
	{
		// mode 0: a new skill press costs a bomb; the super attack starts at frame 90
		var play = Ready();
		Graze(play, 100);
		Tap(play, "Skill");
		play.Step(1, "Skill");
		Assert.Equal(2, Hero.GetModeState());
		Assert.Equal(new[] { "3" }, play.Writes("BOMBCOUNT"));
		play.Step(95);
		play.Step(1, "Shoot");
		Assert.Equal(4, All<HeroLaser>().Length);
		Assert.Equal(4, Active("HeroLaserBullet(Clone)"));
		play.Step(520);		// the refilled gauge drains
		Assert.Equal(0, Hero.GetModeState());
		Assert.Empty(All<HeroLaser>());

		play = Ready("BOMBCOUNT", 0);	// no bomb: no second collect
		Graze(play, 100);
		Tap(play, "Skill");
		play.Step(1, "Skill");
		Assert.Equal(1, Hero.GetModeState());

		// mode 1: a second gauge still filling is not enough (the press throws a bomb instead)
		play = Ready("SECOND_SOULCOL_GAUGE_MODE", 1);
		Graze(play, 150);
		Tap(play, "Skill");
		play.Step(1, "Skill");
		Assert.Equal(1, Hero.GetModeState());
		Assert.Equal(new[] { "3" }, play.Writes("BOMBCOUNT"));
		// main gauge, the arming graze, the second gauge, the graze that marks it full: no bomb spent
		play = Ready("SECOND_SOULCOL_GAUGE_MODE", 1);
		Graze(play, 202);
		Tap(play, "Skill");
		play.Step(1, "Skill");
		Assert.Equal(2, Hero.GetModeState());
		Assert.Empty(play.Writes("BOMBCOUNT"));
	}

	static Vector3 Cam(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void SoulModeShakesLeaveTheMainCameraInPlaceAndTheStageEndZoomRunsThroughThem()
	{
		// the second collect pressed while the collect's short shake runs (its long shake is refused): the
		// stop at frame 90 leaves the main camera where it was
		var play = Ready();
		Graze(play, 100);
		Tap(play, "Skill");
		play.Step(1, "Skill");
		play.Step(95);
		Assert.Equal(new Vector3(0f, 0.9f, -10f), Cam("Main Camera"));

		// stage 1 ends while the collect (UI camera) and the second collect (main camera) shake long: both zoom in
		play = Ready("STAGENUM", 1);
		Graze(play, 100);
		Tap(play, "Skill");
		play.Step(10);
		play.Step(1, "Skill");
		Play.Find<GameManager>("GameManager").StageEnd();
		play.Step(60);
		Assert.True(Cam("Main Camera").z > -8f);
		Assert.True(Cam("UICamera").z > -8f);
	}

	[Fact]
	public void ShakesStoppedMidwayEndWhereTheyStartedAndZoomsAndMovesRunThroughALongShake()
	{
		// a short shake stopped after its first leg and started again ends where the camera was: the main
		// camera's, and the UI camera's by the HUD's result shake (MoveBackUI 5: stop, then shake) and by CameraMover
		var play = Ready();
		var hud = Play.Find<InGameUI>("InGameUI");
		var main = Play.Find<CameraShake>("GameManager");
		var mover = Play.Find<CameraMover>("GameManager");
		var dir = Play.Find<CameraDirection>("GameManager");
		main.ShakeOn(0);
		hud.MoveBackUI(5);
		play.Step(3);
		main.ShakeOff();
		main.ShakeOn(0);
		hud.MoveBackUI(5);
		play.Step(3);
		Assert.Equal(0.1f, Cam("Main Camera").x);		// the new shake starts at its first leg
		Assert.Equal(0.1f, Cam("UICamera").x);
		play.Step(7);
		Assert.Equal(new Vector3(0f, 0.9f, -10f), Cam("Main Camera"));
		Assert.Equal(new Vector3(0f, 0.9f, -10f), Cam("UICamera"));
		mover.ShakeOn(0);
		play.Step(3);
		mover.ShakeOff();
		mover.ShakeOn(0);
		play.Step(3);
		Assert.Equal(0.1f, Cam("UICamera").x);
		play.Step(7);
		Assert.Equal(new Vector3(0f, 0.9f, -10f), Cam("UICamera"));

		// the HUD's long shake (MoveBackUI 6) keeps a zoom, a stop with no shake running too; a type 1 move adds
		// to where the camera is
		hud.MoveBackUI(6);
		dir.StartZoom(0.1f, -5f);
		main.StartZoom(0.1f, -5f);
		play.Step(12);
		main.ShakeOff();
		Assert.Equal(-5f, Cam("UICamera").z);
		Assert.Equal(-5f, Cam("Main Camera").z);
		hud.MoveBackUI(5);
		play.Step(10);
		dir.StartMoveCamera(1, new Vector3(1f, 0f, 0f), 0.5f);
		play.Step(3);
		dir.StartMoveCamera(1, new Vector3(1f, 0f, 0f), 0.5f);
		play.Step(3);
		Assert.Equal(new Vector3(2f, 0.9f, -5f), Cam("UICamera"));
	}

	[Fact]
	public void SkillThrowsABombWhileBombsLastAndNotWhileOneFlies()
	{
		var play = Ready("BOMBCOUNT", 2);
		var bomb = Play.Find<KangrimBomb>("KangrimBomb");
		var enemy = Target(2f);
		play.Step(150);
		Assert.Equal(2, Active("BombIcon(Clone)"));
		play.Step(1, "Skill");
		Assert.True(bomb.IsShootBomb());
		Assert.Equal(1, Active("HeroShield"));
		Assert.True(Playing("Bomb"));
		Assert.Equal(new[] { "1" }, play.Writes("BOMBCOUNT"));
		Assert.Equal(1, Active("BombIcon(Clone)"));
		play.Step(1, "Skill");		// one in flight
		Assert.Equal(new[] { "1" }, play.Writes("BOMBCOUNT"));
		play.Step(40);
		Assert.False(enemy.gameObject.activeSelf);		// 400 damage
		play.Step(80);
		Tap(play, "Skill");
		Assert.Equal(new[] { "1", "0" }, play.Writes("BOMBCOUNT"));
		play.Step(120);
		Tap(play, "Skill");		// none left
		Assert.Equal(new[] { "1", "0" }, play.Writes("BOMBCOUNT"));
		Assert.False(bomb.IsShootBomb());
	}

	[Fact]
	public void ABombDuringTheBossShieldKeepsTheShieldToItsEnd()
	{
		// the director's 1000-frame shield when a boss falls (1001 frames), then a bomb's 220 inside it
		var play = Ready();
		Hero.BossDeadInvincible();
		play.Step(100);
		Tap(play, "Skill");
		play.Step(1000 - 102 - 5);
		Assert.Equal(1, Active("HeroShield"));
		play.Step(10);
		Assert.Equal(0, Active("HeroShield"));
	}

	[Fact]
	public void AnEnemyBulletCostsALifeClearsTheBulletsKnocksBackAndShields()
	{
		// the waves' aimed shots reach the hero standing still at frame 716
		var play = Load().Step(700);
		WaitHit(play);
		int hit = Engine.Frame;
		Assert.Equal(new[] { "3" }, play.Writes("LIFECOUNT"));
		Assert.Equal(1, Active("HeroShield"));
		Assert.True(Playing("HeroDamage"));
		Assert.True(Active("BulletBase(Clone)") > 0);
		float y = Pos.y;
		play.Step(1, "Up");
		Assert.Equal(0, Active("BulletBase(Clone)"));		// cleared into souls and score
		Assert.True(Active("DeadEnemyScore(Clone)") > 0);
		play.Step(19, "Up");		// knocked back, keys locked
		Assert.True(Pos.y < y);
		play.Step(20);
		float x = Pos.x;
		play.Step(5, "Left");
		Assert.True(Pos.x < x);
		play.Step(hit + 215 - Engine.Frame);
		Assert.Equal(1, Active("HeroShield"));		// 221 frames
		play.Step(10);
		Assert.Equal(0, Active("HeroShield"));
	}

	static int SeedRolling(int roll)
	{
		for (int s = 1; ; s++) { Engine.Seed(s); if (Random.Range(0, 100) == roll) return s; }
	}

	[Theory]
	[InlineData(-1, 90)]
	[InlineData(0, 95)]
	[InlineData(1, 97)]
	[InlineData(2, 99)]
	public void AHitIsShruggedOffOnlyAboveTheLuckOfTheDifficulty(int difficult, int luck)
	{
		var play = Load("DIFFICULT", difficult).Step(5);
		var ui = Play.Find<InGameUI>("InGameUI");
		var shot = Play.Find<BulletManager>("GameManager").GetBullet().GetComponent<Collider2D>();
		if (luck < 99)
		{
			Engine.Seed(SeedRolling(luck + 1));		// the roll is the first Random draw of the hit
			Hero.SendMessage("OnTriggerEnter2D", shot);
			Assert.Equal(4, ui.GetLifeCount());
		}
		Engine.Seed(SeedRolling(luck));
		Hero.SendMessage("OnTriggerEnter2D", shot);
		Assert.Equal(3, ui.GetLifeCount());
	}

	[Fact]
	public void TheLastLifeOpensTheContinueMenuAndContinueRestoresTheRun()
	{
		// dies at 716, sinks 122 frames, then the continue menu
		var play = new Play(Prefs("LIFECOUNT", 1, "BOMBCOUNT", 2, "SCORE", "5000", "SCOREITEMCOUNTALL", "9"))
			.Run("gameScene", "wait:880,tap:Shoot,wait:60", 950);
		Assert.Equal(new[] { "0", "4" }, play.Writes("LIFECOUNT"));
		Assert.Equal("4", play.Writes("BOMBCOUNT").Last());
		Assert.Contains("0", play.Writes("SCORE"));
		Assert.Equal("0", play.Writes("SCOREITEMCOUNTALL").First());
		Assert.Equal(4, play.Count("LifeIcon(Clone)"));

		play = new Play(Prefs("LIFECOUNT", 1)).Run("gameScene", "wait:880,tap:Down,tap:Down,tap:Shoot,wait:10", 950);
		Assert.Equal(new[] { "1" }, play.Writes("GAMEOVER"));
		Assert.Equal("result", play.LoadedScenes().Last());
	}

	[Fact]
	public void InCountModeEveryHitPlaysTheDeathAndRespawnsWithBombsRefilled()
	{
		var play = Load("LIFETYPEMODE", 1, "BOMBCOUNT", 2).Step(700);
		WaitHit(play);
		Assert.Equal(new[] { "3" }, play.Writes("LIFECOUNT"));
		play.Step(122);
		Assert.Equal(new[] { "4" }, play.Writes("BOMBCOUNT"));
		Assert.Null(GameObject.Find("selecter"));		// no menu
		play.Step(50);
		Assert.InRange(Pos.y, -2.0f, -1.85f);		// risen back from -6.5
		Assert.True(GameObject.Find("Hero").GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void HudShowsLivesAndBombs()
	{
		var play = Load("LIFECOUNT", 3, "BOMBCOUNT", 2).Step(150);
		Assert.Equal(3, Active("LifeIcon(Clone)"));
		Assert.Equal(2, Active("BombIcon(Clone)"));
	}

	[Fact]
	public void PauseMenuFreezesTheGameMovesTheCursorResumesAndRestarts()
	{
		var play = Load().Step(50);
		play.Step(1, "Pause");		// still loading: no menu
		Assert.Null(GameObject.Find("selecter"));
		play.Step(350);
		Play.Find<EnemyManager>("EnemyManager").enabled = false;

		play.Step(1, "Shoot");
		var bullet = All<HeroBullet>().First();
		play.Step(1, "Pause");
		var at = bullet.transform.position;
		float x = Pos.x;
		play.Step(10, "Left");
		Assert.Equal(x, Pos.x);					// the hero and its bullets hold still
		Assert.Equal(at, bullet.transform.position);
		var cursor = GameObject.Find("selecter").transform;
		Assert.Equal(1.8f, cursor.position.y, 3);
		Tap(play, "Down");
		Assert.Equal(0.8f, cursor.position.y, 3);
		Tap(play, "Down");
		Tap(play, "Down");
		Assert.Equal(-0.2f, cursor.position.y, 3);	// stops at exit
		Tap(play, "Up");
		Assert.Equal(0.8f, cursor.position.y, 3);

		play.Step(1, "Pause");		// resume
		Assert.Null(GameObject.Find("selecter"));
		play.Step(10, "Left");
		Assert.True(Pos.x < x);
		Assert.NotEqual(at, bullet.transform.position);

		Tap(play, "Pause");
		Tap(play, "Down");
		play.Step(1, "Shoot");		// restart: the stage again with a fresh run
		Assert.Equal(2, play.LoadedScenes().Count(s => s == "gameScene"));
		Assert.Equal("4", play.Writes("LIFECOUNT").Last());
		Assert.Equal("0", play.Writes("GAMEOVER").Last());
		Assert.False(EnvValue.LOADING_END);
	}
}
