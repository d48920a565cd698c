using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Stage 0 of gameScene (jobs 22, 24-28, 31): the wave table, enemy routes, fire, bullets, damage and drops,
// souls and score, the mid-boss warning.
public class StageZeroTests
{
	static Dictionary<string, object> Stage0(int difficult = 0)
	{
		return new Dictionary<string, object> { { "STAGENUM", 0 }, { "HEROINDEX", 0 }, { "DIFFICULT", difficult }, { "LIFECOUNT", 4 }, { "BOMBCOUNT", 4 }, { "SCORE", "0" } };
	}

	static int State(string field) { return (int)Engine.Get(Play.Find<EnemyManager>("EnemyManager"), field); }

	// Loaded, panels open, hero in place (StartDirection done); the waves are switched off before their first
	// step, so a test places its own enemies.
	static Play Ready(int difficult = 0)
	{
		var play = new Play(Stage0(difficult)).Load("gameScene");
		while (State("gameState") < 4) play.Step(1);
		Play.Find<EnemyManager>("EnemyManager").enabled = false;
		return play;
	}

	static T Pooled<T>(int index = 0) where T : Component
	{
		return Engine.Objects().Select(o => o.GetComponent<T>()).Where(c => c != null && !c.gameObject.activeSelf).ElementAt(index);
	}

	static IEnumerable<BulletBase> Bullets() { return UnityEngine.Object.FindObjectsOfType(typeof(BulletBase)).Cast<BulletBase>(); }

	// A bullet as it was shot: where from, its heading and the heading to the hero from there (degrees).
	class Shot { public Vector3 Pos; public int Dir, Aim; }

	// Steps until a frame in which bullets were shot (at most max frames); returns them.
	static List<Shot> NextShot(Play play, int max = 400)
	{
		for (int i = 0; i < max; i++)
		{
			var before = new HashSet<BulletBase>(Bullets());
			play.Step(1);
			var shot = Bullets().Where(b => !before.Contains(b)).Select(b =>
			{
				var v = (Vector3)Engine.Get(b, "nextPosVec");
				var p = (Vector3)Engine.Get(b, "posVec") - v;		// moved once already this frame
				Vector3 h = GameObject.Find("Hero").transform.position;
				return new Shot { Pos = p, Dir = Deg(Mathf.Atan2(v.y, v.x)), Aim = Deg(Mathf.Atan2(h.y - p.y, h.x - p.x)) };
			}).ToList();
			if (shot.Count > 0) return shot;
		}
		return new List<Shot>();
	}

	static int Deg(float rad) { return ((int)Math.Round(rad * Mathf.Rad2Deg) + 360) % 360; }

