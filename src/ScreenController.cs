/*
 * Drives navigation between the game's screens, each of which carries a BaseTransition, and keeps
 * a stack of the screens visited. The static methods find the single instance on the main camera
 * and forward to private methods. Those hide the top screen's transition, show the target's and
 * update the stack, and most of them do nothing while the top screen's inTransition is true. Pause
 * and tutorial overlays are not stacked; they deactivate the game screen and are undone by
 * reactivating it. Startup loads levels locally or from a deep-link URL before the first screen
 * appears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ScreenController : MonoBehaviour
{
	public GoogleAnalyticsV3 googleAnalytics;
	
	public GameObject splash;
	public GameObject homeScreen;
	public GameObject levelsScreen;
	public GameObject gameScreen;
	public GameObject successScreen;
	public GameObject failureScreen;
	public GameObject aboutScreen;
	public GameObject pauseScreen;
	public GameObject tutorialScreen;
	
	private string deepLinkedUrl;
	/// <summary>
	/// The top is the current screen and the bottom is where back navigation stops: home normally,
	/// or game after a deep-linked start.
	/// </summary>
	private Stack<GameObject> screenStack = new Stack<GameObject>();
	
	private static ScreenController instance = null;
	
	private void Awake()
	{
		Application.targetFrameRate = 60;
		
		// Every screen except the two overlays is activated during startup and deactivated again
		// in LoadingCoroutine once loading is over; the splash stays up until then.
		splash.SetActive(true);
		homeScreen.SetActive(true);
		levelsScreen.SetActive(true);
		gameScreen.SetActive(true);
		successScreen.SetActive(true);
		failureScreen.SetActive(true);
		aboutScreen.SetActive(true);
		pauseScreen.SetActive(false);
		tutorialScreen.SetActive(false);
		
		deepLinkedUrl = OSBridge.GetStartupUrl();
		
		googleAnalytics.StartSession();
		
		if (!String.IsNullOrEmpty(deepLinkedUrl))
		{
			screenStack.Push(gameScreen);
		}
		else
		{
			// The first screen is turned on with SetActive rather than Show, so this start is
			// logged here instead of by the home transition.
			ScreenController.TrackScreen("home");
			screenStack.Push(homeScreen);
		}
	}
	
	private void Start()
	{
		LocalizationManager.Init();
		
		StartCoroutine("LoadingCoroutine");
	}
	
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Order matters: while the pause or tutorial is open, the game screen is inactive, so
			// those overlays are reached by the later checks. Back navigation runs only when a
			// screen lies below the top.
			if (gameScreen.activeInHierarchy)
				ShowPause();
			else if (pauseScreen.activeInHierarchy)
				HidePause();
			else if (tutorialScreen.activeInHierarchy)
				HideTutorial();
			else if (screenStack.Count > 1)
				StartCoroutine("ShowPreviousCoroutine");
			else
				Application.Quit();
		}
	}
	
	private IEnumerator LoadingCoroutine()
	{
		if (!String.IsNullOrEmpty(deepLinkedUrl))
		{
			WWW www = LevelManager.LoadRemote(deepLinkedUrl);
			// Resumes once the download has finished.
			yield return www;
			LevelManager.CompleteRemoteLoading(www.text);
		}
		else
		{
			LevelManager.LoadAllLevels();
			MissionManager.LoadMissions();
		}
		
		homeScreen.SetActive(false);
		levelsScreen.SetActive(false);
		gameScreen.SetActive(false);
		successScreen.SetActive(false);
		failureScreen.SetActive(false);
		aboutScreen.SetActive(false);
		pauseScreen.SetActive(false);
		tutorialScreen.SetActive(false);
		
		// A deep link shows the game through its transition; otherwise the first screen is only
		// activated, without its show animation.
		if (!String.IsNullOrEmpty(deepLinkedUrl))
			ShowDeepLinkedGame();
		else
			screenStack.Peek().SetActive(true);
		
		splash.SetActive(false);
	}
	
	private IEnumerator ShowPreviousCoroutine()
	{
		BaseTransition transition = screenStack.Peek().GetComponent<BaseTransition>();
		
		// Needs at least two stack entries, which the Escape path checks first; a call made while
		// the top is animating is dropped.
		if (!transition.inTransition)
		{
			transition.Hide();
			// The new top is shown only after the old one has finished hiding, unlike the other
			// moves, where both overlap.
			yield return new WaitForSeconds(transition.hideTime);

			screenStack.Pop();
			transition = screenStack.Peek().GetComponent<BaseTransition>();
			transition.Show();
		}
	}
	
	private void ShowLevels()
	{
		BaseTransition transition = screenStack.Peek().GetComponent<BaseTransition>();
		
		if (!transition.inTransition)
		{
			transition.Hide();
			transition = levelsScreen.GetComponent<BaseTransition>();
			transition.Show();
			screenStack.Push(levelsScreen);
		}
	}
	
	private void ShowCorrectLevelMode()
	{
		Level level = LevelManager.GetCurrentLevel();
		
		// All three modes sit on the game screen; only the one matching the level's mode is left
		// enabled.
		gameScreen.GetComponent<NormalMode>().enabled = false;
		gameScreen.GetComponent<AvalancheMode>().enabled = false;
		gameScreen.GetComponent<DragMode>().enabled = false;
		
		BaseMode mode = null;
		
		switch (level.mode)
		{
		case LevelMode.Normal: mode = gameScreen.GetComponent<NormalMode>();		break;
		case LevelMode.Avalanche: mode = gameScreen.GetComponent<AvalancheMode>();	break;
		case LevelMode.Drag: mode = gameScreen.GetComponent<DragMode>();			break;
		default: Debug.LogError("Invalid level mode: " + level.mode); break;
		}
		
		mode.enabled = true;
		mode.ShowLevel(level);
	}
	
	private void ShowGame(bool removePreviousScreenFromStack)
	{
		BaseTransition transition = screenStack.Peek().GetComponent<BaseTransition>();
		
		if (!transition.inTransition)
		{
			transition.Hide();
			transition = gameScreen.GetComponent<BaseTransition>();
			transition.Show();
			
			// Replacing the top, as ShowNext and ShowSame do, keeps the stack from growing. A
			// level chosen through ShowLevel keeps the previous screen below the game, so back
			// returns to it.
			if (removePreviousScreenFromStack)
				screenStack.Pop();
			
			screenStack.Push(gameScreen);
			
			ShowCorrectLevelMode();
		}
	}
	
	private void ShowDeepLinkedGame()
	{
		// Nothing is hidden here because no screen has been shown yet, and the game screen is
		// already the only stack entry.
		BaseTransition transition = gameScreen.GetComponent<BaseTransition>();
		transition.Show();
		
		ShowCorrectLevelMode();
	}
	
	private void ShowLevel(int levelIndex)
	{
		if (screenStack.Peek().GetComponent<BaseTransition>().inTransition)
			return;
		
		LevelManager.GotoLevel(levelIndex);
		ShowGame(false);
	}
	
	private void ShowNext()
	{
		if (screenStack.Peek().GetComponent<BaseTransition>().inTransition)
			return;
		
		// A false result means there is no next level, which ends the game on the about screen.
		if (LevelManager.GotoNextLevel())
			ShowGame(true);
		else
			CompleteEntireGame();
	}
	
	private void CompleteEntireGame()
	{
		ShowAbout();
	}
	
	private void ShowSame()
	{
		ShowGame(true);
	}
	
	private void RestartGame()
	{
		// Replays the current level inside the game screen that is already visible; no transition
		// runs and the stack is unchanged.
		BaseTransition transition = screenStack.Peek().GetComponent<BaseTransition>();
		
		if (!transition.inTransition)
		{
			Level level = LevelManager.GetCurrentLevel();
			BaseMode mode = null;
			
			switch (level.mode)
			{
			case LevelMode.Normal: mode = gameScreen.GetComponent<NormalMode>();		break;
			case LevelMode.Avalanche: mode = gameScreen.GetComponent<AvalancheMode>();	break;
			case LevelMode.Drag: mode = gameScreen.GetComponent<DragMode>();			break;
			default: Debug.LogError("Invalid level mode: " + level.mode); break;
			}
			
			mode.ShowLevel(level);
			mode.RestartLevel();
		}
	}
	
	private void ShowEnd(GameObject screen)
	{
		// The top is expected to be the game screen. The game waits 0.8 s before hiding while the
		// end screen starts at once, and the end screen takes the game's stack slot, so back from
		// it returns to the screen below the game.
		GameTransition transition = screenStack.Peek().GetComponent<GameTransition>();
		transition.WaitForProgressbarAndHide();
		
		BaseTransition screenTransition = screen.GetComponent<BaseTransition>();
		screenTransition.Show();
		
		screenStack.Pop();
		screenStack.Push(screen);
	}
	
	private void ShowSuccess(bool flawless, bool ontime, bool domination)
	{
		ShowEnd(successScreen);
		successScreen.SendMessage("SetAwards", new bool[3] { flawless, ontime, domination }, SendMessageOptions.DontRequireReceiver);
	}
	
	private void ShowFailure()
	{
		ShowEnd(failureScreen);
	}
	
	private void ShowAbout()
	{
		BaseTransition transition = screenStack.Peek().GetComponent<BaseTransition>();
		
		if (!transition.inTransition)
		{
			transition.Hide();
			transition = aboutScreen.GetComponent<BaseTransition>();
			transition.Show();
			// Example: [home, levels, success] becomes [home, about], so back from about returns
			// to the bottom screen.
			while (screenStack.Count > 1)
				screenStack.Pop();
			screenStack.Push(aboutScreen);
		}
	}
	
	private void ShowPause()
	{
		BaseTransition transition = screenStack.Peek().GetComponent<BaseTransition>();
		
		if (!transition.inTransition)
		{
			// The pause screen is not pushed, so the game stays on top. Deactivating the game runs
			// GameController.OnDisable, which resets the animal animations.
			pauseScreen.GetComponent<BaseTransition>().Show();
			gameScreen.SetActive(false);
		}
	}
	
	private void HidePause()
	{
		BaseTransition transition = screenStack.Peek().GetComponent<BaseTransition>();
		
		if (!transition.inTransition)
		{
			// Reactivating the game screen runs its OnEnable again, which reattaches the pause
			// button handler.
			gameScreen.SetActive(true);
			pauseScreen.GetComponent<BaseTransition>().Hide();
		}
	}
	
	private void ShowTutorial(TutorialType type)
	{
		tutorialScreen.GetComponent<BaseTransition>().Show();
		tutorialScreen.GetComponent<TutorialController>().ShowTutorial(type);
		gameScreen.SetActive(false);
	}
	
	private void HideTutorial()
	{
		gameScreen.SetActive(true);
		tutorialScreen.GetComponent<BaseTransition>().Hide();
	}
	
	private static ScreenController GetInstance()
	{
		// Looked up lazily and then cached; a ScreenController must sit on the camera tagged as
		// the main camera.
		if (instance == null)
			instance = Camera.main.GetComponent<ScreenController>();
		
		return instance;
	}
	
	public static void TrackScreen(string name)
	{
		GetInstance().googleAnalytics.LogScreen(name);
	}
	
	public static void ShowPreviousScreen()
	{
		GetInstance().StartCoroutine("ShowPreviousCoroutine");
	}
	
	public static void ShowLevelsScreen()
	{
		GetInstance().ShowLevels();
	}
	
	public static void ShowGameScreen(int levelIndex)
	{
		GetInstance().ShowLevel(levelIndex);
	}
	
	public static void ShowNextLevel()
	{
		GetInstance().ShowNext();
	}
	
	public static void ShowSameLevel()
	{
		GetInstance().ShowSame();
	}
	
	public static void RestartLevel()
	{
		GetInstance().RestartGame();
	}
	
	public static void ShowSuccessScreen(bool flawless, bool ontime, bool domination)
	{
		GetInstance().ShowSuccess(flawless, ontime, domination);
	}
	
	public static void ShowFailureScreen()
	{
		GetInstance().ShowFailure();
	}
	
	public static void ShowAboutScreen()
	{
		GetInstance().ShowAbout();
	}
	
	public static void ShowPauseScreen()
	{
		GetInstance().ShowPause();
	}
	
	public static void HidePauseScreen()
	{
		GetInstance().HidePause();
	}
	
	public static bool IsPauseActive()
	{
		return GetInstance().pauseScreen.activeInHierarchy;
	}

	public static void ShowTutorialScreen(TutorialType type)
	{
		GetInstance().ShowTutorial(type);
	}
	
	public static void HideTutorialScreen()
	{
		GetInstance().HideTutorial();
	}
}
