using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Bosses, their awake forms and the stage end (jobs 29, 30, 34). Each stage is loaded with empty field files, so
// the director finds the field over at once and starts the boss of STAGENUM itself; damage goes in as the bomb's
// hits do (EnemyBase.OnTriggerEnter2D, 400 each, on to BossHP). The hero's hit box is off so no stray bullet
// pauses the fight with the continue menu.
public class BossTests
{
	const string EmptyField = "<FieldCollection><SEFieldInfos><SEFieldInfo><EnemyName>Doll</EnemyName><SpawnCount>0</SpawnCount>"
		+ "<WaitFrame>0</WaitFrame><NextSpawnFrame>0</NextSpawnFrame><MoveType>0</MoveType><IsStopSpawn>false</IsStopSpawn>"
		+ "<IsSameTimeSpawn>false</IsSameTimeSpawn></SEFieldInfo></SEFieldInfos></FieldCollection>";

	static readonly Lazy<string> NoField = new Lazy<string>(() =>
	{
		string dir = Play.AssetsCopy();
		for (int i = 2; i <= 5; i++) File.WriteAllText(Path.Combine(dir, "Stage" + i + "Field.xml"), EmptyField);
		return dir;
	});

	static Play Stage(int stageNum)
	{
		var play = new Play(new Dictionary<string, object> { { "STAGENUM", stageNum }, { "DIFFICULT", 0 } }).Load("gameScene", 1, NoField.Value);
		GameObject.Find("Hero").GetComponent<BoxCollider2D>().enabled = false;
		return play;
	}

	static BossHP Hp { get { return Play.Find<BossHP>("BossHP"); } }