	[Fact]
	public void WavesRunTheTableWarnOnAClearScreenAndEndTheStage()
	{
		var play = new Play(Stage0()).Load("gameScene");
		Transform hero = GameObject.Find("Hero").transform, cloud = GameObject.Find("leftCloud0").transform;
		play.Step(1);
		Assert.Equal(new[] { 40, 5, 5, 5 }, new[] { "Zaco1", "MiddleZaco", "MiddleZaco2", "MiddleZaco3" }
			.Select(n => Engine.Objects().Count(o => o.name == n + "(Clone)" && !o.activeSelf)));

		var steps = new Dictionary<int, int>();		// step -> enemies on screen when it began
		int warned = -1, lastStep = 0;
		for (int f = 0; Engine.SceneName == "gameScene" && f < 7500; f++)
		{
			int c = f % 102;
			play.Step(1, c == 50 || c == 101 ? new string[0] : c < 50 ? new[] { "Shoot", "Left" } : new[] { "Shoot", "Right" });
			if (Engine.SceneName != "gameScene") break;
			if (!EnvValue.LOADING_END) Assert.Equal(0, State("spawnStep") + State("gameState"));
			if (State("gameState") == 3 && Engine.Frame % 40 == 0)	// the panels slid open, the hero came in
				Assert.True(GameObject.Find("leftBack").transform.position.x < -5.8f && hero.position.y > -6.5f);
			int step = State("spawnStep");
			if (!steps.ContainsKey(step)) steps[step] = UnityEngine.Object.FindObjectsOfType(typeof(EnemyBase)).Length;
			if (warned < 0 && cloud && cloud.position.x > -14f) warned = step;
			lastStep = step;
		}
		Assert.Equal(Enumerable.Range(0, 55), steps.Keys.OrderBy(k => k));
		Assert.True(steps[14] > 0);					// step 14 began with enemies left and waited for them
		Assert.Equal(0, steps[15]);
		Assert.Equal(15, warned);
		Assert.Equal(54, lastStep);					// step 53: bullets cleared, the boss fight -> no boss on stage 0
		Assert.Equal("result", Engine.SceneName);
		Assert.True(ulong.Parse(PlayerPrefs.GetString("SCORE")) > 0);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors.Take(2)));
	}

	[Fact]
	public void RoutesReachTheirPercentPointJitterAndRecycleOffTheField()
	{
		var play = Ready();
		Zaco1 zaco = Pooled<Zaco1>(0), boss = Pooled<Zaco1>(1), right = Pooled<Zaco1>(2);
		boss.GetComponent<EnemyMoverNew>().isBoss = true;
		zaco.SetMoveInfo(4);		// from (-4.17, 7.72) to 15 % / 80 %, jitter 300 frames, out to 110 % / 0 %
		boss.SetMoveInfo(4);
		right.SetMoveInfo(1);		// from the right, two points, out to the left as route 0 goes out to the right
		Assert.Equal(new Vector3(-4.17f, 7.72f, 0f), zaco.transform.position);
		var point = new Vector3(-4.76f + 9.5f * 0.15f, -4.47f + 10.8f * 0.8f, 0f);
		int arrived = 0;
		for (int f = 1; f < 70 && arrived == 0; f++) { play.Step(1); if ((zaco.transform.position - point).magnitude < 1e-4f) arrived = f; }
		Assert.InRange(arrived, 50, 55);			// speed 0.02 a frame
		var seen = new List<Vector3>();
		for (int f = 0; f < 280; f++) { play.Step(1); seen.Add(zaco.transform.position); }
		Assert.True(seen.Distinct().Count() > 10);	// it jitters...
		Assert.All(seen, p => Assert.True((p - point).magnitude < 1.5f));	// ...around the point
		// the jitter ends mid-hop; the way out at 0.002 a frame takes its 500 frames
		var bossMover = boss.GetComponent<EnemyMoverNew>();
		while ((int)Engine.Get(bossMover, "moveIndex") < 2) play.Step(1);
		int outStart = Engine.Frame;
		while (boss.transform.position.x < -4.76f + 9.5f * 1.1f - 1e-3f && Engine.Frame < outStart + 700) play.Step(1);
		Assert.InRange(Engine.Frame - outStart, 495, 510);
		play.Step(700);
		Assert.False(zaco.gameObject.activeSelf);	// past x 5.6: parked and off
		Assert.Equal(999.9f, zaco.transform.position.x);
		Assert.Equal(20f, zaco.GetComponent<EnemyBase>().hp);
		Assert.True(boss.gameObject.activeSelf);	// a boss route keeps its enemy
		Assert.Equal(-4.76f + 9.5f * 1.1f, boss.transform.position.x, 3);
		Assert.False(right.gameObject.activeSelf);	// route 1 left the field too
	}

	[Fact]
	public void AnEnemysDirectionUtilSetGoingOnItsFirstFrameMoves()
	{
		// a pooled enemy comes on and its DirectionUtil is given a move in that frame, before its Start
		var play = Ready();
		var mover = Pooled<DirectionUtil>(0);
		mover.gameObject.SetActive(true);
		mover.SetMover(-2f, 0f, 2f, 0f, 0.05f, 0f);
		mover.StartMove(true);
		play.Step(30);
		Assert.Equal(2f, mover.transform.position.x, 3);
		Assert.Equal(0f, mover.transform.position.y, 3);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void EnemiesShootByTheDifficulty(int difficult)
	{
		var play = Ready(difficult);
		bool hard = difficult > 0;

		// Zaco1: one shot aimed at the hero 120 frames after it comes in; on normal only about half of them fire
		var zacos = Enumerable.Range(0, 40).Select(i => Pooled<Zaco1>(i)).ToList();
		zacos.ForEach(z => z.SetMoveInfo(4));
		int start = Engine.Frame;
		var shot = NextShot(play);
		Assert.Equal(start + 121, Engine.Frame);
		if (hard) Assert.Equal(40, shot.Count); else Assert.InRange(shot.Count, 5, 35);
		Assert.All(shot, b => Assert.InRange(b.Dir - b.Aim, -1, 1));
		zacos.ForEach(z => z.GetComponent<EnemyBase>().Init());

		// MiddleZaco: a fan down at 225 / 270 / 315 (hard only), then pairs 1 to either side, aimed
		var mid = Pooled<MiddleZaco>();
		mid.SetMoveInfo(0);
		var shots = new List<List<Shot>>();
		for (var s = NextShot(play); s.Count > 0; s = NextShot(play, 60)) shots.Add(s);
		Assert.Equal(hard ? 7 : 4, shots.Count);
		for (int i = 0; i < 3 && hard; i++) Assert.Equal(new[] { 225, 270, 315 }, shots[i].Select(b => b.Dir).OrderBy(a => a));
		Assert.All(shots.Skip(hard ? 3 : 0), s => Assert.Equal(2f, Math.Abs(s[0].Pos.x - s[1].Pos.x), 3));
		mid.GetComponent<EnemyBase>().Init();

		// MiddleZaco2: rings of 18 clusters 20 degrees apart (pairs, triples on hard), every 60 frames turned by 15
		var ring = Pooled<MiddleZaco2>();
		ring.SetMoveInfo(0);
		var first = NextShot(play).Select(b => b.Dir).OrderBy(a => a).ToList();
		var second = NextShot(play, 61).Select(b => b.Dir).OrderBy(a => a).ToList();
		var cluster = hard ? new[] { 0, 2, 4 } : new[] { 0, 2 };
		Assert.Equal(Enumerable.Range(0, 18).SelectMany(k => cluster.Select(d => k * 20 + d)), first);
		Assert.Equal(first.Select(a => (a + 15) % 360).OrderBy(a => a), second);
		ring.GetComponent<EnemyBase>().Init();

		// MiddleZaco3: aimed fans of 5 (-40..40) every 30 frames, from frame 230 8-way rings on hard only
		var fan = Pooled<MiddleZaco3>();
		fan.SetMoveInfo(0);
		var fans = new List<List<Shot>>();
		for (int end = Engine.Frame + 300; Engine.Frame < end; ) fans.Add(NextShot(play, end - Engine.Frame));
		fans.RemoveAll(s => s.Count == 0);
		Assert.All(fans.Take(4), s => Assert.Equal(new[] { -40, -20, 0, 20, 40 }, s.Select(b => b.Dir - b.Aim).Select(d => (int)Math.Round(d / 20.0) * 20).OrderBy(d => d)));
		Assert.Equal(hard, fans.Any(s => s.Count == 8 && s.Select(b => b.Dir).OrderBy(a => a).SequenceEqual(Enumerable.Range(0, 8).Select(k => k * 45))));
		Assert.Empty(Engine.Errors);
	}

	static BulletBase Fire(Vector3 from, int dir, float speed)
	{
		BulletBase b = Play.Find<BulletManager>("GameManager").GetBullet();
		b.SetBulletInfo(0, 0, dir, speed);
		b.StartShoot(from);
		return b;
	}

	[Fact]
	public void BulletsLeaveAtTheFieldBoundsAndHitTheHero()
	{
		var play = Ready();
		// each a step of 0.02 inside its bound (x 5.04 / -5.76, y 7.21 / -5.5), then past it
		var edge = new[] { Fire(new Vector3(5.01f, 0f), 0, 0.02f), Fire(new Vector3(-5.73f, 0f), 180, 0.02f),
			Fire(new Vector3(3f, 7.18f), 90, 0.02f), Fire(new Vector3(3f, -5.47f), 270, 0.02f) };
		play.Step(1);
		Assert.All(edge, b => Assert.True(b.gameObject.activeSelf));
		play.Step(1);
		Assert.All(edge, b => Assert.False(b.gameObject.activeSelf));
		Assert.All(edge, b => Assert.Equal(new Vector3(100f, 100f, 0f), b.transform.position));

		// a bullet standing on the hero: its box switches on near him and he loses a life
		Fire(GameObject.Find("Hero").transform.position, 0, 0f);
		play.Step(3);
		Assert.Equal(3, PlayerPrefs.GetInt("LIFECOUNT"));
	}

	[Fact]
	public void TwoPhaseBulletsTurnAndSpeedUpByTheirOwnPhase()
	{
		var play = Ready();
		BulletManager bm = Play.Find<BulletManager>("GameManager");
		// phase 1 a circle (0 degrees at 0.05, turning 1 degree a frame), phase 2 (180 degrees at 0.03) after 100
		BulletBase curve = bm.GetBullet();
		curve.SetBulletInfo2(2, 0, 0, 0.05f, 100, 0, 0, 180, 0.03f);
		curve.SetAddDir(1f);
		curve.StartShoot(new Vector3(-2f, 3f));
		// phase 2 speeds up by 0.01 a frame (switching at once, so its heading is taken again each frame)
		BulletBase faster = bm.GetBullet();
		faster.SetBulletInfo2(0, 0, 90, 0.02f, 0, 3, 0, 90, 0.02f);
		faster.SetAddSpeed(1, 0.01f);
		faster.StartShoot(new Vector3(3f, -2f));
		play.Step(10);
		Assert.InRange(curve.transform.position.x, -1.55f, -1.45f);		// ten steps of 0.05 along its own heading
		Assert.InRange(curve.transform.position.y, 3.03f, 3.07f);		// curving up: 0.05 × (sin 1 + ... + sin 10)
		Assert.InRange(faster.transform.position.y, -2f + 0.64f, -2f + 0.66f);	// 0.02 + 0.02 + 0.03 + ... + 0.11
	}

	[Fact]
	public void CircleBulletsKeepTurningPastAFullTurnAndSpeedChangesMoveThem()
	{
		var play = Ready();
		BulletManager bm = Play.Find<BulletManager>("GameManager");
		// 0.05 a frame turning 10 degrees a frame (a turn in 36 frames): one phase turning right, the first of two
		// turning right, the first of three turning right and left; after four turns each is still on its circle
		var start = new Vector3(-2f, 3f);
		var circles = Enumerable.Range(0, 4).Select(i => bm.GetBullet()).ToList();
		circles[0].SetBulletInfo(2, 0, 0, 0.05f);
		circles[1].SetBulletInfo2(2, 0, 0, 0.05f, 1000, 0, 0, 0, 0.05f);
		circles[2].SetBulletInfo3(2, 0, 0, 0.05f, 1000, 0, 0, 0, 0.05f, 1000, 0, 0, 0, 0.05f);
		circles[3].SetBulletInfo3(2, 0, 0, 0.05f, 1000, 0, 0, 0, 0.05f, 1000, 0, 0, 0, 0.05f);
		for (int i = 0; i < 4; i++) { circles[i].SetAddDir(i < 3 ? -10f : 10f); circles[i].StartShoot(start); }
		play.Step(150);
		Assert.All(circles, b => Assert.True(Vector3.Distance(b.transform.position, start) < 1f, b.transform.position.ToString()));

		// up from 0.02, faster by 0.01 a frame: the first of two phases, the first of three, the second of two
		// (after 5 frames at 0.02)
		var fast = Enumerable.Range(0, 3).Select(i => bm.GetBullet()).ToList();
		fast[0].SetBulletInfo2(3, 0, 90, 0.02f, 100, 0, 0, 90, 0.02f);
		fast[1].SetBulletInfo3(3, 0, 90, 0.02f, 100, 0, 0, 90, 0.02f, 100, 0, 0, 90, 0.02f);
		fast[2].SetBulletInfo2(0, 0, 90, 0.02f, 5, 3, 0, 90, 0.02f);
		for (int i = 0; i < 3; i++) { fast[i].SetAddSpeed(i < 2 ? 0 : 1, 0.01f); fast[i].StartShoot(new Vector3(i * 2f, 0f)); }
		play.Step(10);
		Assert.InRange(fast[0].transform.position.y, 0.74f, 0.76f);		// 0.03 + 0.04 + ... + 0.12
		Assert.InRange(fast[1].transform.position.y, 0.74f, 0.76f);
		Assert.InRange(fast[2].transform.position.y, 0.34f, 0.36f);		// 5 × 0.02 + 0.03 + ... + 0.07
	}

	// Shot from start until it leaves the field: where it was after each frame.
	static List<Vector3> Path(Play play, BulletBase b, Vector3 start)
	{
		b.StartShoot(start);
		var path = new List<Vector3>();
		for (int f = 0; f < 300 && !b.IsEndBullet(); f++) { play.Step(1); path.Add(b.transform.position); }
		return path;
	}

	[Fact]
	public void LoopingBulletsFlyAgainAsOnTheirFirstShot()
	{
		var play = Ready();
		BulletManager bm = Play.Find<BulletManager>("GameManager");
		// kept for the next shot (isLoop): aimed 180 degrees off the hero; circling, then curving up and out; faster
		// and faster up, then right, then left and out
		BulletBase aimed = bm.GetBullet(), two = bm.GetBullet(), three = bm.GetBullet();
		aimed.SetBulletInfo(1, 0, 180, 0.2f);
		two.SetBulletInfo2(2, 0, 0, 0.05f, 30, 2, 0, 90, 0.3f);
		two.SetAddDir(2f, 1f);
		three.SetBulletInfo3(3, 0, 90, 0.02f, 10, 0, 0, 0, 0.05f, 10, 0, 0, 180, 0.3f);
		three.SetAddSpeed(0, 0.005f);
		var start = new Vector3(-2f, 3f);
		foreach (BulletBase b in new[] { aimed, two, three })
		{
			b.isLoop = true;
			List<Vector3> first = Path(play, b, start), again = Path(play, b, start);
			Assert.True(b.IsEndBullet());
			Assert.Equal(first.Count, again.Count);
			Assert.All(first.Zip(again, (p, q) => Vector3.Distance(p, q)), d => Assert.True(d < 1e-3f));
		}
	}

	static Collider2D Hit(string tag) { return Engine.Objects().First(o => o.CompareTag(tag)).GetComponent<Collider2D>(); }

	static int Active(string name) { return Engine.Objects().Count(o => o.name == name && o.activeInHierarchy); }

	static int Souls() { return Engine.Objects().Count(o => o.activeSelf && o.GetComponent<ScoreCoin>() != null); }

	[Fact]
	public void HitsTakeTheDamageOfTheirTagAndDeathsExplodeDropSoulsAndScore()
	{
		var play = Ready();
		Zaco1 zaco = Pooled<Zaco1>();
		zaco.SetMoveInfo(4);
		play.Step(60);
		EnemyBase enemy = zaco.GetComponent<EnemyBase>();
		var hp = new List<float>();
		foreach (string tag in new[] { "HeroBullet", "SoulColBullet", "HeroLaser", "EnemyBullet" })
		{
			zaco.SendMessage("OnTriggerEnter2D", Hit(tag));
			hp.Add(enemy.hp);
		}
		Assert.Equal(new[] { 16f, 10f, 4f, 4f }, hp);			// hero 0: 4, 6, 6; others do nothing
		zaco.SendMessage("OnTriggerEnter2D", Hit("HeroBullet"));
		Assert.False(zaco.gameObject.activeSelf);					// dead: parked, off, HP back
		Assert.Equal(999.9f, zaco.transform.position.x);
		Assert.Equal(20f, enemy.hp);
		Assert.Equal(1, Active("ZacoExplosion(Clone)"));
		Assert.Equal(1, Souls());
		play.Step(1);
		Assert.Equal("100", PlayerPrefs.GetString("SCORE"));

		// a bomb (400) kills the bigger ones at once: five souls and their own explosions
		var mid = Pooled<MiddleZaco>();
		mid.SetMoveInfo(0);
		var ring = Pooled<MiddleZaco2>();
		ring.SetMoveInfo(0);
		play.Step(2);
		mid.SendMessage("OnTriggerEnter2D", Hit("Bomb"));
		Assert.Equal(1, Active("MiddleExplosion(Clone)"));
		Assert.Equal(6, Souls());
		ring.SendMessage("OnTriggerEnter2D", Hit("Bomb"));
		Assert.Equal(1, Active("MiddleZaco2Explosion(Clone)"));
		Assert.Equal(14, Souls());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AClearingEnemyTurnsTheBulletsIntoSoulsAndScore()
	{
		var play = Ready();
		var bullets = Enumerable.Range(0, 5).Select(i => Fire(new Vector3(-3f + i, 4f), 90, 0.001f)).ToList();
		Zaco1 zaco = Pooled<Zaco1>();
		zaco.SetMoveInfo(4);
		play.Step(60);
		zaco.GetComponent<EnemyBase>().SetEnemyInfo(4f, 2, true);
		zaco.SendMessage("OnTriggerEnter2D", Hit("HeroBullet"));
		play.Step(1);
		Assert.All(bullets, b => Assert.False(b.gameObject.activeSelf));
		Assert.Equal(7, Souls());							// 2 from the enemy, one from each bullet
		Assert.Equal("600", PlayerPrefs.GetString("SCORE"));	// 100 each
	}

	[Fact]
	public void SoulsRiseThenHomeOnTheHeroForAThousandAndACount()
	{
		var play = Ready();
		var souls = Play.Find<ScoreSoulManager>("GameManager");
		souls.SpawnScoreSoul(new Vector3(2f, 2f, 0f), 0);
		play.Step(1);
		ScoreCoin coin = Engine.Objects().Select(o => o.GetComponent<ScoreCoin>()).First(c => c != null && c.gameObject.activeSelf);
		float y0 = coin.transform.position.y;
		play.Step(10);
		Assert.True(coin.transform.position.y > y0);			// rises first
		int frames = 11;
		for (; coin.gameObject.activeSelf && frames < 200; frames++) play.Step(1);
		Assert.InRange(frames, 60, 95);							// falls back, then flies into the hero
		Assert.Equal("1000", PlayerPrefs.GetString("SCORE"));
		Assert.Equal(1, PlayerPrefs.GetInt("SCOREITEMCOUNT"));
		Assert.Equal("1", PlayerPrefs.GetString("SCOREITEMCOUNTALL"));

		souls.SpawnScoreSoul(new Vector3(-2f, 4f, 0f), 1);		// type 1: straight to the hero
		play.Step(15);
		Assert.Equal(0, Souls());
		Assert.Equal("2000", PlayerPrefs.GetString("SCORE"));
		Assert.Equal(2, PlayerPrefs.GetInt("SCOREITEMCOUNT"));
	}

	[Fact]
	public void MidBossWarningShowsThenHidesInSteps()
	{
		var play = Ready();
		Play.Find<StageDirectionManager>("StageDirection").StartDirection(StageDirectionManager.DIRECTION_EVENT.START_MIDDLE_BOSS);
		Transform cloud = GameObject.Find("leftCloud0").transform;
		SpriteRenderer light = GameObject.Find("mainLight").GetComponent<SpriteRenderer>(), cloudPic = cloud.GetComponent<SpriteRenderer>();
		play.Step(200);
		Assert.Equal(new Vector3(-6.07f, 4.89f, 0f), cloud.position);	// the clouds came in
		Assert.True(cloudPic.color.a >= 1f);
		Assert.True(light.color.a > 0f);
		int lightOut = 0, cloudOut = 0;
		float la = light.color.a, ca = cloudPic.color.a;
		for (int f = 200; f < 700 && GameObject.Find("NewWarningUI") != null; f++)
		{
			play.Step(1);
			if (!cloud) break;
			if (lightOut == 0 && light.color.a < la) lightOut = f;
			if (cloudOut == 0 && cloudPic.color.a < ca) cloudOut = f;
			la = light.color.a; ca = cloudPic.color.a;
		}
		Assert.InRange(lightOut, 380, 420);						// hidden after the director's 380 frames
		Assert.True(cloudOut - lightOut >= 18, "hide steps " + lightOut + ", " + cloudOut);	// 0.3 s apart
		Assert.Null(GameObject.Find("NewWarningUI"));			// and the warning is gone
	}
}
