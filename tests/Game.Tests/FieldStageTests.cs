using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Stages from data (jobs 23, 25, 26, 51): the director starts FieldPlayer 320 frames after the load, FieldPlayer
// spawns the entries of the stage's field file with the Enemies.xml settings, the field enemies move and shoot by
// their numbers, and the director goes on to the boss once the list is done and the field is clear. Custom data
// goes in a temp copy of Assets. The hero's hit box is off so no stray bullet stops the run.
public class FieldStageTests
{
	static string Enemy(string name, int type, int attack, int hp = 20, int wait = 60, float size = 1f)
	{
		return "<EnemyInfo Index=\"0\"><EnemyName>" + name + "</EnemyName><EnemyType>" + type + "</EnemyType><MovePattern>0</MovePattern>"
			+ "<AttackPattern>" + attack + "</AttackPattern><EnemyHP>" + hp + "</EnemyHP><EnemySoul>1</EnemySoul><WaitAttackFrame>" + wait
			+ "</WaitAttackFrame><enemySize>" + size + "</enemySize><isClearScreen>false</isClearScreen></EnemyInfo>";
	}

	static string Entry(string name, int count, int wait, int next, int move, bool stop = false, bool sameTime = false)
	{
		return "<SEFieldInfo><EnemyName>" + name + "</EnemyName><SpawnCount>" + count + "</SpawnCount><WaitFrame>" + wait
			+ "</WaitFrame><NextSpawnFrame>" + next + "</NextSpawnFrame><MoveType>" + move + "</MoveType><IsStopSpawn>"
			+ (stop ? "true" : "false") + "</IsStopSpawn><IsSameTimeSpawn>" + (sameTime ? "true" : "false") + "</IsSameTimeSpawn></SEFieldInfo>";
	}

	static readonly string Enemies = Enemy("Doll", 0, 0) + Enemy("Tree", 1, 3, 40, 120, 1.5f) + Enemy("Goblin", 2, 1, 40, 120)
		+ Enemy("Schema", 3, 2, 40, 120);

	// A temp copy of Assets with this Enemies.xml and Stage2Field.xml (the file of STAGENUM 1).
	static string Assets(string enemies, params string[] entries)
	{
		string dir = Play.AssetsCopy();
		File.WriteAllText(Path.Combine(dir, "Enemies.xml"), "<StageCollection><EnemyInfos>" + enemies + "</EnemyInfos></StageCollection>");
		File.WriteAllText(Path.Combine(dir, "Stage2Field.xml"), "<FieldCollection><SEFieldInfos>" + string.Concat(entries) + "</SEFieldInfos></FieldCollection>");
		return dir;
	}

	// A field that never spawns and never ends: nothing fires but what a test puts up.
	static string IdleField() { return Assets(Enemies, Entry("Doll", 0, 0, 1000000, 0)); }

	static Play Stage(int stageNum, string assets = null, int difficult = 0)
	{
		var play = new Play(new Dictionary<string, object> { { "STAGENUM", stageNum }, { "DIFFICULT", difficult } }).Load("gameScene", 1, assets);
		GameObject.Find("Hero").GetComponent<BoxCollider2D>().enabled = false;
		return play;
	}

	static List<EnemyBase> Active() { return Object.FindObjectsOfType(typeof(EnemyBase)).Cast<EnemyBase>().ToList(); }

	// Steps frames noting each enemy that comes on: (frame, enemy).
	// at: where each came on, if given.
	static List<KeyValuePair<int, EnemyBase>> Spawns(Play play, int frames, List<Vector3> at = null)
	{
		var on = new HashSet<EnemyBase>(Active());
		var seen = new List<KeyValuePair<int, EnemyBase>>();
		for (int i = 0; i < frames; i++)
		{
			play.Step(1);
			var now = Active();
			foreach (EnemyBase e in now.Where(n => !on.Contains(n)))
			{
				seen.Add(new KeyValuePair<int, EnemyBase>(Engine.Frame, e));
				if (at != null) at.Add(e.transform.position);
			}
			on = new HashSet<EnemyBase>(now);
		}
		return seen;
	}

	static List<int> Frames(List<KeyValuePair<int, EnemyBase>> spawns, string name)
	{
		return spawns.Where(s => s.Value.name == name + "(Clone)").Select(s => s.Key).ToList();
	}

