using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Scripts that no scene the player builds holds (no caller adds or drives them): each is put on an object the
// way a scene would hold it, and its behaviour is checked through the engine's frame loop.
public class RemainingScriptsTests
{
	// A fresh world holding what build makes, loaded as a scene is (Awake after the whole build).
	static void Scene(Action build, params string[] otherScenes)
	{
		Engine.ClearScenes();
		Engine.Seed(1);
		Engine.Reset();
		Engine.Output = null;
		Engine.RegisterScene("test", build);
		foreach (string s in otherScenes) Engine.RegisterScene(s, () => { });
		Engine.LoadScene("test");
	}

	static void Step(int frames, params string[] held)
	{
		Engine.SetHeld(held);
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	static List<BulletBase> ActiveBullets()
	{
		return Engine.Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BulletBase>()).Where(b => b != null).ToList();
	}

	// The stage-0 patterns: on an enemy of the stage-0 play field, each waits 120 frames, then fires volleys from
	// the BulletBase pool of "GameManager" (BulletManager), and the pool moves them away from the enemy.
	[Theory]
	[InlineData(typeof(Pattern2WayTarget))]
	[InlineData(typeof(PatternCircle4Way))]
	[InlineData(typeof(PatternCircleTrans))]
	[InlineData(typeof(PatternMonTree))]
	[InlineData(typeof(PatternSchema))]
	[InlineData(typeof(PatternSoulGoblin))]
	[InlineData(typeof(PatternTargetLine))]
	public void PatternFiresPoolBulletsAfterItsDelay(Type pattern)
	{
		Scene(() =>
		{
			GameScene.PlayObjects(false);
			Build.At(Build.Obj("Enemy", (Transform)null, typeof(SpriteRenderer), pattern).transform, 0f, 3f);
		});
		Step(115);
		Assert.Empty(ActiveBullets());
		Step(10);
		List<BulletBase> fired = ActiveBullets();
		Assert.NotEmpty(fired);
		Vector3 start = new Vector3(0f, 3f, 0f);
		Step(20);
		Assert.Contains(fired, b => Vector3.Distance(b.transform.position, start) > 0.3f);
		Assert.Empty(Engine.Errors);
	}

	// EnemyMover drives DirectionUtil leg by leg; a leg's wait counts from its start.
	[Fact]
	public void EnemyMoverFollowsItsRoute()
	{
		EnemyMover mover = null;
		Scene(() => mover = Build.Obj("Enemy", (Transform)null, typeof(SpriteRenderer), typeof(DirectionUtil), typeof(EnemyMover)).GetComponent<EnemyMover>());
		mover.AddMove(new Vector3(2f, 0f, 0f), 0.05f, 40);
		mover.AddMove(new Vector3(2f, 3f, 0f), 0.05f, 0);
		Step(30);
		Assert.Equal(2f, mover.transform.position.x, 3);
		Assert.Equal(0f, mover.transform.position.y, 3);
		Step(70);
		Assert.Equal(3f, mover.transform.position.y, 3);
	}

	// EnemyMovePattern (an EnemyMoverNew): the zaco route 0 puts the enemy at its spawn point and slows into a
	// random point of the box right of the spawn.
	[Fact]
	public void EnemyMovePatternSpawnsAndMovesIntoItsBox()
	{
		EnemyMovePattern mover = null;
		Scene(() => mover = Build.Obj("Zaco", (Transform)null, typeof(SpriteRenderer), typeof(DirectionUtil), typeof(EnemyMovePattern)).GetComponent<EnemyMovePattern>());
		mover.SetZacoTypePattenr(0);
		Assert.Equal(new Vector3(-4.17f, 7.72f, 0f), mover.transform.position);
		Step(200);
		Vector3 p = mover.transform.position;
		Assert.InRange(p.x, -2.11f, -1.11f);
		Assert.InRange(p.y, 2.3f, 3.3f);
	}

	// Girl sets its child "GirlPic" to the idle animation at 0.7 speed.
	[Fact]
	public void GirlStartsTheIdleAnimationOfItsPicture()
	{
		GameObject girl = null;
		Scene(() =>
		{
			girl = Build.Obj("Girl", (Transform)null, typeof(Girl));
			Build.Obj("GirlPic", girl, typeof(Spine.Unity.SkeletonAnimation));
		});
		Step(1);
		var pic = girl.transform.FindChild("GirlPic").GetComponent<Spine.Unity.SkeletonAnimation>();
		Assert.Equal("idle", pic.AnimationName);
		Assert.Equal(0.7f, pic.timeScale);
	}

