/*
 * Checks the start and the home screen: a fresh Game starts on home with analytics, nine levels
 * and only the first mission unlocked. Play and about switch screens, mute is remembered through
 * the same prefs file, and escape goes back a screen or quits from home.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsOnHomeWithLevelsAndFirstRunMissions()
	{
		var game = new Game();
		var look = game.Do("look");

		Assert.Contains("home/play [play]", look);
		Assert.DoesNotContain("splash", look);
		Assert.Contains("analytics: session started", game.log.ToString());
		Assert.Contains("analytics: screen home", game.log.ToString());
		Assert.Equal(9, LevelManager.levels.Count);
		// Distinct keeps first-seen order, so true then false means the first mission is unlocked
		// and at least one other is locked.
		Assert.Equal(new[] { true, false }, MissionManager.missions.Values.Select(m => m.unlocked).Distinct());
		Assert.True(MissionManager.missions[LevelManager.levels[0].levelId].unlocked);
	}

	[Fact]
	public void PlayShowsTheLevels()
	{
		// A second click on play, while the screen changes, still leaves the levels screen shown.
		var look = new Game().Do("click home/play", "click home/play", "wait 1");

		Assert.Contains("levels/pads/pad1 [levelpad]", look);
		Assert.DoesNotContain("home/play", look);
	}

	[Fact]
	public void MuteIsRememberedAfterARestart()
	{
		var prefs = Game.NewPrefs();
		var game = new Game(prefs);

		Assert.Contains("home/mute/icon [sound-off]", game.Do("click home/mute"));
		Assert.True(AudioListener.pause);
		game.Do("click home/play", "wait 1", "click levels/pads/pad1");
		// Nothing sounds while muted, since AudioSource prints a sound only while
		// AudioListener.pause is false.
		Assert.DoesNotContain("sound:", game.log.ToString());

		game = new Game(prefs);
		// A new Game on the same prefs starts muted.
		Assert.Contains("home/mute/icon [sound-off]", game.Do("look"));
		Assert.Contains("home/mute/icon [sound-on]", game.Do("click home/mute"));
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void AboutOpensTheWebPageAndGoesBack()
	{
		var game = new Game();

		Assert.Contains("about/tv [tv]", game.Do("click home/about", "wait 1"));
		Assert.Contains("analytics: screen about", game.log.ToString());
		game.Do("click about/next");
		Assert.Contains("open url: http://www.zalronix.example/en/school-educational-math-game", game.log.ToString());
		var look = game.Do("click about/back", "wait 1");
		Assert.Contains("home/play", look);
		Assert.DoesNotContain("about/", look);
	}

	[Fact]
	public void EscapeGoesBackAScreenAndQuitsFromHome()
	{
		var game = new Game();

		Assert.Contains("home/play", game.Do("click home/play", "wait 1", "key escape", "wait 1"));
		Assert.Contains("home/play", game.Do("click home/about", "wait 1", "key escape", "wait 1"));
		Assert.False(Engine.quit);
		game.Do("key escape");
		// Escape on home sets Engine.quit, which also ends the read loop in Program.Main.
		Assert.True(Engine.quit);
	}
}
