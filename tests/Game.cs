using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Theon played through the start's scene and commands, with player prefs of its own
public class Game
{
	public readonly StringWriter log = new StringWriter();

	public Game(string prefs = null, float aspect = 16f / 9f, string link = null)
	{
		// as a new process of the game has them
		LevelManager.levels.Clear();
		// Clearing the levels does not move the current level, so it is set back to the first.
		LevelManager.GotoLevel(0);
		MissionManager.missions.Clear();
		// A path with no file behind it gives the first-run missions.
		PlayerPrefs.path = prefs ?? NewPrefs();
		// A null link is a start that was not given a link.
		com.unity3d.player.UnityPlayer.currentActivity.intentData = link;
		// Set before the start, so the analytics and sound lines the start writes are caught.
		Engine.Output = log;
		Player.Start(aspect);
	}

	// Started from a theon: link to a level of the levels server's stand-in, read over file://
	public static Game Linked(string levelId)
	{
		var server = AppContext.BaseDirectory;
		// Walks up from the test binaries to the folder that holds stubs.
		while (!Directory.Exists(Path.Combine(server, "stubs")))
			server = Path.GetDirectoryName(server.TrimEnd('/'));
		Environment.SetEnvironmentVariable("WWW_HOST", "file://" + Path.Combine(server, "stubs", "levels-server"));
		var game = new Game(link: "theon:" + levelId);
		// The start has read the host by now; clearing it keeps later games off the file server.
		Environment.SetEnvironmentVariable("WWW_HOST", null);
		return game;
	}

	public static string NewPrefs()
	{
		var path = Path.GetTempFileName();
		// GetTempFileName creates the file; deleting it leaves a unique path with no prefs saved
		// yet.
		File.Delete(path);
		return path;
	}

	// Runs the commands, then tells what is visible; no script may have failed
	public string Do(params string[] commands)
	{
		foreach (var command in commands)
			Player.Execute(command);
		Assert.DoesNotContain("error:", log.ToString());
		return Player.Look();
	}

	public T Get<T>(string path) where T : class
	{
		return Player.Find(path).GetComponent<T>();
	}

	// From home, the level's pad (numbered from 1), unlocked first, to its first question
	public string Open(int level)
	{
		MissionManager.missions[LevelManager.levels[level - 1].levelId].unlocked = true;
		Do("click home/play", "wait 0.5");
		// Eight pads fit a page, so pads 9 and up are on the second.
		if (level > 8)
			Do("swipe left");
		return Do("click levels/pads/pad" + level, "wait 3.5");
	}

	// Closes a tutorial, then pops the visible balloons that a player who is right (or wrong) pops: the
	// correct answers, or under the dark sky the incorrect ones
	public string Answer(bool right = true)
	{
		if (Player.Look().Contains("tutorial/hint"))
			Do("click tutorial/hint", "wait 0.5");
		// A right player pops the correct answers, but under the dark sky pops the incorrect ones.
		bool correct = right != Player.Look().Contains("[sky-dark]");
		// The lookahead matches the balloons themselves, not their children such as balloon1/text.
		foreach (Match balloon in Regex.Matches(Player.Look(), @"^game/balloon\d(?= \[)", RegexOptions.Multiline))
			if (Get<BalloonController>(balloon.Value).answer.correct == correct)
				Do("click " + balloon.Value);
		return Do("look");
	}

	// Answers the next questions right, a question a second
	public string Play(int questions)
	{
		for (int i = 0; i < questions; i++)
		{
			Answer();
			Do("wait 1.2");
		}
		return Do("look");
	}
}
