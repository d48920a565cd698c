using System.Linq;
using Xunit;

// The tutorial (job 11): TutorialManager steps TutoHero through its attack types 180 frames each, filling the gauge,
// then loads gameScene; Shoot skips.
public class TutorialTests
{
	[Fact]
	public void TutorialShowsTheShotsThenTheSuperShotAndLasersThenLoadsTheStage()
	{
		var play = new Play().Run("tutorial", "", 100);						// type 1: the fan of plain shots
		Assert.True(play.Count("FakeBullet(Clone)") > 0);
		Assert.Equal(0, play.Count("FakeSuperBullet(Clone)"));
		Assert.Equal(0, play.Count("TutoLaser0"));

		play.Run("tutorial", "", 700);										// type 4: super shots and the four lasers
		Assert.True(play.Count("FakeSuperBullet(Clone)") > 0);
		Assert.Equal(0, play.Count("FakeBullet(Clone)"));
		foreach (int i in Enumerable.Range(0, 4)) Assert.Equal(1, play.Count("TutoLaser" + i));

		play.Run("tutorial", "", 800);
		Assert.Contains("721 scene gameScene", play.Lines);
		Assert.Empty(UnityEngine.Engine.Errors);
	}

	[Fact]
	public void ShootSkipsTheTutorial()
	{
		var play = new Play().Run("tutorial", "wait:30,tap:Shoot", 100);
		Assert.Contains("31 scene gameScene", play.Lines);
	}
}
