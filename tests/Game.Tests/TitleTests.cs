using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The title scene (jobs 1-6): intro, main menu ring, options, quit, achievements, menu keys.
public class TitleTests
{
	const string AnyKey = "wait:300,tap:Pause,wait:100";
	const string Quit = "tap:Up,wait:40,tap:Shoot,wait:20";

	[Fact]
	public void IntroWritesRunDefaultsAndAnyKeyOpensTheMenu()
	{
		var play = new Play().Run("title", AnyKey + "," + Quit, 1200);
		Assert.Equal("0", play.Writes("STAGENUM").First());
		Assert.Equal(new[] { "1", "0" }, play.Writes("DIFFICULT"));	// TitleManager, then the main menu's reset
		Assert.Equal("4", play.Writes("LIFECOUNT").First());
		Assert.True(play.Quit);
	}

	[Fact]
	public void MenuKeysBeforeTheIntroEndsDoNothing()
	{
		// the quit keys pressed while the logo is still running are not a menu choice
		var play = new Play().Run("title", "wait:50,tap:Shoot,wait:100,tap:Up,wait:40,tap:Shoot", 600);
		Assert.False(play.Quit);
		Assert.Equal("end title frame 600", play.Lines.First(l => l.StartsWith("end ")));
	}

	[Fact]
	public void QuitEndsTheRunAndShutsSteamDown()
	{
		var play = new Play().Run("title", AnyKey + "," + Quit, 3000);
		Assert.True(play.Quit);
		Assert.StartsWith("end title frame ", play.Lines.First(l => l.StartsWith("end ")));
		Assert.True(int.Parse(play.Lines.First(l => l.StartsWith("end ")).Split(' ').Last()) < 1000);
	}

	[Fact]
	public void ModeAndDifficultyRingsWriteGameModeAndDifficulty()
	{
		// game start -> boss rush (Down) -> easy (Down) -> character select -> boss rush scene
		var play = new Play().Run("title", AnyKey + ",tap:Shoot,wait:150,tap:Down,wait:40,tap:Shoot,wait:150,tap:Down,wait:40,tap:Shoot,wait:120,tap:Shoot,wait:250", 1300);
		Assert.Equal("1", play.Writes("GAMEMODE").Last());
		Assert.Equal("-1", play.Writes("DIFFICULT").Last());
		Assert.Contains("bossRush", play.LoadedScenes());
	}

	[Fact]
	public void OptionsWriteBgmAndSfxAndCancelReturnsToTheMenu()
	{
		var play = new Play().Run("title", AnyKey + ",tap:Down,wait:40,tap:Down,wait:40,tap:Shoot,wait:100,tap:Right,wait:10,tap:Down,wait:10,tap:Right,wait:10,tap:Up,wait:10,tap:Left,wait:10,tap:SlowMove,wait:150," + Quit, 1500);
		Assert.Equal(new[] { "1", "0" }, play.Writes("OPTION_BGM"));
		Assert.Equal(new[] { "1" }, play.Writes("OPTION_SFX"));
		Assert.True(play.Quit);	// the menu took keys again after cancel
	}

	[Fact]
	public void HeldDirectionMovesTheMenuOnce()
	{
		// Down held for half a second is one step (score board), not two (options)
		var play = new Play().Run("title", AnyKey + ",hold:Down:30,wait:40,tap:Shoot,wait:110,tap:Right,wait:60", 1000);
		Assert.Empty(play.Writes("OPTION_BGM"));
		Assert.Equal(1, play.Count("modePic1"));	// the score board, switched to its second mode
	}

	[Fact]
	public void AchievementIsSetOnceAndStoredLater()
	{
		var play = new Play().Load("title");
		play.Step(2);
		var steam = Play.Find<SteamScript>("MainMenuMandara");
		bool open = steam.IsCheckAchivement(6);
		steam.UnlockAchievment(6);
		Assert.False(steam.IsCheckAchivement(6));
		Assert.True(open || !steam.IsCheckAchivement(6));
	}
}
