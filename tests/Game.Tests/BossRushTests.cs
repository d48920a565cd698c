using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Boss rush (job 40): the bossRush scene chains the director's boss fights through GameManager.StageEnd ->
// BossRushManager.StartNextBossFight. Bosses are killed as the bomb's hits do (400 each, on to BossHP); the hero's
// hit box is off so no stray bullet stops the run with the continue menu.
public class BossRushTests
{
	static void Until(Play play, Func<bool> done, int limit)
	{
		int end = Engine.Frame + limit;
		while (!done()) { Assert.True(Engine.Frame < end, "timed out"); play.Step(1); }
	}

	static T Any<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).FirstOrDefault() as T; }

	static int Count(string name) { return Engine.Objects().Count(o => o.name == name); }

	static bool Shown(string name) { var go = GameObject.Find(name); return go != null && go.GetComponent<SpriteRenderer>().color.a > 0f; }

	// Waits for the boss and its awake form in turn and kills each once its bar is full.
	static void Beat<TNormal, TAwake>(Play play) where TNormal : SEBossBase where TAwake : SEBossBase
	{
		var bomb = Play.Find<BoxCollider2D>("KangrimBomb");
		var hp = Play.Find<BossHP>("BossHP");
		foreach (Func<SEBossBase> find in new Func<SEBossBase>[] { Any<TNormal>, Any<TAwake> })
		{
			SEBossBase boss = null;
			Until(play, () => (boss = find()) != null && (bool)Engine.Get(boss, "m_isShoot"), 1500);
			while (!hp.IsDead()) boss.SendMessage("OnTriggerEnter2D", bomb);
		}
	}

	[Fact]
	public void FiveFightsFollowEachOtherWithAGiftANewBackAndTuneThenTheResult()
	{
		var play = new Play(new Dictionary<string, object> { { "GAMEMODE", 0 }, { "STAGENUM", 3 }, { "LIFECOUNT", 1 } }).Load("bossRush");
		GameObject.Find("Hero").GetComponent<BoxCollider2D>().enabled = false;
		var bgm = Play.Find<BGMPlayer>("BGMPlayer");
		Func<int> tune = () => (int)Engine.Get(bgm, "m_nowStage");
		Assert.Equal(new[] { "1" }, play.Writes("GAMEMODE"));			// Awake, before anyone's Start
		play.Step(1);
		Assert.Equal(new[] { "0" }, play.Writes("STAGENUM"));
		Assert.Equal(new[] { "4" }, play.Writes("LIFECOUNT"));
		Assert.Equal(new[] { "4" }, play.Writes("BOMBCOUNT"));

		// loading, the side panels, the hero's entry 121 frames later, the first fight 241 after that
		Until(play, () => EnvValue.LOADING_END, 300);
		Assert.Equal(400, Count("BulletBase(Clone)"));					// boss 0 fights with the stage-0 pool
		Assert.Equal(0, Count("SEBullet(Clone)"));
		Until(play, () => GameObject.Find("leftBack").transform.position.x < -10f, 300);
		Until(play, () => GameObject.Find("Hero").transform.position.y > -6f, 300);
		int heroIn = Engine.Frame;
		// boss 0 has no boss of its own here: its fight ends at once, and the next one (the spider) starts
		Until(play, () => Any<SEBossSpider>() != null, 400);
		Assert.InRange(Engine.Frame - heroIn, 230, 245);
		Assert.Equal(new[] { "0", "1" }, play.Writes("STAGENUM"));
		Assert.Equal(new[] { "4", "5" }, play.Writes("LIFECOUNT"));
		Assert.Equal(new[] { "4", "5" }, play.Writes("BOMBCOUNT"));
		Assert.Equal(1, tune());
		play.Step(120);
		Assert.True(Shown("BossBack1"));
		Assert.Equal(2500, Count("SEBullet(Clone)"));					// the pool swapped after boss 0
		Until(play, () => Count("BulletBase(Clone)") == 0, 400);
		Assert.Null(GameObject.Find("BossBack0"));
		GameObject firstShot = Engine.Objects().First(o => o.name == "SEBullet(Clone)");
		var ui = Play.Find<InGameUI>("InGameUI");
		ui.SetLifeCount(ui.GetLifeCount() - 1);							// a life lost as a hit takes it: the gift adds to what is left

		Beat<SEBossSpider, SEBossSpiderAwake>(play);
		Until(play, () => Any<SEBossSnake>() != null, 1000);
		Assert.Equal(new[] { "0", "1", "2" }, play.Writes("STAGENUM"));
		Assert.Equal(new[] { "4", "5", "4", "5" }, play.Writes("LIFECOUNT"));
		Assert.Equal(2, tune());
		Assert.True(firstShot);										// no second swap
		Assert.Equal(2500, Count("SEBullet(Clone)"));
		play.Step(120);
		Assert.True(Shown("BossBack2"));

		Beat<SEBossSnake, SEBossSnakeAwake>(play);
		Until(play, () => Any<SEBossTiger>() != null, 1000);
		Assert.Equal(3, tune());
		Beat<SEBossTiger, SEBossTigerAwake>(play);
		Until(play, () => Any<SEBoss3Head>() != null, 1000);
		Assert.Equal(new[] { "0", "1", "2", "3", "4" }, play.Writes("STAGENUM"));
		Assert.Equal(new[] { "4", "5", "4", "5", "6", "6" }, play.Writes("LIFECOUNT"));	// six at most
		Assert.Equal(3, tune());										// no fifth tune: the last boss keeps the fourth
		Assert.True(firstShot);

		// after the fifth: no gift, the screen fades and the result comes (no credits in boss rush)
		Beat<SEBoss3Head, SEBoss3HeadAwake>(play);
		Until(play, () => play.LoadedScenes().Contains("result"), 800);
		Assert.Equal(6, play.Writes("LIFECOUNT").Count);
		Assert.Equal("4", play.Writes("STAGENUM").Last());
		Assert.Empty(Engine.Errors);
	}
}
