/*
 * Checks the levels screen and the level and mission data behind it. LevelsTests drives the screen
 * through a Game: pads show stars or a lock from each mission, eight pads to a page turned by
 * swiping, and a pad starts its level. RulesTests calls LevelManager and MissionManager without a
 * Game, so it sets PlayerPrefs.path itself before loading missions.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelsTests
{
	[Fact]
	public void LevelsScreenShowsPadsInPagesAndStartsUnlockedLevels()
	{
		var game = new Game();
		var mission = MissionManager.missions[LevelManager.levels[0].levelId];
		// With only completed and ontime set, pad1 is expected to show its first star on and its
		// second off.
		mission.completed = mission.ontime = true;

		var look = game.Do("click home/play", "wait 1");
		Assert.Contains("levels/pads/pad1/number \"1\"", look);
		Assert.Contains("levels/pads/pad1/star1 [star-on]", look);
		Assert.Contains("levels/pads/pad1/star2 [star-off]", look);
		// Fresh prefs unlock only the first level, so pad2 shows a lock and no number.
		Assert.Contains("levels/pads/pad2/lock [lock]", look);
		Assert.DoesNotContain("levels/pads/pad2/number", look);
		Assert.DoesNotContain("pad9", look);
		Assert.Contains("levels/pager/page [page-on]", look);

		look = game.Do("swipe left");
		Assert.Contains("levels/pads/pad9 [levelpad]", look);
		// The trailing space matches pad1's own line only, not a child line such as pad1/number.
		Assert.DoesNotContain("pad1 ", look);
		Assert.Contains("levels/pager/page(Clone) [page-on]", look);
		// pages set anew, fewer than the page shown: the one left is on, in the middle
		game.Get<PagerController>("levels/pager").SetTotalPages(1);
		Assert.Contains("levels/pager/page [page-on] (0.0, -3.8)", game.Do("wait 0.1"));
		// pad9 is locked, so clicking it leaves the levels screen shown.
		Assert.Contains("levels/pads/pad9", game.Do("swipe left", "click levels/pads/pad9", "wait 1"));
		Assert.Contains("levels/pads/pad1 ", game.Do("swipe right"));

		Assert.Contains("home/play", game.Do("click levels/back", "wait 1"));
		MissionManager.missions[LevelManager.levels[1].levelId].unlocked = true;
		look = game.Do("click home/play", "wait 1", "click levels/pads/pad2", "click levels/pads/pad1", "wait 0.5");
		// pad2 was clicked before pad1 and the current index is 1, so the first click chose the
		// level and the second did nothing.
		Assert.Equal(1, LevelManager.GetCurrentLevelIndex());
		// Half a second on, the levels screen is gone but the game's trees have not shown yet.
		Assert.DoesNotContain("levels/", look);
		Assert.DoesNotContain("game/left-tree", look);
		Assert.Contains("game/left-tree", game.Do("wait 0.6"));
	}
}

public class RulesTests
{
	[Fact]
	public void LevelsAreReadFromLevelsJson()
	{
		LevelManager.LoadAllLevels();

		Assert.Equal(9, LevelManager.levels.Count);
		Assert.Equal(new[] { 0 }, LevelManager.levels.Select(l => l.mode).Distinct());
		var level = LevelManager.levels[5];
		Assert.Equal(new Guid("0a69e88b-4574-48cb-9a6c-e5a2ddce342e"), level.levelId);
		Assert.True(level.shuffle);
		Assert.Equal(50, level.awardTime);
		Assert.Equal(3, level.successLimit);
		Assert.Equal("2 × 3", level.items[0].content);
		Assert.Equal("8 ÷ 2", level.items[1].content);
		Assert.Equal(new[] { true, false, false, false }, level.items[0].subitems.Select(a => a.correct));
		Assert.True(LevelManager.levels[2].items[2].reverse);
		Assert.Equal(1, LevelManager.levels[3].items[3].flyTime);
		Assert.Equal(1, LevelManager.levels[4].items[2].memoryTime);
	}

	[Fact]
	public void MissionsLastThroughPlayerPrefs()
	{
		PlayerPrefs.path = Game.NewPrefs();
		LevelManager.LoadAllLevels();
		MissionManager.LoadMissions();
		// Fresh prefs unlock only one mission, and loading alone writes no prefs file.
		Assert.Equal(1, MissionManager.missions.Values.Count(m => m.unlocked));
		Assert.False(File.Exists(PlayerPrefs.path));

		var first = MissionManager.missions[LevelManager.levels[0].levelId];
		first.completed = first.flawless = true;
		LevelManager.GotoLevel(0);
		// With level 0 current, unlocking the next unlocks the second level's mission.
		LevelManager.UnlockNextLevel();
		MissionManager.SaveMissions();
		MissionManager.missions.Clear();
		MissionManager.LoadMissions();

		first = MissionManager.missions[LevelManager.levels[0].levelId];
		// Flags never set come back false after the save and load.
		Assert.True(first.unlocked && first.completed && first.flawless && !first.ontime && !first.domination);
		Assert.True(MissionManager.missions[LevelManager.levels[1].levelId].unlocked);
		Assert.Equal(2, MissionManager.missions.Values.Count(m => m.unlocked));
		Assert.Equal(9, MissionManager.missions.Count);

		// saved before the third level was added: the second one, won, unlocks it
		MissionManager.missions.Remove(LevelManager.levels[2].levelId);
		MissionManager.SaveMissions();
		MissionManager.LoadMissions();
		LevelManager.GotoLevel(1);
		LevelManager.UnlockNextLevel();
		Assert.True(MissionManager.missions[LevelManager.levels[2].levelId].unlocked);
	}
}
