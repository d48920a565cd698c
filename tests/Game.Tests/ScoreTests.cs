using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Score board, customize, character select and name entry (jobs 7, 8, 9, 39), and the ranking store.
public class ScoreTests
{
	const string Menu = "wait:300,tap:Pause,wait:100";

	static Dictionary<string, object> Finished(int mode, string score)
	{
		return new Dictionary<string, object> { { "SCORE", score }, { "GAMEMODE", mode }, { "HEROINDEX", 1 }, { "SCOREITEMCOUNTALL", "77" } };
	}

	// a, b, c picked on the letter grid, then confirm (Left from the top row's first letter wraps to the
	// row end; Down twice and Left reaches the confirm slot)
	const string TypeAbc = "wait:120,tap:Shoot,tap:Right,tap:Shoot,tap:Right,tap:Shoot,tap:Down,tap:Down,tap:Left,tap:Left,tap:Left,tap:Shoot,wait:200";

	[Fact]
	public void NameEntrySavesTheRankAndTheScoreBoardShowsIt()
	{
		var play = new Play(Finished(0, "12345"));
		play.Run("saveScore", TypeAbc, 500);
		Assert.Equal("abc", play.Pref("RANK_0_0_NAME"));
		Assert.Equal("12345", play.Pref("RANK_0_0_SCORE"));
		Assert.Contains("title", play.LoadedScenes());

		// a new run: main menu -> score board (Down, select); the row's letters are drawn
		play.Run("title", Menu + ",tap:Down,wait:40,tap:Shoot,wait:200", 800);
		Assert.Equal(1, play.Count("a(Clone)"));
		Assert.Equal(1, play.Count("c(Clone)"));
	}

	[Fact]
	public void NameEntryKeepsEightLettersAndCancelDeletesOne()
	{
		// nine selects on 'a' give eight letters and move the cursor to confirm; a cancel then
		// deletes the last letter, and the next select confirms... only from the confirm slot
		string nine = string.Join(",", Enumerable.Repeat("tap:Shoot", 9));
		var play = new Play(Finished(1, "500"));
		play.Run("saveScore", "wait:120," + nine + ",tap:SlowMove,tap:Shoot,wait:200", 500);
		Assert.Equal("aaaaaaa", play.Pref("RANK_1_0_NAME"));
	}

	[Fact]
	public void ScoreBoardSwitchesModesAndOpensAtTheFirstMode()
	{
		const string Open = ",tap:Down,wait:40,tap:Shoot,wait:110", ToTwo = ",tap:Right,wait:60,tap:Right,wait:60";
		var play = new Play().Run("title", Menu + Open + ToTwo, 900);
		Assert.Equal(1, play.Count("modePic2"));
		Assert.Equal(0, play.Count("modePic0"));
		// left at mode 2 and opened again: it shows mode 0, so Up goes on to mode 1
		play.Run("title", Menu + Open + ToTwo + ",tap:SlowMove,wait:300" + Open + ",tap:Up,wait:60", 1300);
		Assert.Equal(1, play.Count("modePic1"));
	}

	[Fact]
	public void CustomizeWritesItsThreeModesThenCharacterSelectLoadsTheStage()
	{
		var play = new Play().Run("title", Menu + ",tap:Shoot,wait:150,tap:Up,wait:40,tap:Shoot,wait:150,tap:Shoot,wait:180,"
			+ "tap:Right,wait:10,tap:Shoot,wait:40,tap:Right,wait:10,tap:Shoot,wait:40,tap:Left,wait:10,tap:Shoot,wait:150,tap:Right,wait:30,tap:Shoot,wait:250", 1600);
		Assert.Equal("2", play.Writes("GAMEMODE").Last());
		Assert.Equal("1", play.Writes("SOULGAUGEMODE").Last());
		Assert.Equal("1", play.Writes("SECOND_SOULCOL_GAUGE_MODE").Last());
		Assert.Equal("0", play.Writes("LIFETYPEMODE").Last());
		Assert.Equal("1", play.Writes("HEROINDEX").Last());
		Assert.Equal("gameScene", play.LoadedScenes().Last());
	}

	[Fact]
	public void CharacterSelectCancelTakesTheArrowsAway()
	{
		// arcade -> normal -> character select (its HEROINDEX write), cancel: the arrows go and stay gone
		var play = new Play().Run("title", Menu + ",tap:Return,wait:150,tap:Return,wait:150,tap:Return,wait:120,tap:SlowMove,wait:300", 1300);
		Assert.Equal(2, play.Writes("HEROINDEX").Count);
		Assert.Equal(0, play.Count("arrowLeft"));
		Assert.Equal(0, play.Count("arrowRight"));
	}

	[Fact]
	public void ArcadeCharacterSelectWritesTheHighScoreAndLoadsTheTutorial()
	{
		var play = new Play(new Dictionary<string, object> { { "RANK_0_0_SETTING", 1 }, { "RANK_0_0_SCORE", "9000" } });
		play.Run("title", Menu + ",tap:Return,wait:150,tap:Return,wait:150,tap:Return,wait:120,tap:Return,wait:250", 1300);
		Assert.Equal("0", play.Writes("GAMEMODE").Last());
		Assert.Equal("9000", play.Writes("HIGHSCORE").Last());
		Assert.Equal("0", play.Writes("SCORE").Last());
		Assert.Equal("tutorial", play.LoadedScenes().Last());
	}

	static ScoreManager Store()
	{
		Engine.DataPath = new Play().DataDir;
		Engine.Reset();
		return new GameObject("ScoreBoard").AddComponent<ScoreManager>();
	}

	static void Save(ScoreManager store, int mode, ulong score, string name)
	{
		var info = new ScoreManager.SScoreInfo();
		info.Clear();
		info.isSetting = 1; info.score = score.ToString(); info.name = name;
		store.SaveRank(mode, info);
	}

	[Fact]
	public void RankingInsertsInOrderKeepsTenAndKeepsModesApart()
	{
		var store = Store();
		for (ulong s = 1; s <= 10; s++) Save(store, 0, s * 100, "n" + s);
		Assert.Equal(10, store.GetRank(0, 50));				// too low for the ten
		Assert.Equal(5, store.GetRank(0, 550));
		Save(store, 0, 550, "mid");
		Assert.Equal("mid", store.GetRankInfo(0, 5).name);
		Assert.Equal("n5", store.GetRankInfo(0, 6).name);		// the rest pushed down
		Assert.Equal("200", store.GetRankInfo(0, 9).score);	// 100 pushed out
		Assert.Equal("1000", store.GetHighScore(0));
		Assert.Equal("0", store.GetHighScore(2));
		Assert.Equal(0, store.GetRank(2, 1));
	}
}