	// Kills as the bomb's hit does (400).
	static void Bomb(Component enemy)
	{
		enemy.SendMessage("OnTriggerEnter2D", Play.Find<BoxCollider2D>("KangrimBomb"));
	}

	static int SeBulletIndex { get { return (int)Engine.Get(Play.Find<BulletManager>("GameManager"), "seBulletIndex"); } }

	static void Until(Play play, Func<bool> done, int limit = 3000)
	{
		int end = Engine.Frame + limit;
		while (!done()) { Assert.True(Engine.Frame < end, "timed out"); play.Step(1); }
	}

	[Fact]
	public void StageTwoFileIsPlayedAfterTheHerosEntryAndItsDollsFlyTheirRoute()
	{
		// STAGENUM 1 plays Stage2Field.xml of the repo: first five dolls (Enemies.xml "Doll"), 20 frames apart, on
		// route 14: in at the left (-5 %, 60 %), across to (60 %, 65 %), then up off the field, where they are recycled
		var play = Stage(1);
		var at = new List<Vector3>();
		var spawns = Spawns(play, 600, at);
		List<int> dolls = Frames(spawns, "MonRedDoll");
		Assert.Equal(5, dolls.Count);
		Assert.All(at, p => Assert.Equal(999.9f, p.x, 1));				// they come on off the field, not in its middle
		Assert.InRange(dolls[0], 124 + 320, 124 + 360);					// load end + the director's 80 + 240 frames
		Assert.Equal(new[] { 20, 20, 20, 20 }, dolls.Skip(1).Select((f, i) => f - dolls[i]));
		var first = spawns[0].Value;
		Assert.InRange(first.transform.position.x, 0f, 0.94f);			// past (0.94, 2.55), on the way up
		Assert.True(first.transform.position.y > 2.55f);
		Until(play, () => !first.gameObject.activeSelf, 200);			// left the top: parked and off
		Assert.Equal(999.9f, first.transform.position.x, 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EntriesSpawnByCountWaitAndNextFrameThenTheBossComesOnAClearField()
	{
		var play = Stage(1, Assets(Enemies, Entry("Doll", 3, 10, 30, 3), Entry("Tree", 1, 5, 0, 0)));
		var spawns = Spawns(play, 600);
		List<int> dolls = Frames(spawns, "MonRedDoll"), trees = Frames(spawns, "MonTree");
		Assert.Equal(3, dolls.Count);
		Assert.Equal(new[] { 10, 10 }, new[] { dolls[1] - dolls[0], dolls[2] - dolls[1] });
		Assert.InRange(trees.Single() - dolls[2], 35, 38);			// next-spawn 30, then the tree's wait 5
		Assert.Equal(-3.69f, spawns.First().Value.transform.position.x, 2);	// move 3: straight down at x -3.69
		var tree = spawns.Last().Value;
		Assert.Equal(1.5f, tree.transform.localScale.x);				// enemySize
		Assert.Equal(40f, tree.GetHp());								// EnemyHP

		// the list is over; the boss waits for the field to be clear
		Assert.True(Play.Find<FieldPlayer>("FieldPlayer").IsEndSpawn());
		play.Step(60);
		Assert.Empty(Object.FindObjectsOfType(typeof(SEBossBase)));
		foreach (var e in Active()) Bomb(e);
		play.Step(3);
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(SEBossSpider)));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AStopEntryWaitsForItsEnemyAndASameTimeEntryRunsWithTheNext()
	{
		var play = Stage(1, Assets(Enemies, Entry("Doll", 1, 0, 0, 46, stop: true), Entry("Goblin", 2, 10, 20, 46, sameTime: true),
			Entry("Schema", 2, 10, 0, 46), Entry("Tree", 1, 0, 0, 46)));
		var spawns = Spawns(play, 500);
		Assert.Single(spawns);										// the doll holds the field
		Bomb(spawns[0].Value);
		spawns = Spawns(play, 200);
		List<int> goblins = Frames(spawns, "MonGoblin"), schemas = Frames(spawns, "MonSchema"), trees = Frames(spawns, "MonTree");
		Assert.Equal(2, goblins.Count);
		Assert.Equal(2, schemas.Count);
		Assert.InRange(schemas[0] - goblins[0], 0, 2);				// together
		Assert.True(trees.Single() > schemas[1]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASameTimeEntryOutlastingTheEntryBeforeItKeepsItsOwnMove()
	{
		// the goblin entry is over at once; its partner's three schemas come 30 frames apart, on their own move 3
		var play = Stage(1, Assets(Enemies, Entry("Doll", 1, 0, 0, 46), Entry("Goblin", 1, 0, 0, 46, sameTime: true),
			Entry("Schema", 3, 30, 0, 3), Entry("Tree", 1, 0, 0, 46)));
		var at = new List<Vector3>();
		var spawns = Spawns(play, 600, at);
		var schemas = spawns.Select((s, i) => new { s, p = at[i] }).Where(x => x.s.Value.name == "MonSchema(Clone)").ToList();
		Assert.Equal(3, schemas.Count);
		Assert.All(schemas, x => Assert.Equal(-3.69f, x.p.x, 2));	// move 3: straight down at x -3.69
		Assert.True(schemas[0].s.Key > Frames(spawns, "MonTree").Single());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ANameMissingFromEnemiesFailsAtItsSpawn()
	{
		var play = Stage(1, Assets(Enemies, Entry("Nobody", 1, 0, 0, 0)));
		var spawns = Spawns(play, 500);
		Assert.Empty(spawns);
		Assert.IsType<KeyNotFoundException>(Engine.Errors.First().GetBaseException());
		Assert.False(Play.Find<FieldPlayer>("FieldPlayer").IsEndSpawn());
	}

	static readonly Type[] AttackTable = { typeof(SEAttackOneTarget), typeof(SEAttackPatternSoulGoblin), typeof(SEAttackSchema),
		typeof(SEAttackMonTree), typeof(SEAttackCircle4Way), typeof(SEAttack2WayTarget), typeof(SEAttackTargetLine), typeof(SEAttack2S3Way),
		typeof(SEAttack2SMidBoss), typeof(SEAttack3S4Way), typeof(SEAttack3SOneTarget), typeof(SEAttack3SMidBoss), typeof(SEAttack4SShootDown),
		typeof(SEAttack4SMidTarget), typeof(SEAttack4SMidCircle), typeof(SEAttack4SMidCricle2), typeof(SEAttack4SMidBoss),
		typeof(SEAttack4SMidFlower), typeof(SEAttack5S3Way), typeof(SEattack5S4Way), typeof(SEAttack5SCircle), typeof(SEAttack5SMidBoss) };

	// A doll of the pool set up as FieldPlayer's spawn does it.
	static GameObject Spawn(int move, int attack)
	{
		GameObject enemy = Play.Find<FieldPlayer>("FieldPlayer").GetEnemy(0);
		enemy.GetComponent<SEEnemyMove>().SetMovePattern(move);
		enemy.GetComponent<SEEnemyAttack>().SetAttackPattern(attack, 0);
		enemy.GetComponent<EnemyBase>().SetEnemyInfo(100000, 1);
		enemy.SetActive(true);
		return enemy;
	}

	static Play Idle(int difficult = 0)
	{
		var play = Stage(1, IdleField(), difficult);
		Until(play, () => EnvValue.LOADING_END);
		return play;
	}

	[Fact]
	public void EachAttackNumberAddsItsPatternWhichFiresAndAnUnknownNumberFallsBackToTheAimedShot()
	{
		var play = Idle(1);		// hard: the aimed shot always fires (else a roll)
		for (int n = 0; n <= AttackTable.Length; n++)
		{
			bool known = n < AttackTable.Length;
			GameObject enemy = Spawn(46, known ? n : 99);
			Assert.Equal(known ? AttackTable[n] : typeof(SEAttackOneTarget), enemy.GetComponents<SEPatternBase>().Last().GetType());
			int fired = SeBulletIndex, start = Engine.Frame;
			while (SeBulletIndex == fired) { Assert.True(Engine.Frame < start + 300, "pattern " + n + " fired nothing"); play.Step(1); }
			enemy.GetComponent<EnemyBase>().Init();
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MidBossSecondPatternFiresFromWhereTheMidBossIsNow()
	{
		var play = Idle();
		GameObject enemy = Spawn(14, 8);
		var pattern = enemy.GetComponent<SEAttack2SMidBoss>();
		Until(play, () => (int)Engine.Get(pattern, "m_patternState") == 1, 600);
		Vector3 firstEnd = enemy.transform.position;
		Until(play, () => (int)Engine.Get(pattern, "m_patternState") == 2, 100);
		play.Step(1);
		var pool = (System.Collections.ArrayList)Engine.Get(Play.Find<BulletManager>("GameManager"), "SEBulletList");
		Vector3 shot = ((SEBullet)pool[SeBulletIndex]).transform.position;
		Assert.True(Vector3.Distance(firstEnd, enemy.transform.position) > 0.3f);		// it moved since the first pattern
		Assert.True(Vector3.Distance(enemy.transform.position, shot) < 0.05f);			// (it moves on after the shot)
	}

	[Fact]
	public void MidBossFourKeepsItsSilenceThroughAPause()
	{
		var play = Idle();
		Spawn(46, 16);
		int fired = SeBulletIndex;
		Until(play, () => SeBulletIndex != fired, 100);
		// 21 volleys 5 frames apart, then silence up to its frame 285; 30 frames into it, pause for 250
		int last = Engine.Frame;
		fired = SeBulletIndex;
		while (Engine.Frame - last < 30) { play.Step(1); if (SeBulletIndex != fired) { fired = SeBulletIndex; last = Engine.Frame; } }
		play.Step(1, "Pause");
		play.Step(250);
		play.Step(1, "Pause");
		play.Step(150);
		Assert.Equal(fired, SeBulletIndex);
		Until(play, () => SeBulletIndex != fired, 150);
	}

	[Fact]
	public void MidBossFourStartsWhenAPauseFallsOnItsFirstFrame()
	{
		var play = Idle();
		var pattern = Spawn(46, 16).GetComponent<SEAttack4SMidBoss>();
		Until(play, () => (bool)Engine.Get(pattern, "isStart"), 10);
		int fired = SeBulletIndex;
		play.Step(1, "Pause");		// the frame it would launch its first part
		play.Step(30);
		play.Step(1, "Pause");
		Until(play, () => SeBulletIndex != fired, 30);
	}

	// Attack 18 fires its volleys (4 on normal) and then ends, as its siblings do, instead of looping on empty.
	[Fact]
	public void FifthStageThreeWayEndsAfterItsVolleys()
	{
		var play = Idle();
		var pattern = Spawn(46, 18).GetComponent<SEAttack5S3Way>();
		Until(play, () => (int)Engine.Get(pattern, "m_bulletCount") == 4, 100);
		Until(play, () => !(bool)Engine.Get(pattern, "isStart"), 10);
	}

	// Move 19 mirrors move 18: two points on the right, then off the field, where it is recycled.
	[Fact]
	public void MovesEighteenAndNineteenLeaveTheField()
	{
		var play = Idle();
		GameObject left = Spawn(18, 0), right = Spawn(19, 0);
		Until(play, () => !left.activeSelf, 1000);
		Until(play, () => !right.activeSelf, 100);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageOneBackFadesItsCloudsScrollsInAndSendsItsTwoObjects300FramesApart()
	{
		var play = Stage(0);
		var back = Play.Find<StageBackManager>("StageBackManager");
		Func<int> state = () => (int)Engine.Get(back, "state");
		play.Step(1);
		GameObject object0 = Engine.Objects().First(o => o.name == "stage1Object0(Clone)"), object1 = Engine.Objects().First(o => o.name == "stage1Object1(Clone)");
		Until(play, () => state() == 2, 400);						// the stage's start (the director's StartDirection)
		play.Step(1);
		Assert.Equal(1, Engine.Objects().Count(o => o.name == "stage1Back(Clone)" && o.activeInHierarchy));
		Until(play, () => state() == 3, 400);						// the cloud marker came down
		int scroll = Engine.Frame;
		Assert.True(GameObject.Find("cloud0").transform.localPosition.y <= 0.059f);
		Assert.True(GameObject.Find("CloudBack0").GetComponent<SpriteRenderer>().color.a < 0.05f);
		play.Step(30);
		Assert.True(object0.transform.position.y < 9f);
		Assert.Equal(9f, object1.transform.position.y);
		Until(play, () => object1.transform.position.y < 9f, 400);
		Assert.InRange(Engine.Frame - scroll, 300, 303);
		Assert.Equal(0, state());
		Assert.Empty(Engine.Errors);
	}
}
