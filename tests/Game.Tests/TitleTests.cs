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
	public void ModeAndDifficultyRingsWriteGameModeAndDifficulty()
	{
		// game start -> boss rush (Down) -> easy (Down) -> character select -> boss rush scene
		var play = new Play().Run("title", AnyKey + ",tap:Shoot,wait:150,tap:Down,wait:40,tap:Shoot,wait:150,tap:Down,wait:40,tap:Shoot,wait:120,tap:Shoot,wait:250", 1300);
		Assert.Equal("1", play.Writes("GAMEMODE").Last());
		Assert.Equal("-1", play.Writes("DIFFICULT").Last());
		Assert.Contains("bossRush", play.LoadedScenes());
	}

	[Fact]
	public void OptionsWriteBgmAndSfxAndCancelAppliesThemAndReturnsToTheMenu()
	{
		// BGM off, SFX off, BGM on and off again, cancel; then Up on the menu (frame 813)
		var play = new Play().Run("title", AnyKey + ",tap:Down,wait:40,tap:Down,wait:40,tap:Shoot,wait:100,tap:Right,wait:10,tap:Down,wait:10,"
			+ "tap:Right,wait:10,tap:Up,wait:10,tap:Left,wait:10,tap:Right,wait:10,tap:SlowMove,wait:150,tap:Up", 814);
		Assert.Equal(new[] { "1", "0", "1" }, play.Writes("OPTION_BGM"));
		Assert.Equal(new[] { "1" }, play.Writes("OPTION_SFX"));
		Assert.False(Play.Find<BgmSoundPlayer>("LobbyBGM").IsPlay());		// paused on the way back
		Assert.False(Play.Find<AudioPlay>("MenuMove").IsPlay());			// the menu moved without a sound
		play.Step(40).Step(1, "Shoot").Step(20);
		Assert.True(Engine.QuitRequested);	// the menu took keys again after cancel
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
	public void AStoppedRingTurnsForAMenuMoveThenRests()
	{
		// background ring "1" set to stop (m_isStop, an inspector value): a menu move turns it for half a second
		var play = new Play().Load("title");
		var ring = GameObject.Find("MainMenuMandara").transform.FindChild("1").GetComponent<MandaraUnit>();
		ring.m_isStop = true;
		play.Step(300).Step(1, "Pause").Step(100).Step(1, "Down").Step(60);
		float z = ring.transform.eulerAngles.z;
		Assert.NotEqual(0f, z);
		play.Step(60);
		Assert.Equal(z, ring.transform.eulerAngles.z);
	}

	[Fact]
	public void AchievementIsSetOnceAndItsStatsStoredASecondLater()
	{
		var play = new Play().Load("title");
		play.Step(2);
		var steam = Play.Find<SteamScript>("MainMenuMandara");
		int stored = 0;
		Steamworks.Callback<Steamworks.UserStatsStored_t>.Create(r => stored++);
		Assert.True(steam.IsCheckAchivement(6));		// still to get
		steam.UnlockAchievment(6);
		steam.UnlockAchievment(6);						// got already: nothing more to store
		Assert.False(steam.IsCheckAchivement(6));
		play.Step(55);
		Assert.Equal(0, stored);
		play.Step(10);									// about a second after the unlock
		Assert.Equal(1, stored);
		play.Step(120);
		Assert.Equal(1, stored);
	}
}
