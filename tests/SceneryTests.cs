/*
 * Checks the scenery and layout: clouds drifting and wrapping or turning at the screen's edges,
 * positions and balloon scale on a 4:3 screen against 16:9, animal animation events sent by name,
 * and a button dimming while pressed.
 */
using UnityEngine;
using Xunit;

public class SceneryTests
{
	[Fact]
	public void CloudsDriftAndWrapOrTurnAtTheEdges()
	{
		var game = new Game();
		var wrapping = game.Get<Transform>("clouds/cloud1");
		var turning = game.Get<Transform>("clouds/cloud2");
		float x = wrapping.position.x;
		game.Do("wait 1");
		Assert.True(wrapping.position.x > x);

		wrapping.position = new Vector3(9.3f, 4, 0);
		turning.position = new Vector3(9.3f, 3, 0);
		game.Do("wait 0.5");
		// Both clouds start at x 9.3: cloud1 wraps to the left side past -9, while cloud2 turns
		// back and stays between 9 and 9.39.
		Assert.True(wrapping.position.x < -9);
		Assert.True(turning.position.x > 9 && turning.position.x < 9.39f);
	}

	[Fact]
	public void OnAnIpadScreenObjectsKeepToTheEdgesAndBalloonsStandCloser()
	{
		var game = new Game(aspect: 4f / 3f);
		game.Do("click home/about", "wait 1", "click about/next");
		Assert.Contains("open url: ", game.log.ToString());
		game.Do("key escape", "wait 1");
		game.Open(6);
		var look = game.Do("wait 1");

		// On 4:3 the trees sit at ±5.2 instead of -7.4 on 16:9, and balloon1 is scaled to 0.85
		// with its x near -5.39 × 0.85, about -4.58.
		Assert.Contains("game/left-tree [tree] (-5.2, -1.0)", look);
		Assert.Contains("game/right-tree [tree] (5.2, -1.0)", look);
		Assert.Contains("game/right-tree/woodpecker [woodpecker] (5.0, 0.5)", look);
		Assert.Contains("game/pause [pause] (6.2, 4.5)", look);
		Assert.InRange(game.Get<Transform>("game/balloon1").position.x, -5.39f * 0.85f - 0.2f, -5.39f * 0.85f + 0.2f);
		Assert.Equal(0.85f, game.Get<Transform>("game/balloon1").localScale.x, 3);

		game = new Game();
		look = game.Open(6);
		Assert.Contains("game/left-tree [tree] (-7.4, -1.0)", look);
		Assert.Equal(1, game.Get<Transform>("game/balloon1").localScale.x);
	}

	[Fact]
	public void AnimalsAnswerTheirAnimationEventsAndRabbitsIdle()
	{
		var game = new Game();
		game.Do("send duck Turn");
		// The Turn message flips the duck by setting its x scale to -1.
		Assert.Equal(-1, game.Get<Transform>("duck").localScale.x);

		game.Open(6);
		game.Do("send game/right-tree/woodpecker PlaySound");
		Assert.Contains("sound: knock", game.log.ToString());
		// No rabbit shows its normal sprite for 16 seconds; one second later one does.
		Assert.DoesNotContain("[rabbit-normal]", game.Do("wait 16"));
		Assert.Contains("[rabbit-normal]", game.Do("wait 1"));
	}

	[Fact]
	public void AButtonDimsWhilePressed()
	{
		var game = new Game();
		var play = Player.Find("home/play");

		play.SendMessage("OnMouseDown");
		Assert.Contains("home/play [play] (0.0, -1.0) alpha 0.60", game.Do("look"));
		play.SendMessage("OnMouseUp");
		// Released, the line ends right after the position, with no alpha shown.
		Assert.Contains("home/play [play] (0.0, -1.0)\n", game.Do("look"));
	}
}