	// Stage2Spawner in the stage scene: once no enemy is left (checked every 60th call) it starts the boss
	// fight, once. Its driver is missing, so the test calls ProcessSpanwer each frame as a stage loop would.
	[Fact]
	public void Stage2SpawnerStartsTheBossFightOnceTheScreenIsClear()
	{
		var play = new Play(new Dictionary<string, object> { { "STAGENUM", 1 } }).Load("gameScene");
		Stage2Spawner spawner = Build.Obj("Stage2Spawner", (Transform)null, typeof(Stage2Spawner)).GetComponent<Stage2Spawner>();
		Func<int> bosses = () => Engine.Objects().Count(o => o.GetComponent<SEBossSpider>() != null);
		Step(1);
		for (int i = 0; i < 59; i++) { spawner.ProcessSpanwer(); Step(1); }
		Assert.Equal(0, bosses());
		for (int i = 0; i < 120; i++) { spawner.ProcessSpanwer(); Step(1); }
		Assert.Equal(1, bosses());
	}

	// TitleTest fades its sprite in at 0.05 a frame; ParticleSpriteBack (empty) sits on a background beside it.
	[Fact]
	public void TitleTestFadesItsSpriteIn()
	{
		DirectionObject sprite = null;
		Scene(() =>
		{
			sprite = Build.Alpha(Build.Obj("TitleTest", (Transform)null, typeof(SpriteRenderer), typeof(DirectionObject), typeof(TitleTest)).GetComponent<DirectionObject>(), 0f);
			Build.Obj("ParticleBack", (Transform)null, typeof(SpriteRenderer), typeof(ParticleSpriteBack));
		});
		Step(10);
		Assert.InRange(sprite.GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
		Step(15);
		Assert.True(sprite.GetComponent<SpriteRenderer>().color.a >= 1f);
		Assert.Empty(Engine.Errors);
	}

	// RotateParticles turns its object mprSpeed degrees about y every frame.
	[Fact]
	public void RotateParticlesTurnsAboutY()
	{
		GameObject go = null;
		Scene(() => go = Build.Obj("MagicParticles", (Transform)null, typeof(RotateParticles)));
		Step(20);
		Assert.Equal(35f, go.transform.eulerAngles.y, 2);
	}

	// SelectCharacter, the older character screen of TitleManager (its m_manager is a TitleManager, which now holds
	// NewCharacterSelect instead, so no scene reaches it): started as TitleManager starts a screen and fed keys as
	// TitleManager.Update forwards them, it opens the door, shows hero 0, switches with Up, and loads gameScene
	// once the door it closes on Shoot stops.
	[Fact]
	public void SelectCharacterPicksAHeroAndLoadsGameScene()
	{
		SelectCharacter select = null;
		Scene(() =>
		{
			Build.SoundPlayer();
			Build.At(Build.Dir("leftBack"), -5.7f, 1.02f);
			Build.At(Build.Dir("rightBack"), 5.9f, 1.02f);
			TitleDoor door = Build.Obj("TitleDoor", (Transform)null, typeof(TitleDoor)).GetComponent<TitleDoor>();
			TitleBack back = Build.Obj("TitleBack", (Transform)null, typeof(TitleBack)).GetComponent<TitleBack>();
			foreach (string n in new[] { "PlayerGirl", "PlayerKangrim" })
				Build.Obj(n, (Transform)null, typeof(SpriteRenderer), typeof(DirectionObject), typeof(Spine.Unity.SkeletonAnimation));
			GameObject go = Build.Obj("SelectCharacter", (Transform)null, typeof(SelectCharacter));
			foreach (string n in new[] { "name0", "name1", "arrow", "arrow2" }) Build.Dir(n, go);
			select = go.GetComponent<SelectCharacter>();
			select.m_door = door;
			select.m_background = back;
		}, "gameScene");
		select.StartTitle();
		Action<string> frame = key => { Step(1, key == null ? new string[0] : new[] { key }); select.ProcessKey(); };
		for (int i = 0; i < 70; i++) frame(null);
		Assert.Equal(0, PlayerPrefs.GetInt("HEROINDEX", -1));
		frame("Up");
		frame(null);
		Assert.Equal(1, PlayerPrefs.GetInt("HEROINDEX"));
		for (int i = 0; i < 60 && Engine.SceneName == "test"; i++) frame(null);	// the door finishes opening
		frame("Shoot");
		frame(null);
		Assert.Equal("test", Engine.SceneName);
		for (int i = 0; i < 40 && Engine.SceneName == "test"; i++) frame(null);
		Assert.Equal("gameScene", Engine.SceneName);
		Assert.Empty(Engine.Errors);
	}

	// TitleMainMenu in the title scene (wired to TitleManager, selected only by TITLE_MAIN_MENU_BACK): its fade-in
	// steps run in the TitleDefine order, then Down, Down and Shoot quit.
	[Fact]
	public void TitleMainMenuFadesInAndQuits()
	{
		var play = new Play().Load("title");
		play.Step(2);
		Play.Find<TitleManager>("TitleManager").SetTitleState(EnvValue.TITLE_MAIN_MENU_BACK);
		play.Step(140);
		Assert.True(GameObject.Find("quit").GetComponent<SpriteRenderer>().color.a >= 0.5f);
		play.Step(1, "Down").Step(1).Step(1, "Down").Step(1).Step(1, "Shoot").Step(1);
		Assert.True(Engine.QuitRequested);
	}
}
