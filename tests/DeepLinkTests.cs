/*
 * Starts from a theon: link through Game.Linked and expects the linked level as the only level,
 * played at once without logging the home or levels screen. A toast is expected in the bridge's
 * log.
 */
using Xunit;

public class DeepLinkTests
{
	[Fact]
	public void StartedFromALinkTheDownloadedLevelIsPlayedAtOnce()
	{
		var game = Game.Linked("467e3888-d42e-4d36-9298-b0c9ae90306b");

		var look = game.Do("wait 4");
		Assert.Contains("game/question/text \"5 × 2\"", look);
		Assert.DoesNotContain("analytics: screen home", game.log.ToString());
		Assert.DoesNotContain("analytics: screen levels", game.log.ToString());
		Assert.Single(LevelManager.levels);

		game.Play(3);
		Assert.Contains("success/awards/flawless", game.Do("wait 3"));
	}

	[Fact]
	public void ToastReachesTheAndroidBridge()
	{
		var game = new Game();
		OSBridge.ShowToast("Well done!");
		Assert.Contains("toast: Well done!", game.log.ToString());
	}
}
