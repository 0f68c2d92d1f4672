/*
 * Runs a quiz level as a sequence of questions whose answers ride on three to five reused
 * balloons. ShowLevel stores and optionally shuffles the level, then OnShowScreen or RestartLevel
 * loads the first question. A pop or a wind-up ends a question through CompleteQuestionCoroutine,
 * which waits one second and calls LoadNextQuestion. Update counts down optional memory and wind
 * timers that fade the answer text or blow the balloons away. LoadNextQuestion ends the level once
 * mistakes exceed the allowance or the questions run out, and CompleteSuccessfulLevel records
 * awards on the shared mission before showing the result screen.
 */
using UnityEngine;
using System.Collections;
public class NormalMode : BaseMode
{
	const float FlyInTime = 0.6f;
	const float FlyOutTime = 0.8f;
	
	public AudioClip questionSound;
	public AudioClip memorySound;
	public AudioClip windSound;
	
	private GameController game;
	/// <summary>
	/// Slot i carries answer i, so this array must hold at least as many balloons as the largest
	/// answer count, which is five.
	/// </summary>
	public GameObject[] balloonsInstances = new GameObject[5];
	// All balloons fly in from spawnPoint
	private Vector3[] positionsInstances;

	/// <summary>
	/// These layouts are instance fields that Start may narrow once, and InitBalloonsPositions
	/// assigns them by reference, so any scaling carries over to every question.
	/// </summary>
	Vector3[] positions3Balloons = new Vector3[]
	{
		new Vector3(-4.5f,  0.63f, 0f),
		new Vector3(0f,     1.04f, 0f),
		new Vector3(4.59f,  0.49f, 0f),
	}; 
	Vector3[] positions4Balloons = new Vector3[]
	{
		new Vector3(-5.39f, 0.49f, 0f),
		new Vector3(-1.78f, 0.85f, 0f),
		new Vector3(1.91f,  0.82f, 0f),
		new Vector3(5.72f,  0.51f, 0f),
	}; 
	Vector3[] positions5Balloons = new Vector3[]
	{
		new Vector3(-6.39f, 0.37f, 0f),
		new Vector3(-3.17f, 0.68f, 0f),
		new Vector3(0f,     1.04f, 0f),
		new Vector3(3.35f,  0.87f, 0f),
		new Vector3(6.5f,   0.49f, 0f),
	}; 
	
	BalloonColorHelper colors = new BalloonColorHelper();
	Vector3 spawnPoint = new Vector3(0, -8, 0);

	Level level;
	/// <summary>
	/// A value of -1 means no question is loaded yet, and LoadNextQuestion increments it before
	/// using it as an index.
	/// </summary>
	int currentQuestion = -1;

	/// <summary>
	/// This flag is set as soon as a question ends and cleared when the next one loads, so further
	/// pops, wind-ups and timers are ignored in between.
	/// </summary>
	bool isQuestionCompleted = false;
	/// <summary>
	/// This is true when the goal is to pop correct answers; reverse questions set it to false, so
	/// only the incorrect answers may be popped.
	/// </summary>
	bool correctMode = true;

	/// <summary>
	/// Each timer holds the seconds left before it fires, and 0 turns that feature off for the
	/// current question.
	/// </summary>
	float memoryTime = 0f;
	float windTime = 0f;

	void  Awake()
	{
		game = GetComponent<GameController>();
	}
	
	void  Start()
	{
		// The centre entries sit at x = 0 and are skipped because scaling would leave them
		// unchanged; for example, -4.5 becomes -3.825.
		if (Utils.IsIpad()) {
			// Move balloons closer to each other on iPad
			positions3Balloons[0].x *= 0.85f;
			positions3Balloons[2].x *= 0.85f;
			positions4Balloons[0].x *= 0.85f;
			positions4Balloons[1].x *= 0.85f;
			positions4Balloons[2].x *= 0.85f;
			positions4Balloons[3].x *= 0.85f;
			positions5Balloons[0].x *= 0.85f;
			positions5Balloons[1].x *= 0.85f;
			positions5Balloons[3].x *= 0.85f;
			positions5Balloons[4].x *= 0.85f;   
		}
	}
	
	void  Update()
	{
		// Each timer fires once as it crosses zero, because on later frames the non-positive value
		// is no longer counted down.
		if (!isQuestionCompleted) {
			if (memoryTime > 0) {
				memoryTime -= Time.deltaTime;
				if (memoryTime <= 0)
					FadeAllBalloons();
			}
			if (windTime > 0) {
				windTime -= Time.deltaTime;
				if (windTime <= 0)
					WindAllBalloons();
			}
		}
	}