	static T Any<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).FirstOrDefault() as T; }

	static T Until<T>(Play play, Func<T> get, int limit = 3000) where T : class
	{
		T found;
		int end = Engine.Frame + limit;
		while ((found = get()) == null || found.Equals(null)) { Assert.True(Engine.Frame < end, "timed out"); play.Step(1); }
		return found;
	}

	static void Until(Play play, Func<bool> done, int limit = 3000)
	{
		Until(play, () => done() ? "" : null, limit);
	}

	// The boss of the type once it is on the field and its first pattern is set (after its entry and the bar).
	static T Fight<T>(Play play) where T : SEBossBase
	{
		T boss = Until(play, Any<T>);
		Until(play, () => (bool)Engine.Get(boss, "m_isShoot"));
		return boss;
	}

	static void Bomb(Component boss, int hits = 1)
	{
		var bomb = Play.Find<BoxCollider2D>("KangrimBomb");
		for (int i = 0; i < hits; i++) boss.SendMessage("OnTriggerEnter2D", bomb);
	}

	static void Kill(Component boss)
	{
		while (!Hp.IsDead()) Bomb(boss);
	}

	static int SeBulletIndex { get { return (int)Engine.Get(Play.Find<BulletManager>("GameManager"), "seBulletIndex"); } }

	// One bomb (400) takes 40000 / maxHp percent off the bar.
	static void AssertMaxHp(float maxHp, Component boss)
	{
		float before = Hp.GetBossHPPer();
		Bomb(boss);
		Assert.Equal(before - 40000f / maxHp, Hp.GetBossHPPer(), 3);
	}

	// Kills the normal boss; the awake form takes its place with its own bar.
	static T Awake<T>(Play play, SEBossBase normal) where T : SEBossBase
	{
		Vector3 pos = normal.transform.position;
		Kill(normal);
		// its three death blasts stand where it put them: on it, at (+1,+1) and at (-1,+0.5)
		var blasts = Until(play, () => { var b = Object.FindObjectsOfType(typeof(BossNormalExplosion)); return b.Length == 3 ? b : null; })
			.Select(b => ((Component)b).transform.position - pos).ToArray();
		Assert.Equal(new[] { 0f, 1f, -1f, 0f, 1f, 0.5f }, blasts.Select(d => d.x).Concat(blasts.Select(d => d.y)).Select(v => (float)Math.Round(v, 2)));
		T awake = Fight<T>(play);
		Assert.False(normal);		// the normal one finished its explosions and went
		Assert.Equal(pos.x, awake.transform.position.x, 1);
		return awake;
	}

	static void AssertStageEndsIn(Play play, Component awake, string scene)
	{
		Kill(awake);
		Until(play, () => play.LoadedScenes().Contains(scene), 1000);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SpiderComesWithTheFieldOverFiresItsPatternsAndItsBarFallsOnlyOnceFull()
	{
		var play = Stage(1);
		var spider = Until(play, Any<SEBossSpider>);
		int spawned = Engine.Frame;
		play.Step(2);									// the director starts the bar the frame after
		Bomb(spider, 10);
		Assert.Equal(100f, Hp.GetBossHPPer());						// the bar is still filling: hits are dropped
		Assert.False(spider.GetComponent<BoxCollider2D>().enabled);	// no hits during the entry
		Fight<SEBossSpider>(play);
		Assert.InRange(Engine.Frame - spawned, 360, 370);
		Assert.True(spider.GetComponent<BoxCollider2D>().enabled);

		int fired = SeBulletIndex;
		play.Step(150, "Shoot");						// the hero's own shots
		Assert.NotEqual(fired, SeBulletIndex);
		Assert.True(Hp.GetBossHPPer() < 100f);
		AssertMaxHp(EnvValue.STAGE_2_NORMAL_BOSS_HP, spider);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SpiderPatternListWaitsForTheMoveOnlyWhereAsked()
	{
		var play = Stage(1);
		var spider = Fight<SEBossSpider>(play);
		var move = spider.GetComponent<SEMoveSpiderLR>();
		Func<int> index = () => (int)Engine.Get(spider, "m_nowPatternIndex");
		Assert.Equal(1, index());			// entry 0: cross shots on the left-right route, 0 frames once it ends
		bool moveEnded = false;
		int start = Engine.Frame;
		while (index() == 1) { moveEnded = move.IsMoveEnd(); play.Step(1); Assert.True(Engine.Frame < start + 3000); }
		Assert.True(moveEnded);
		Assert.True(Engine.Frame - start > 100);
		start = Engine.Frame;
		Until(play, () => index() == 3);	// entry 1: web, no move, 300 frames
		Assert.InRange(Engine.Frame - start, 300, 303);
		Assert.IsType<SEPatternSpiderUpDown>(Engine.Get(spider, "m_attackPattern"));
	}

	// A move pattern stopped (StopAttackPattern) and started again (StartAttackPattern) runs its route anew, at its speed.
	[Fact]
	public void SpiderMoveStoppedAndStartedAgainRunsItsRouteOnce()
	{
		var play = Stage(1);
		var spider = Fight<SEBossSpider>(play);
		var move = spider.GetComponent<SEMoveSpiderLR>();
		play.Step(10);						// on its way to the route's first point
		move.StopMove();
		move.StartMove();
		int start = Engine.Frame;
		Until(play, () => Vector3.Distance(spider.transform.position, new Vector3(0f, -0.87f, spider.transform.position.z)) < 1e-3f, 200);
		Assert.InRange(Engine.Frame - start, 50, 60);	// 0.032 a frame, slowing by 0.0005: about 55 frames
	}

	[Fact]
	public void SpiderAwakeTakesOverRunsOnlyItsFinalPatternBelowFortyPercentAndItsDeathShowsTheResult()
	{
		var play = Stage(1);
		var awake = Awake<SEBossSpiderAwake>(play, Fight<SEBossSpider>(play));
		AssertMaxHp(EnvValue.STAGE_2_AWAKE_BOSS_HP, awake);
		var list = (System.Collections.ArrayList)Engine.Get(awake, "m_patternList");
		Assert.Equal(6, list.Count);
		while (Hp.GetBossHPPer() > 40f) Bomb(awake);
		play.Step(1);
		Assert.Single(list);
		// the running pattern plays out, then the final one (after its charge) for good
		var man = awake.GetComponent<SEPatternMAN>();
		Until(play, () => ReferenceEquals(Engine.Get(awake, "m_attackPattern"), man) && !(bool)Engine.Get(awake, "m_isPatternEffect"), 1500);
		int fired = SeBulletIndex;
		play.Step(100);
		Assert.NotEqual(fired, SeBulletIndex);
		Assert.True(ReferenceEquals(Engine.Get(awake, "m_attackPattern"), man));
		AssertStageEndsIn(play, awake, "result");
	}

	[Fact]
	public void SnakeSendsUpTwoSubObjectsThatLeaveWhenItDies()
	{
		var play = Stage(2);
		var snake = Fight<SEBossSnake>(play);
		play.Step(90);
		var subs = Object.FindObjectsOfType(typeof(SnakeSubObject)).Cast<SnakeSubObject>().OrderBy(o => o.transform.position.x).ToList();
		Assert.Equal(2, subs.Count);
		Assert.Equal(-2.6f, subs[0].transform.position.x, 1);
		Assert.Equal(2.6f, subs[1].transform.position.x, 1);
		Assert.True(subs[0].transform.position.y > snake.transform.position.y + 4.5f);
		Assert.NotEqual(0, SeBulletIndex);
		AssertMaxHp(EnvValue.STAGE_3_NORMAL_BOSS_HP, snake);

		Kill(snake);
		float y = subs[0].transform.position.y;
		play.Step(5);
		Assert.True(subs[0].transform.position.y > y);		// off they go, up
		Until(play, () => !subs[0] && !subs[1], 100);
		Assert.True(snake);									// before the snake's own explosions are over
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SnakeAwakeIsScaledDownAndItsDeathShowsTheResult()
	{
		var play = Stage(2);
		var awake = Awake<SEBossSnakeAwake>(play, Fight<SEBossSnake>(play));
		Assert.Equal(0.72f, awake.transform.localScale.x, 3);
		AssertMaxHp(EnvValue.STAGE_3_AWAKE_BOSS_HP, awake);
		int fired = SeBulletIndex;
		play.Step(60);
		Assert.NotEqual(fired, SeBulletIndex);
		AssertStageEndsIn(play, awake, "result");
	}

	[Fact]
	public void TigerEntersBehindTheFlashAtFullSizeThenFights()
	{
		var play = Stage(3);
		var tiger = Until(play, Any<SEBossTiger>);
		Assert.Equal(0.5f, tiger.transform.localScale.x);
		Material flash = GameObject.Find("flash").GetComponent<Renderer>().material;
		float brightest = 0f;
		while (!(bool)Engine.Get(tiger, "m_isShoot")) { play.Step(1); brightest = Mathf.Max(brightest, flash.color.a); }
		Assert.True(brightest > 0.9f);
		Assert.True(flash.color.a < 0.1f);
		Assert.Equal(0.03f, tiger.transform.position.x, 3);
		Assert.Equal(4.01f, tiger.transform.position.y, 3);
		Assert.Equal(1f, tiger.transform.localScale.x);
		Assert.True(tiger.GetComponent<BoxCollider2D>().enabled);
		int fired = SeBulletIndex;
		play.Step(150);
		Assert.NotEqual(fired, SeBulletIndex);
		AssertMaxHp(EnvValue.STAGE_4_NORMAL_BOSS_HP, tiger);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TigerAwakeTakesOverAndItsDeathShowsTheResult()
	{
		var play = Stage(3);
		var awake = Awake<SEBossTigerAwake>(play, Fight<SEBossTiger>(play));
		AssertMaxHp(EnvValue.STAGE_4_AWAKE_BOSS_HP, awake);
		int fired = SeBulletIndex;
		play.Step(60);
		Assert.NotEqual(fired, SeBulletIndex);
		AssertStageEndsIn(play, awake, "result");
	}

	[Fact]
	public void ThreeHeadFlowerRingsFireExactlyTheirCount()
	{
		var play = Stage(4);				// normal difficulty: 18 to a ring
		var head = Fight<SEBoss3Head>(play);
		AssertMaxHp(EnvValue.STAGE_5_NORMAL_BOSS_HP, head);
		var flower = head.GetComponent<SEPattern3HeadFlower2>();
		Until(play, () => (bool)Engine.Get(flower, "isStart") && (int)Engine.Get(flower, "m_nowFrame") == 1, 1500);
		// frame 0 fired the arrows and the first ring; frames 1-4 nothing; frame 5 the second ring alone
		int before = SeBulletIndex;
		play.Step(4);
		Assert.Equal(before, SeBulletIndex);
		play.Step(1);
		Assert.Equal(18, (SeBulletIndex - before + 2500) % 2500);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThreeHeadAwakeClosesItsCircleBeforeAPlainPatternAndItsDeathRollsTheCreditsToTheResult()
	{
		var play = Stage(4);
		var awake = Awake<SEBoss3HeadAwake>(play, Fight<SEBoss3Head>(play));
		AssertMaxHp(EnvValue.STAGE_5_AWAKE_BOSS_HP, awake);
		var circle = awake.transform.FindChild("MagicCircle").GetComponent<MagicCircle>();
		Func<int> index = () => (int)Engine.Get(awake, "m_nowPatternIndex");
		Func<int> state = () => (int)Engine.Get(circle, "m_state");
		// the list: 1 plain, 2, 3, 2, 4 charged (the circle opens after each charge), then 1 again
		Until(play, () => index() == 5 && state() == 3, 6000);
		Until(play, () => index() == 1, 1500);
		Assert.Equal(4, state());							// closing
		play.Step(30);
		Assert.False(circle.GetComponent<Renderer>().enabled);

		Kill(awake);
		Until(play, () => GameObject.Find("Hero") == null, 800);	// the director hides the hero for the credits
		Assert.NotNull(GameObject.Find("CreditBack"));
		play.Step(1, "Shoot").Step(1).Step(1, "Shoot").Step(350);	// keys before the scroll do nothing
		Assert.Equal("gameScene", Engine.SceneName);
		play.Step(1, "Up").Step(1);
		Assert.Equal("gameScene", Engine.SceneName);				// one key is not enough
		play.Step(1, "Shoot");										// the second ends them
		Until(play, () => Engine.SceneName == "result", 200);
		Assert.Equal(1, PlayerPrefs.GetInt("GAMEOVER"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseHoldsTheBossItsPatternsAndItsBullets()
	{
		var play = Stage(2);
		var snake = Fight<SEBossSnake>(play);
		play.Step(30);
		play.Step(1, "Pause");
		int fired = SeBulletIndex;
		int wait = (int)Engine.Get(snake, "m_waitFrame");
		var bullet = Any<SEBullet>();
		Vector3 at = bullet.transform.position;
		play.Step(120);
		Assert.Equal(fired, SeBulletIndex);
		Assert.Equal(wait, (int)Engine.Get(snake, "m_waitFrame"));
		Assert.Equal(at, bullet.transform.position);
		play.Step(1, "Pause");								// resume
		play.Step(30);
		Assert.NotEqual(fired, SeBulletIndex);
		Assert.True((int)Engine.Get(snake, "m_waitFrame") > wait);
	}

	[Fact]
	public void APauseInTheDeathBlastsHoldsThemAndTheyGoOnAfterIt()
	{
		// paused 6 s after the first blast (its object goes 5 s after it came), the other two come after the resume
		// and the awake form follows
		var play = Stage(1);
		var spider = Fight<SEBossSpider>(play);
		Kill(spider);
		Until(play, () => Any<BossNormalExplosion>() != null);
		play.Step(1, "Pause").Step(360).Step(1, "Pause");
		Until(play, () => Object.FindObjectsOfType(typeof(BossNormalExplosion)).Length == 2, 100);
		Fight<SEBossSpiderAwake>(play);
		Assert.Empty(Engine.Errors);
	}
}
