// The start's scene: what Unity's scene file would hold, built in code. Every object that the scripts'
// fields name, with the components that the scripts look up on it; sprites and clips are named blanks.
using UnityEngine;

/// <summary>
/// Builds every screen and the objects the scripts point at, wiring each field by direct
/// assignment.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The aspect goes only to the camera; all positions are fixed local coordinates.
	/// </summary>
	public static GameObject[] Build(float aspect)
	{
		var camera = Make("camera");
		// Player.Visible reads aspect from Camera.main to find the view's half-width.
		camera.AddComponent<Camera>().aspect = aspect;
		var screens = camera.AddComponent<ScreenController>();
		// The analytics component sits on the camera next to ScreenController, which holds it in a
		// field.
		screens.googleAnalytics = camera.AddComponent<GoogleAnalyticsV3>();

		var sky = Make("sky", null, 0, 0, "sky-light");
		var skyController = sky.AddComponent<SkyController>();
		// The light sprite is the very one the sky starts with, so GoLight restores the first look
		// exactly.
		skyController.lightSprite = sky.GetComponent<SpriteRenderer>().sprite;
		skyController.darkSprite = new Sprite("sky-dark");

		var clouds = Make("clouds");
		// cloud1 keeps its field's default mode; cloud2 moves at half the speed and changes
		// direction instead.
		Make("cloud1", clouds, -4, 4, "cloud").AddComponent<CloudController>().speed = 0.01f;
		var cloud2 = Make("cloud2", clouds, 3, 3.2f, "cloud").AddComponent<CloudController>();
		cloud2.speed = 0.005f;
		cloud2.mode = CloudController.SlideOffScreenMode.ChangeDirection;
		var duck = Make("duck", null, 4, -4.2f, "duck");
		duck.AddComponent<DuckController>();

		// The splash is a plain sprite root with no controller.
		screens.splash = Make("splash", null, 0, 0, "splash");
		screens.homeScreen = Home();
		screens.levelsScreen = Levels();
		screens.gameScreen = Game(sky);
		screens.successScreen = Success();
		screens.failureScreen = Failure();
		screens.aboutScreen = About();
		screens.pauseScreen = Pause();
		screens.tutorialScreen = Tutorial();

		// the camera last: the screens awake and start before ScreenController hides them
		return new[] { sky, clouds, duck, screens.splash, screens.homeScreen, screens.levelsScreen, screens.gameScreen,
			screens.successScreen, screens.failureScreen, screens.aboutScreen, screens.pauseScreen, screens.tutorialScreen, camera };
	}

	/// <summary>
	/// Chained assignments give a screen's controller and its transition the same button objects.
	/// </summary>
	static GameObject Home()
	{
		var home = Make("home");
		var controller = home.AddComponent<HomeController>();
		var transition = home.AddComponent<HomeTransition>();
		controller.playObject = transition.playObject = Button("play", home, 0, -1);
		// about is pinned to the bottom-right edge and mute to the bottom-left.
		controller.aboutObject = transition.aboutObject = Edge(Button("about", home, 7, -4), VerticalEdge.Bottom, HorizontalEdge.Right);
		var mute = controller.muteObject = transition.muteObject = Edge(Button("mute", home, -7, -4), VerticalEdge.Bottom, HorizontalEdge.Left);
		// The icon starts with sound-on; MuteController gets its own separate on and off sprites.
		mute.GetComponent<ButtonController>().iconObject = Make("icon", mute, 0, 0, "sound-on");
		var muteController = mute.AddComponent<MuteController>();
		muteController.enabledSprite = new Sprite("sound-on");
		muteController.disabledSprite = new Sprite("sound-off");
		return home;
	}

	static GameObject Levels()
	{
		var levels = Make("levels");
		var controller = levels.AddComponent<LevelsController>();
		var transition = levels.AddComponent<LevelsTransition>();
		controller.backObject = transition.backObject = Edge(Button("back", levels, -7.5f, 4), VerticalEdge.Top, HorizontalEdge.Left);
		// The pads container has no sprite; LevelsController fills it with pads when the screen is
		// first enabled.
		controller.padsObject = transition.padsObject = Part("pads", levels, 0, 0.5f, null);
		var pager = controller.pagerObject = transition.pagerObject = Part("pager", levels, 0, -3.8f, null);
		var pagerController = pager.AddComponent<PagerController>();
		pagerController.pageObject = Make("page", pager, 0, 0, "page-off");
		pagerController.onSprite = new Sprite("page-on");
		// The off sprite is the same object the page starts with.
		pagerController.offSprite = pagerController.pageObject.GetComponent<SpriteRenderer>().sprite;

		// the prefab of a level's pad: not in the scene
		var pad = Make("pad", null, 0, 0, "levelpad");
		// The ButtonController goes on the prefab, so every cloned pad has the button
		// LevelsController subscribes to.
		pad.AddComponent<ButtonController>();
		controller.levelpadPrefab = pad;
		var levelpad = pad.AddComponent<LevelpadController>();
		levelpad.textObject = Text("number", pad, 0, 0);
		levelpad.lockObject = Make("lock", pad, 0, 0, "lock");
		levelpad.onSprite = new Sprite("star-on");
		levelpad.offSprite = new Sprite("star-off");
		// Three stars at x -0.6, 0 and 0.6, all at y -0.9, below the number.
		for (int i = 0; i < 3; i++)
			levelpad.starsObjects[i] = Make("star" + (i + 1), pad, (i - 1) * 0.6f, -0.9f, "star-off");
		return levels;
	}

	/// <summary>
	/// The sky is passed in so GameController can switch it.
	/// </summary>
	static GameObject Game(GameObject sky)
	{
		var game = Make("game");
		game.AddComponent<AudioSource>();
		var controller = game.AddComponent<GameController>();
		var transition = game.AddComponent<GameTransition>();
		// Three mode components share the game object; normal and avalanche mode also share the
		// same five balloons.
		var normal = game.AddComponent<NormalMode>();
		var avalanche = game.AddComponent<AvalancheMode>();
		game.AddComponent<DragMode>();
		normal.questionSound = new AudioClip("question");
		normal.memorySound = new AudioClip("memory");
		normal.windSound = new AudioClip("wind");

		controller.skyObject = sky;
		for (int i = 0; i < 2; i++)
		{
			// Rabbits start with a renderer but no sprite, the animals' rest state, so Player
			// doesn't list them until an animation sets a sprite.
			var rabbit = Make(i == 0 ? "rabbit-left" : "rabbit-right", game, i == 0 ? -5.5f : 5.5f, -3.6f, null);
			rabbit.AddComponent<SpriteRenderer>();
			var rabbitController = rabbit.AddComponent<RabbitController>();
			rabbitController.normalSprite = new Sprite("rabbit-normal");
			rabbitController.happySprite = new Sprite("rabbit-happy");
			rabbitController.angrySprite = new Sprite("rabbit-angry");
			controller.rabbitsObjects[i] = rabbit;
		}
		// The trees use 300×600 sprites and are pinned to the left and right edges, with y left
		// unchanged.
		var leftTree = transition.leftTreeObject = Edge(Part("left-tree", game, -7.4f, -1, "tree", 300, 600), VerticalEdge.NotModified, HorizontalEdge.Left);
		var rightTree = transition.rightTreeObject = Edge(Part("right-tree", game, 7.4f, -1, "tree", 300, 600), VerticalEdge.NotModified, HorizontalEdge.Right);
		// the owl and the woodpecker sit in the trees, and move with them to the screen's edges
		var owl = controller.owlObject = Make("owl", leftTree, 0.4f, 2.5f, null);
		owl.AddComponent<SpriteRenderer>();
		var owlController = owl.AddComponent<OwlController>();
		owlController.happySprite = new Sprite("owl-happy");
		owlController.angrySprite = new Sprite("owl-angry");
		// Unlike the owl, the woodpecker shows its sprite from the start.
		var woodpecker = controller.woodpeckerObject = Make("woodpecker", rightTree, -0.2f, 1.5f, "woodpecker");
		woodpecker.AddComponent<WoodpeckerController>();
		woodpecker.AddComponent<AudioSource>().clip = new AudioClip("knock");
		// pause is pinned to the top-right corner.
		controller.pauseObject = transition.pauseObject = Edge(Button("pause", game, 8.3f, 4.4f), VerticalEdge.Top, HorizontalEdge.Right);
		var question = controller.questionObject = transition.questionObject = Part("question", game, 0, 3.6f, "question-pad");
		question.AddComponent<QuestionController>().textObject = Text("text", question, 0, 0);

		var progress = controller.progressObject = transition.progressObject = Part("progress", game, 0, -4.7f, null);
		var progressController = progress.AddComponent<ProgressController>();
		progressController.dotObject = Make("dot", progress, -20, 0, "dot");
		progressController.ladybugObject = Make("ladybug", progress, -12, 0, "ladybug");
		progressController.timerObject = Make("timer", progress, 0, -0.25f, "timer");
		progressController.greenSprite = new Sprite("dot-green");
		progressController.orangeSprite = new Sprite("dot-orange");
		progressController.medalSprite = new Sprite("medal");

		// Like the pad, the explosion is a prefab kept out of the returned roots; the balloons
		// only hold a reference to it.
		var explosion = Make("explosion", null, 0, 0, null);
		explosion.AddComponent<SpriteRenderer>();
		// Both arrays are sized to BalloonColor's seven values, and each color's index picks its
		// sprites: 0 is Red, giving balloon-red and explosion-red.
		var explosions = explosion.AddComponent<ExplosionController>().explosions = new Sprite[7];
		var balloons = new Sprite[7];
		for (int i = 0; i < 7; i++)
		{
			var color = ((BalloonColor) i).ToString().ToLower();
			balloons[i] = new Sprite("balloon-" + color, 150, 200);
			explosions[i] = new Sprite("explosion-" + color);
		}
		for (int i = 0; i < 5; i++)
		{
			// All five balloons start at y -8 with the red sprite, sized 150×200 like the sprites
			// they switch to.
			var balloon = Make("balloon" + (i + 1), game, 0, -8, "balloon-red", 150, 200);
			balloon.AddComponent<Collider2D>();
			balloon.AddComponent<AudioSource>();
			var balloonController = balloon.AddComponent<BalloonController>();
			balloonController.textObject = Text("text", balloon, 0, 0.2f);
			// The shadow sits 0.05 right of and 0.05 below the text at (0, 0.2).
			balloonController.shadowObject = Text("shadow", balloon, 0.05f, 0.15f);
			balloonController.popSounds = new[] { new AudioClip("pop1"), new AudioClip("pop2") };
			balloonController.balloons = balloons;
			balloonController.explosionPrefab = explosion;
			normal.balloonsInstances[i] = avalanche.balloonsInstances[i] = balloon;
		}
		return game;
	}

	static GameObject Success()
	{
		var success = Make("success");
		success.AddComponent<AudioSource>();
		var controller = success.AddComponent<SuccessController>();
		var transition = success.AddComponent<SuccessTransition>();
		transition.appearSound = new AudioClip("success");
		var awards = transition.awardsObject = Part("awards", success, 0, 1.5f, null);
		// the buttons come after the game screen's hide (2.4 s), as the failure's face brings them
		awards.GetComponent<ScaleTransition>().showTime = 1.7f;
		// Index order is flawless, on time, domination, the order SetAwards' flags follow.
		controller.awardsObjects[0] = Make("flawless", awards, -3, 0, "award-flawless");
		controller.awardsObjects[1] = Make("ontime", awards, 0, 0, "award-ontime");
		controller.awardsObjects[2] = Make("domination", awards, 3, 0, "award-domination");
		// The three buttons sit at x -3, 0 and 3, below the awards.
		controller.menuObject = transition.menuObject = Button("menu", success, -3, -2.5f);
		controller.replayObject = transition.replayObject = Button("replay", success, 0, -2.5f);
		controller.nextObject = transition.nextObject = Button("next", success, 3, -2.5f);
		return success;
	}

	static GameObject Failure()
	{
		var failure = Make("failure");
		failure.AddComponent<AudioSource>();
		var controller = failure.AddComponent<FailureController>();
		var transition = failure.AddComponent<FailureTransition>();
		transition.appearSound = new AudioClip("failure");
		// The face starts at y -6.5 with a FaceTransition; it is not a Part, so it has no
		// ScaleTransition.
		transition.faceObject = Make("face", failure, 0, -6.5f, "face");
		transition.faceObject.AddComponent<FaceTransition>();
		controller.menuObject = transition.menuObject = Button("menu", failure, -2, -3);
		controller.replayObject = transition.replayObject = Button("replay", failure, 2, -3);
		return failure;
	}

	static GameObject About()
	{
		var about = Make("about");
		var controller = about.AddComponent<AboutController>();
		var transition = about.AddComponent<AboutTransition>();
		controller.backObject = transition.backObject = Edge(Button("back", about, -7.5f, 4), VerticalEdge.Top, HorizontalEdge.Left);
		controller.tvObject = transition.tvObject = Part("tv", about, -4, 1, "tv");
		controller.kinectObject = transition.kinectObject = Part("kinect", about, 0, 1, "kinect");
		controller.padObject = transition.padObject = Part("pad", about, 4, 1, "pad");
		controller.nextObject = transition.nextObject = Edge(Button("next", about, 7.5f, -4), VerticalEdge.Bottom, HorizontalEdge.Right);
		controller.textObject = Text("text", about, 0, -2);
		// Only this text is filled in here; every other Text stays empty, so Player hides it until
		// a script sets it.
		controller.textObject.GetComponent<TextMesh>().text = "Theon: math games for children, on phones, tablets and Kinect";
		return about;
	}

	static GameObject Pause()
	{
		var pause = Make("pause");
		var controller = pause.AddComponent<PauseController>();
		var transition = pause.AddComponent<PauseTransition>();
		controller.resumeObject = transition.resumeObject = Button("resume", pause, -2, 0);
		controller.restartObject = transition.restartObject = Button("restart", pause, 2, 0);
		return pause;
	}

	static GameObject Tutorial()
	{
		var tutorial = Make("tutorial");
		var controller = tutorial.AddComponent<TutorialController>();
		// The hint is one button that both the transition and the controller reference.
		tutorial.AddComponent<TutorialTransition>().hintObject = controller.hintObject = Button("hint", tutorial, 0, 0);
		controller.hints = new Sprite[5];
		for (int i = 0; i < 5; i++)
			controller.hints[i] = new Sprite("hint-" + (TutorialType) i);
		return tutorial;
	}

	/// <summary>
	/// Defaults give a root at the origin with no sprite, 100×100 when a sprite is given.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string sprite = null, float width = 100, float height = 100)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so x and y end up relative to the parent rather
		// than kept as world coordinates.
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		// Without a sprite no renderer is added, so Player never lists such an object.
		if (sprite != null)
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite, width, height);
		return go;
	}

	// A screen's part, which grows in and shrinks out: hidden until its screen's transition shows it, but
	// on home, which the loading shows without its transition
	static GameObject Part(string name, GameObject parent, float x, float y, string sprite, float width = 100, float height = 100)
	{
		var go = Make(name, parent, x, y, sprite, width, height);
		// Parts start at zero scale, hidden even from Player, except under home.
		if (parent.name != "home")
			go.transform.localScale = Vector3.zero;
		var transition = go.AddComponent<ScaleTransition>();
		// Every part grows in and shrinks out in 0.3 s unless changed afterwards, as the success
		// awards are.
		transition.showTime = transition.hideTime = 0.3f;
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		// A button's sprite is named after the button: "play" shows the play sprite.
		var go = Part(name, parent, x, y, name);
		go.AddComponent<ButtonController>();
		return go;
	}

	static GameObject Text(string name, GameObject parent, float x, float y)
	{
		// A bare Renderer plus an empty TextMesh: invisible until its text is set.
		var go = Make(name, parent, x, y);
		go.AddComponent<Renderer>();
		go.AddComponent<TextMesh>();
		return go;
	}

	static GameObject Edge(GameObject go, VerticalEdge vertical, HorizontalEdge horizontal)
	{
		// Returns the same object so the call can wrap Button or Part inline.
		var edge = go.AddComponent<EdgeController>();
		edge.verticalEdge = vertical;
		edge.horizontalEdge = horizontal;
		return go;
	}
}