	void  CreateBalloon(int index, BalloonColor color, Item answer)
	{
		// Each balloon restarts at spawnPoint and flies to its layout slot, and its callbacks are
		// rebound for every question.
		balloonsInstances[index].transform.position = spawnPoint;
		var bc = balloonsInstances[index].GetComponent<BalloonController>();
		bc.Show();
		bc.SetColor(color);
		bc.SetText(answer.content);
		bc.FlyIn(positionsInstances[index], FlyInTime);
		bc.answer = answer;
		bc.popped = OnBalloonPopped;
		bc.windup = OnBalloonWindUp;
	}
	
	void  OnBalloonPopped(Item answer)
	{
		if (isQuestionCompleted)
			return;
		
		// Game over. Popped answer is incorrect
		if (answer.correct != correctMode)
		{
			StartCoroutine("CompleteQuestionCoroutine", false);
			return;
		}
		
		// Question answered correctly
		// If there are no more correct answers -> next question
		if (!GotMoreCorrectAnswers())
		{
			StartCoroutine("CompleteQuestionCoroutine", true);
		}
	}
	
	// Game over. Time is up
	void  OnBalloonWindUp()
	{
		if (isQuestionCompleted)
			return;
		
		isQuestionCompleted = true;
		game.ResetIdleTime();
		StartCoroutine("CompleteQuestionCoroutine", false);
	}
	
	bool  GotMoreCorrectAnswers()
	{
		// Only the first subitems.Count slots are scanned, because the remaining slots hold no
		// answer for this question, and popped balloons are skipped.
		bool isLeft = false;
		for (int i = 0; i < level.items[currentQuestion].subitems.Count; i++)
		{
			if (!IsBalloonPopped(balloonsInstances[i]))
			{
				var bc = balloonsInstances[i].GetComponent<BalloonController>();
				if (bc.answer.correct == correctMode)
				{
					isLeft = true;
					break;
				}
			}
		}
		return isLeft;
	}
	
	bool  IsBalloonPopped(GameObject balloon)
	{
		// A missing balloon counts as popped, so every loop that uses this check skips it.
		if (balloon == null)
			return true;
		return balloon.GetComponent<BalloonController>().IsPopped();
	}
	
	void  FlyoutAllBalloons()
	{
		for (int i = 0; i < level.items[currentQuestion].subitems.Count; i++)
		{
			if (!IsBalloonPopped(balloonsInstances[i]))
				balloonsInstances[i].SendMessage("FlyOut", FlyOutTime);
		}
	}
	
	void  PopAllBalloons()
	{
		for (int i = 0; i < level.items[currentQuestion].subitems.Count; i++)
		{
			// Each remaining balloon pops after its own random delay of 0.1 to 0.3 seconds from
			// PopBalloonCoroutine.
			if (!IsBalloonPopped(balloonsInstances[i]))
				StartCoroutine("PopBalloonCoroutine", balloonsInstances[i]);
		}
	}
	
	void  ResetAllBalloons()
	{
		// Every slot is hidden, not just the ones in use, so balloons left over from a question
		// with more answers are cleared too.
		for (int i = 0; i < balloonsInstances.Length; i++)
		{
			balloonsInstances[i].SendMessage("Hide");
		}
	}
	
	IEnumerator PopBalloonCoroutine(GameObject balloon)
	{
		yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
		balloon.SendMessage("Pop");
	}
	
	void  FadeAllBalloons()
	{
		PlayMemorySound();
		
		// FadeText is sent to all slots, including those not used by the current question.
		for (int i = 0; i < balloonsInstances.Length; i++)
		{
			balloonsInstances[i].SendMessage("FadeText");
		}
	}
	
	void  WindAllBalloons()
	{
		PlayWindSound();
		
		for (int i = 0; i < level.items[currentQuestion].subitems.Count; i++)
		{
			if (!IsBalloonPopped(balloonsInstances[i]))
				balloonsInstances[i].SendMessage("Wind");
		}
	}

