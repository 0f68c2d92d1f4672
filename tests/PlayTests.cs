/*
 * Plays levels through a Game and checks the game screen: questions, balloons, animals, progress
 * dots and timer, tutorials, pause, and the success and failure screens. Most tests open a level
 * with Game.Open, which unlocks it, answer with Game.Answer or Game.Play, then wait for the
 * screens' transitions before looking again. Balloons are counted with patterns anchored at a
 * line's start, so a balloon's own line counts and its text child does not.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// Multiline lets ^ match at the start of each object's line in the look.
	/// </summary>
	static int Count(string look, string pattern)
	{
		return Regex.Matches(look, pattern, RegexOptions.Multiline).Count;
	}

	[Fact]
	public void NormalLevelAsksAndAnimalsAnswer()
	{
		var game = new Game();
		// Level 6's first question has no hint over it, so its four balloons are already in the
		// look that Open returns.
		var look = game.Open(6);

		Assert.Matches(@"game/question/text ""\d+ [×÷] \d+""", look);
		Assert.Equal(4, Count(look, @"^game/balloon\d \["));
		float timer = game.Get<Transform>("game/progress/timer").position.x;
		look = game.Do("wait 0.5");
		// The timer marker moves right as time passes.
		Assert.True(game.Get<Transform>("game/progress/timer").position.x > timer);
		Assert.Contains("game/progress/ladybug", look);

		// The question's line is kept so that, 1.2 seconds after a right answer, the look can show
		// it replaced by the next question.
		var question = Regex.Match(look, @"game/question/text "".*""").Value;
		look = game.Answer();
		Assert.Matches(@"game/rabbit-(left|right) \[rabbit-happy\]", look);
		Assert.Contains("game/left-tree/owl [owl-happy]", look);
		look = game.Do("wait 1.2");
		Assert.DoesNotContain(question, look);
		// Each right answer lights one green dot.
		Assert.Equal(1, Count(look, @"\[dot-green\]"));

		look = game.Answer(false);
		Assert.Contains("game/left-tree/owl [owl-angry]", look);
		Assert.Equal(0, Count(game.Do("wait 0.5"), @"^game/balloon\d \["));
		// A wrong answer clears the balloons within half a second and lights no dot, so the count
		// stays at one.
		Assert.Equal(1, Count(game.Do("wait 0.7"), @"\[dot-green\]"));
	}

	[Fact]
	public void ReverseQuestionIsAskedUnderTheDarkSky()
	{
		var game = new Game();
		game.Open(3);

		// Two right answers bring level 3's reverse question, whose PopIncorrect hint shows first;
		// escape closes the hint, leaving the dark sky.
		var look = game.Play(2);
		Assert.Contains("tutorial/hint [hint-PopIncorrect]", look);
		Assert.Contains("sky [sky-dark]", game.Do("key escape"));
		// Under the dark sky Game.Answer pops the incorrect balloons, which counts as right, and
		// the sky is light again for the next question.
		Assert.Contains("game/left-tree/owl [owl-happy]", game.Answer());
		Assert.Contains("sky [sky-light]", game.Do("wait 1.2"));
	}

	[Fact]
	public void MemoryQuestionFadesItsAnswers()
	{
		var game = new Game();
		game.Open(5);

		// Level 5's third question is the memory one; the timings below count from the click that
		// closes its hint.
		Assert.Contains("tutorial/hint [hint-Memory]", game.Play(2));
		var look = game.Do("click tutorial/hint", "wait 7.5");
		// At 7.5 seconds three balloons still show their texts and the memory sound has not
		// played.
		Assert.Equal(3, Count(look, @"^game/balloon\d/text "));
		Assert.DoesNotContain("sound: memory", game.log.ToString());
		look = game.Do("wait 0.5", "wait 3.1");
		Assert.Contains("sound: memory", game.log.ToString());
		// By 11.1 seconds the sound has played and the three balloons stand without their text
		// children.
		Assert.Equal(3, Count(look, @"^game/balloon\d \["));
		Assert.Equal(0, Count(look, @"^game/balloon\d/text "));
	}

	[Fact]
	public void FlyTimeBlowsTheBalloonsAwayAndTheQuestionIsLost()
	{
		var game = new Game();
		game.Open(4);

		// Level 4's fourth question, after three right answers, is the one that blows its balloons
		// away.
		Assert.Contains("tutorial/hint [hint-FlyOut]", game.Play(3));
		game.Do("click tutorial/hint", "wait 5.9");
		Assert.DoesNotContain("sound: wind", game.log.ToString());
		game.Do("wait 0.2");
		// The wind sounds between 5.9 and 6.1 seconds after the hint closes.
		Assert.Contains("sound: wind", game.log.ToString());
		var look = game.Do("wait 8");
		Assert.Equal(0, Count(look, @"^game/balloon\d \["));
		Assert.Contains("game/left-tree/owl [owl-angry]", look);
		// With the balloons gone unpopped the owl is angry and the mission is not flawless.
		Assert.False(MissionManager.missions[LevelManager.levels[3].levelId].flawless);
	}

	[Fact]
	public void WinningALevelSavesItsMissionAndUnlocksTheNext()
	{
		var prefs = Game.NewPrefs();
		// The prefs file is kept so that the second Game below reads what this one saved.
		var game = new Game(prefs);
		game.Open(1);

		var look = game.Play(4);
		// Four right answers light four dots and win level 1 with all three awards.
		Assert.Equal(4, Count(look, @"\[dot-green\]"));
		look = game.Do("wait 3");
		Assert.Contains("success/awards/flawless", look);
		Assert.Contains("success/awards/ontime", look);
		Assert.Contains("success/awards/domination", look);
		Assert.Contains("success/next", look);
		Assert.Contains("sound: success", game.log.ToString());

		// A new Game on the same prefs shows the won level's stars and level 2 unlocked, while
		// level 3 is still locked.
		game = new Game(prefs);
		look = game.Do("click home/play", "wait 1");
		Assert.Contains("levels/pads/pad1/star1 [star-on]", look);
		Assert.Contains("levels/pads/pad1/star3 [star-on]", look);
		Assert.Contains("levels/pads/pad2/number \"2\"", look);
		Assert.Contains("levels/pads/pad3/lock", look);
	}

	[Fact]
	public void TooManyWrongAnswersFail()
	{
		var game = new Game();
		game.Open(1);

		game.Answer(false);
		game.Do("wait 1.2");
		game.Answer(false);
		// Two wrong answers fail level 1: the failure face shows after three seconds and its
		// buttons after two more.
		Assert.Contains("failure/face [face]", game.Do("wait 3"));
		Assert.Contains("failure/replay", game.Do("wait 2"));
		Assert.False(MissionManager.missions[LevelManager.levels[1].levelId].unlocked);
	}

	// A button clicked twice as soon as it shows, and again each half second, until the game has shown
	static string ClickPromptly(Game game, string button)
	{
		// Twelve rounds of half a second give the button up to six seconds to show.
		for (int i = 0; i < 12; i++)
			game.Do("click " + button, "click " + button, "wait 0.5");
		return game.Do("look");
	}

	[Fact]
	public void SuccessScreenGoesToTheNextLevelReplaysOrShowsTheLevels()
	{
		var game = new Game();
		game.Open(1);
		game.Play(4);

		// Next after winning level 1 opens level 2, whose first question is "4 + 3"; replay after
		// winning level 2 asks it again.
		Assert.Contains("game/question/text \"4 + 3\"", ClickPromptly(game, "success/next"));
		game.Play(4);
		Assert.Contains("game/question/text \"4 + 3\"", ClickPromptly(game, "success/replay"));
		game.Play(4);
		Assert.Contains("levels/pads/pad3 [levelpad]", game.Do("wait 3", "click success/menu", "wait 1"));
	}

	[Fact]
	public void NextAfterTheLastLevelShowsAbout()
	{
		var game = new Game();
		game.Open(9);
		game.Play(4);

		// Level 9 is the last, so next leads to the about screen.
		Assert.Contains("about/tv", game.Do("wait 3", "click success/next", "wait 1"));
	}

	[Fact]
	public void FailureScreenReplaysOrShowsTheLevels()
	{
		var game = new Game();
		game.Open(2);
		game.Answer(false);
		game.Do("wait 1.2");
		game.Answer(false);

		// Replay restarts level 2 at its first question; after a second failure, menu returns to
		// the levels screen.
		Assert.Contains("game/question/text \"4 + 3\"", game.Do("wait 5", "click failure/replay", "wait 4"));
		game.Answer(false);
		game.Do("wait 1.2");
		game.Answer(false);
		Assert.Contains("levels/pads/pad1", game.Do("wait 5", "click failure/menu", "wait 1"));
	}

	[Fact]
	public void OneWrongAnswerStillSucceedsButIsNotFlawless()
	{
		var game = new Game();
		game.Open(1);
		game.Answer(false);
		game.Do("wait 1.2");
		game.Play(3);
		// One wrong answer then three right still wins level 1, on time but without the flawless
		// and domination awards, and unlocks level 2.
		var look = game.Do("wait 3");

		Assert.Contains("success/awards/ontime", look);
		Assert.DoesNotContain("success/awards/flawless", look);
		Assert.DoesNotContain("success/awards/domination", look);
		var mission = MissionManager.missions[LevelManager.levels[0].levelId];
		Assert.True(mission.completed && mission.ontime && !mission.flawless && !mission.domination);
		Assert.True(MissionManager.missions[LevelManager.levels[1].levelId].unlocked);
	}

	[Fact]
	public void SlowWinIsNotOnTime()
	{
		var game = new Game();
		game.Open(1);
		game.Play(3);
		// Forty seconds before the last answer make the win late, so only the flawless award
		// stays.
		game.Do("wait 40");
		game.Play(1);
		var look = game.Do("wait 3");

		Assert.Contains("success/awards/flawless", look);
		Assert.DoesNotContain("success/awards/ontime", look);
		Assert.DoesNotContain("success/awards/domination", look);
	}

	[Fact]
	public void PauseFreezesTheGameUntilResumeOrRestart()
	{
		var game = new Game();
		game.Open(6);
		game.Play(1);

		var look = game.Do("click game/pause", "wait 0.5");
		Assert.Contains("pause/resume", look);
		Assert.DoesNotContain("game/", look);
		var timer = game.Get<Transform>("game/progress/timer");
		float x = timer.position.x;
		game.Do("wait 2");
		// While paused the game screen is hidden and the timer does not move in two seconds.
		Assert.Equal(x, timer.position.x);

		// Escape resumes with the one dot kept and the timer moving again; escape again pauses,
		// and restart clears the dots and shows four balloons.
		look = game.Do("key escape", "wait 0.5");
		Assert.DoesNotContain("pause/", look);
		Assert.Equal(1, Count(look, @"\[dot-green\]"));
		Assert.True(timer.position.x > x);

		look = game.Do("key escape", "wait 0.5", "click pause/restart", "wait 0.5");
		Assert.DoesNotContain("pause/", look);
		Assert.Equal(0, Count(look, @"\[dot-green\]"));
		Assert.Equal(4, Count(look, @"^game/balloon\d \["));
	}

	[Fact]
	public void TutorialsShowTheirHintUntilAClickOrEscape()
	{
		var game = new Game();
		var look = game.Open(1);
		// Level 1 opens with its PopCorrect hint over a hidden game screen; a click closes it and
		// the first question shows.
		Assert.Contains("tutorial/hint [hint-PopCorrect]", look);
		Assert.DoesNotContain("game/", look);
		look = game.Do("click tutorial/hint", "wait 0.5");
		Assert.DoesNotContain("tutorial/", look);
		Assert.Contains("game/question/text \"1 + 1\"", look);

		game = new Game();
		game.Open(2);
		// Level 2 shows its Awards hint after one answer, and escape closes it as well.
		Assert.Contains("tutorial/hint [hint-Awards]", game.Play(1));
		look = game.Do("key escape", "wait 0.5");
		Assert.DoesNotContain("tutorial/", look);
		Assert.Contains("game/question/text \"5 + 2\"", look);
	}

	[Fact]
	public void AvalancheSpawnsIntoFreeSlotsUntilTheAnswersRunOutAndCountsCorrectPops()
	{
		var game = Game.Linked("795a77d9-7cae-4e96-b27b-7c0e44bb5c68");
		var look = game.Do("wait 3.5");

		Assert.Contains("game/question/text \"Pop the even numbers\"", look);
		// One balloon shows at 3.5 seconds, two at 4.7, and five stand by 9.5.
		Assert.Equal(1, Count(look, @"^game/balloon\d \["));
		Assert.Equal(2, Count(game.Do("wait 1.2"), @"^game/balloon\d \["));
		look = game.Do("wait 4.8");
		Assert.Equal(5, Count(look, @"^game/balloon\d \["));
		var balloons = Regex.Matches(look, @"^game/balloon\d(?= \[)", RegexOptions.Multiline).Select(m => m.Value).ToList();
		var texts = balloons.Select(b => game.Get<BalloonController>(b).answer.content).ToList();

		// Popping the third balloon frees its slot; 1.2 seconds later a new balloon fills it with
		// an answer not shown before.
		Assert.Equal(4, Count(game.Do("click " + balloons[2]), @"^game/balloon\d \["));
		Assert.Equal(5, Count(game.Do("wait 1.2"), @"^game/balloon\d \["));
		Assert.DoesNotContain(game.Get<BalloonController>(balloons[2]).answer.content, texts);

		// restarted: the balloons shown go, and the level's answers spawn anew
		look = game.Do("click game/pause", "wait 0.5", "click pause/restart", "wait 0.5");
		Assert.Equal(0, Count(look, @"^game/balloon\d \["));
		Assert.Equal(1, Count(game.Do("wait 1.2"), @"^game/balloon\d \["));

		// popped as they spawn until the answers run out: each correct pop is a step, and the level is won
		for (int i = 0; i < 11; i++)
		{
			// Each round pops the correct balloons, then the incorrect ones, and the win is still
			// expected to be flawless.
			game.Answer(true);
			game.Answer(false);
			game.Do("wait 1.2");
		}
		// the restart's first step, then one for each of the five correct answers
		Assert.Equal(5, game.Get<ProgressController>("game/progress").GetCurrentStep());
		Assert.Contains("success/awards/flawless", game.Do("wait 3"));
		// Replay restarts the avalanche with one balloon at 3.5 seconds.
		Assert.Equal(1, Count(game.Do("click success/replay", "wait 3.5"), @"^game/balloon\d \["));
	}

	[Fact]
	public void DragLevelGreets()
	{
		// The drag-mode level, started from a link, shows its greeting as the question.
		Assert.Contains("game/question/text \"Hello, Drag mode!\"", Game.Linked("606ddd65-6992-46f3-9efe-237c0209ab8d").Do("wait 3.5"));
	}
}
