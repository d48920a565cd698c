using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The result scene and the stage flow (jobs 35-38): the tally, the reward and the next stage, the game over
// route by rank (the credits of the last stage: BossTests).
public class ResultTests
{
	static Dictionary<string, object> After(int stage, int lives = 3, int difficult = 0)
	{
		return new Dictionary<string, object> { { "SCORE", "12345" }, { "SCOREITEMCOUNT", 40 }, { "LIFECOUNT", lives },
			{ "BOMBCOUNT", 2 }, { "DIFFICULT", difficult }, { "STAGENUM", stage }, { "HEROINDEX", 0 } };
	}

	const string Reward = "wait:850,tap:Up,wait:20,tap:Shoot,wait:300";

	[Fact]
	public void TallyAddsTheLifeScoreAndTheLifeRewardLoadsTheNextStage()
	{
		var play = new Play(After(0)).Run("result", Reward, 1300);
		Assert.Equal(new[] { "312345" }, play.Writes("SCORE").Take(1));		// 12345 + 40 souls × 3 lives × 2500
		Assert.Equal(new[] { "4" }, play.Writes("LIFECOUNT"));
		Assert.Empty(play.Writes("BOMBCOUNT"));
		Assert.Equal(new[] { "1" }, play.Writes("STAGENUM"));
		Assert.Equal(new[] { "0" }, play.Writes("BOSSFIGHT"));
		Assert.Equal(new[] { "result", "gameScene" }, play.LoadedScenes());
		Assert.False(play.Has("exception"));
	}

	// The number a NewNumbers shows: its lit digits, highest first (each digit's picture is cut at 102 × digit).
	static ulong Shown(string name)
	{
		Transform t = GameObject.Find(name).transform;
		string s = "";
		for (int i = 13; i >= 0; i--)
		{
			Transform n = t.FindChild("Num" + i);
			if (n.GetComponent<Renderer>().enabled) s += (int)((float)Engine.Get(n.GetComponent<Number>(), "x") / 102f);
		}
		return ulong.Parse(s);
	}

	[Theory]
	[InlineData(-1, 2, 2, 1000)]
	[InlineData(0, 3, 3, 2500)]
	[InlineData(1, 0, 1, 5000)]		// no lives left counts as one
	public void TallyShowsSoulsLivesAndTheDifficultyScoreAndCountsTheTotalUp(int difficult, int lives, int counted, int rate)
	{
		var play = new Play(After(0, lives, difficult)).Load("result");
		ulong life = 40UL * (ulong)counted * (ulong)rate, total = 12345 + life;
		var shown = new List<ulong>();
		int written = 0;
		for (int f = 0; f < 560; f++)
		{
			play.Step(1);
			if (GameObject.Find("totalScore") != null && (shown.Count > 0 || Shown("totalScore") > 0)) shown.Add(Shown("totalScore"));
			if (written == 0 && PlayerPrefs.GetString("SCORE") != "12345") written = shown.Count;
			if (f == 450)
			{
				Assert.Equal(40UL, Shown("soulScore"));
				Assert.Equal(40UL * (ulong)counted, Shown("lifeScore"));
				Assert.Equal(life, Shown("difficultScore"));
			}
		}
		Assert.Equal(12345 + life / 60, shown.First());				// in steps of a sixtieth
		Assert.Equal(total, shown.Last());
		Assert.InRange(shown.Distinct().Count(), 55, 65);				// about 60 steps up
		Assert.Equal(shown.OrderBy(s => s), shown);
		Assert.Equal(total.ToString(), PlayerPrefs.GetString("SCORE"));
		Assert.Equal(shown.IndexOf(total) + 1, written);				// written once the count is up
	}

	[Theory]
	[InlineData("", "BOMBCOUNT", 3, "4")]			// the bomb is the default: below 4 -> 4
	[InlineData("tap:Left,", "BOMBCOUNT", 4, "5")]	// 4 and 5 -> one more
	[InlineData("tap:Down,", "BOMBCOUNT", 6, "6")]	// 6 at most
	[InlineData("tap:Up,", "LIFECOUNT", 5, "6")]
	[InlineData("tap:Right,", "LIFECOUNT", 6, "6")]
	[InlineData("tap:Up,tap:Down,", "BOMBCOUNT", 5, "6")]	// back to the bomb
	public void RewardRaisesTheChosenCount(string keys, string key, int count, string expected)
	{
		var prefs = After(0);
		prefs["LIFECOUNT"] = prefs["BOMBCOUNT"] = count;
		var play = new Play(prefs).Run("result", "wait:850," + keys + "wait:20,tap:Shoot,wait:200", 1100);
		Assert.Equal(new[] { expected }, play.Writes(key));
		Assert.Empty(play.Writes(key == "LIFECOUNT" ? "BOMBCOUNT" : "LIFECOUNT"));
		Assert.Equal("gameScene", play.LoadedScenes().Last());
	}

	[Theory]
	[InlineData(1, 2, 0, 9, "saveScore")]		// ninth of the ten: name entry
	[InlineData(0, 4, 0, 10, "title")]			// the last stage is a game over too; rank 10 -> title
	[InlineData(1, 1, 2, 10, "saveScore")]		// the ranking of its own mode
	public void GameOverGoesToNameEntryOrTitleByRank(int gameOver, int stage, int mode, int higher, string next)
	{
		var prefs = After(stage);
		prefs["GAMEOVER"] = gameOver;
		prefs["GAMEMODE"] = mode;
		for (int i = 0; i < higher; i++) { prefs["RANK_0_" + i + "_SETTING"] = 1; prefs["RANK_0_" + i + "_SCORE"] = (900000 - i).ToString(); }
		var play = new Play(prefs).Run("result", "", 1400);
		Assert.Equal(new[] { "result", next }, play.LoadedScenes());
		Assert.Equal("312345", play.Writes("SCORE").First());
		var result = play.Lines.TakeWhile(l => !l.EndsWith(" scene " + next));
		Assert.DoesNotContain(result, l => l.Contains(" pref STAGENUM=") || l.Contains(" pref LIFECOUNT=") || l.Contains(" pref BOMBCOUNT="));
	}
}