	void  LoadNextQuestion()
	{
		// The value of currentQuestion is the index just finished, so currentQuestion + 1
		// questions have been asked. For example, after index 3 with 2 correct answers, mistakes =
		// 3 - 2 + 1 = 2; with 10 items and a successLimit of 7, limit = 3, so play continues. On
		// the first call, -1 - 0 + 1 gives 0 mistakes.
		int mistakes = currentQuestion - game.progress.GetCorrectCount() + 1;
		int limit = level.items.Count - level.successLimit;
		bool gameOverByLimit = mistakes > limit;
		// This is true while another question remains; after the last index, CompleteLevel judges
		// the score.
		bool canMakeMistake = currentQuestion < level.items.Count - 1;
		
		if (gameOverByLimit)
		{
			CompleteLevel();
			return;
		}
		else if (canMakeMistake)
		{
			currentQuestion ++;
		}
		else
		{
			CompleteLevel();
			return;
		}
		
		// Reverse mode and the timers are set before the balloons appear, and positionsInstances
		// must be chosen before InitBalloons because CreateBalloon reads it.
		PlayQuestionSound();
		
		var question = level.items[currentQuestion];
		game.pad.SetText(question.content);
		isQuestionCompleted = false;
		InitReverseMode(question);
		InitMemoryTime(question);
		InitWindTime(question);
		InitBalloonsPositions(question);
		InitBalloons(question);
		
		ShowTutorial();
	}

	void ShowTutorial()
	{
		// Each tutorial is tied to one level id and one question index, and the first match in the
		// chain below is the one shown.
		bool pc = level.levelId == TutorialIds.NormalPopCorrectLevel && currentQuestion == 0;
		bool pi = level.levelId == TutorialIds.NormalPopIncorrectLevel && currentQuestion == 2;
		bool aw = level.levelId == TutorialIds.NormalAwardsLevel && currentQuestion == 1;
		bool fo = level.levelId == TutorialIds.NormalFlyOutLevel && currentQuestion == 3;
		bool mm = level.levelId == TutorialIds.NormalMemoryLevel && currentQuestion == 2;

		if (pc) {
			ScreenController.ShowTutorialScreen(TutorialType.PopCorrect);
		} else if (pi) {
			ScreenController.ShowTutorialScreen(TutorialType.PopIncorrect);
		} else if (aw) {
			ScreenController.ShowTutorialScreen(TutorialType.Awards);
		} else if (fo) {
			ScreenController.ShowTutorialScreen(TutorialType.FlyOut);
		} else if (mm) {
			ScreenController.ShowTutorialScreen(TutorialType.Memory);
		}
	}

	void  InitReverseMode(Item question)
	{
		if (question.reverse)
		{
			correctMode = false;
			game.sky.GoDark();
		}
		else 
		{
			correctMode = true;
			game.sky.GoLight();
		}
	}
	
	void  InitMemoryTime(Item question)
	{
		if (question.memoryTime > 0)
		{
			memoryTime = GetMemoryTime(question.memoryTime);
		}
		else 
		{
			memoryTime = 0;
		}
	}
	
	void  InitWindTime(Item question)
	{
		if (question.flyTime > 0)
		{
			windTime = GetWindTime(question.flyTime);
		}
		else 
		{
			windTime = 0;
		}
	}
	
	void  InitBalloonsPositions(Item question)
	{
		// The layout is chosen by answer count; any other count logs an error and leaves
		// positionsInstances unchanged.
		switch(question.subitems.Count)
		{
		case 3:
			positionsInstances = positions3Balloons;
			break;
		case 4:
			positionsInstances = positions4Balloons;
			break;
		case 5:
			positionsInstances = positions5Balloons;
			break;
		default:
			Debug.LogError("Invalid questions count. Should be 3, 4 or 5");
			break;
		}
	}

	void  InitBalloons(Item question)
	{
		for (int i = 0; i < question.subitems.Count; i++)
		{
			// The color helper is reset only in ShowLevel, so the color sequence continues across
			// questions within a level.
			var color = colors.GetNextColor();
			CreateBalloon(i, color, question.subitems[i]);
		}
	}
	
	void  PlayQuestionSound()
	{
		// All three sounds share one AudioSource, so playing one replaces whatever clip was
		// playing.
		audio.clip = questionSound;
		audio.Play();
	}
	
	void  PlayMemorySound()
	{
		audio.clip = memorySound;
		audio.Play();
	}
	
	void  PlayWindSound()
	{
		audio.clip = windSound;
		audio.Play();
	}
	
	/// <summary>
	/// The memoryTime values 1 to 5 map to 8, 6, 5, 4 and 3 seconds before the text fades; any
	/// other value gives 0, which leaves the timer off.
	/// </summary>
	float  GetMemoryTime(int index)
	{
		switch (index)
		{
		case 1: return (8);
		case 2: return (6);
		case 3: return (5);
		case 4: return (4);
		case 5: return (3);
		}
		return (0);
	}
	
