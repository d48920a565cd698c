using System.Collections.Generic;
using System.Linq;
using Xunit;

// The second title flow ("titleNew", scenes.md §2): intro, menu, character select, gameScene.
public class TitleNewTests
{
	const string Intro = "wait:480";	// the menu takes keys from frame 473

	[Fact]
	public void StartCancelStartAgainThenConfirmLoadsGameSceneWithTheStoredHero()
	{
		// Shoot on "start" runs character select; cancel goes back to the menu, and the next start begins
		// character select anew; Return there loads the stage. This flow has no hero switch (TitleControl never
		// calls MoveCursor for character select), so HEROINDEX is not written and the stored one is played.
		var play = new Play(new Dictionary<string, object> { { "HEROINDEX", 1 } })
			.Run("titleNew", Intro + ",tap:Shoot,wait:250,tap:SlowMove,wait:250,tap:Shoot,wait:250,tap:Return,wait:100", 1600);
		Assert.Equal(new[] { "titleNew", "gameScene" }, play.LoadedScenes());
		Assert.Empty(play.Writes("HEROINDEX"));
		Assert.Equal("1", play.Pref("HEROINDEX"));
	}

	[Fact]
	public void KeysBeforeTheCursorIsInDoNothingAndUpWrapsToExit()
	{
		var early = new Play().Run("titleNew", "wait:300,tap:Up,tap:Shoot,wait:100", 500);
		Assert.False(early.Quit);
		var play = new Play().Run("titleNew", Intro + ",tap:Up,tap:Shoot,wait:20", 600);
		Assert.True(play.Quit);
	}
}