	/// <summary>
	/// The flyTime values 1 to 5 map to 6, 4, 3, 2 and 1 seconds before the wind; any other value
	/// gives 0.
	/// </summary>
	float GetWindTime(int index)
	{
		switch (index)
		{
		case 1: return (6);
		case 2: return (4);
		case 3: return (3);
		case 4: return (2);
		case 5: return (1);
		}
		return (0);
	}
	
	IEnumerator CompleteQuestionCoroutine(bool correct)
	{
		// The question is marked done before the wait, so pops during the one-second pause are
		// ignored. On success the correct count rises before LoadNextQuestion reads it, and
		// MoveNextStep runs after the next question loads.
		isQuestionCompleted = true;
		if (correct)
		{
			game.progress.IncrementCorrectCount();
			game.PlayAnimalAnimations(correct);
			FlyoutAllBalloons();
			yield return new WaitForSeconds(1.0f);
			LoadNextQuestion();
			game.progress.MoveNextStep();
		}
		else
		{
			// On this path the remaining balloons pop, and the progress step is not advanced.
			game.PlayAnimalAnimations(correct);
			PopAllBalloons();
			yield return new WaitForSeconds(1.0f);
			LoadNextQuestion();
		}
	}
	
	void  CompleteLevel()
	{
		int correctCount = game.progress.GetCorrectCount();
		// Passing requires at least successLimit correct answers.
		if (correctCount >= level.successLimit)
		{
			CompleteSuccessfulLevel(correctCount);
		}
		else
		{
			ScreenController.ShowFailureScreen();
		}
	}
	
	void  CompleteSuccessfulLevel(int correctCount)
	{
		// This stays null when the level has no entry in MissionManager.missions; the awards are
		// still worked out and shown.
		Mission mission = null;
		
		// Update mission accomplishments
		if (MissionManager.missions.ContainsKey(level.levelId))
		{
			mission = MissionManager.missions[level.levelId];
			mission.completed = true;
		}
		
		// Flawless means every question was answered correctly, on time means the timer read no
		// more than awardTime, and domination needs both. Mission flags are only ever set to true
		// here, so an award earned earlier survives a weaker replay.
		bool isFlawless = false;
		bool isOnTime = false;
		bool isDomination = false;
		
		LevelManager.UnlockNextLevel();
		
		// Check flawless
		if (correctCount == level.items.Count)
		{
			isFlawless = true;
			if (mission != null)
				mission.flawless = true;
		}
		
		// Check ontime
		if (game.progress.GetTimerTime() <= level.awardTime)
		{
			isOnTime = true;
			if (mission != null)
				mission.ontime = true;
		}
		
		// Check domination
		if (isFlawless && isOnTime)
		{
			isDomination = true;
			if (mission != null)
				mission.domination = true;
		}

		// Save mission accomplishment
		if (mission != null)
			MissionManager.SaveMissions();
		
		ScreenController.ShowSuccessScreen(isFlawless, isOnTime, isDomination);
	}
	
	public override void  OnShowScreen()
	{
		// Disabled modes ignore screen events, so only the active mode reacts.
		if (!enabled)
			return;
		
		// The first call moves currentQuestion from -1 to 0, and MoveNextStep then brings the
		// ladybug onto the first dot.
		LoadNextQuestion();
		game.progress.MoveNextStep();
		
		game.progress.StartTimer();
	}
	
	public override void  OnHideScreenPart1()
	{
		if (!enabled)
			return;
		
		game.sky.Restore();
		// Setting this flag stops the timers and ignores pops while the balloons fly out.
		isQuestionCompleted = true;
		FlyoutAllBalloons();
	}
	
	public override void OnHideScreenPart2()
	{
		if (!enabled)
			return;
		
		game.pad.SetText(string.Empty);
		game.progress.StopTimer();
	}
	
	public override void ShowLevel(Level level)
	{
		// The shuffles reorder the level's own lists in place; no question is loaded here, only
		// currentQuestion and the progress bar are reset.
		this.level = level;
		colors.Reset();

		if (level.shuffle)
			Utils.Shuffle(level.items);
		foreach (var question in level.items)
		{
			if (question.shuffle)
			{
				Utils.Shuffle(question.subitems);
			}
		}

		currentQuestion = -1;
		game.progress.Initialize(level.items.Count, level.successLimit, level.awardTime);
		game.ResetIdleTime();
	}
	
	public override void RestartLevel()
	{
		// LoadNextQuestion continues from currentQuestion, so the restart begins at question 0
		// only if ShowLevel has reset it beforehand.
		ResetAllBalloons();
		LoadNextQuestion();
		game.progress.MoveNextStep();
		game.progress.StartTimer();
	}
}
