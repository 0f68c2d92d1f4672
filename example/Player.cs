// The start's player: loads the scene and runs frames on typed commands, one a line, showing what is
// visible as text: each object's path, sprite and text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// Printed for unknown commands and for known ones whose arguments fail the guard; for example,
	/// "swipe up" and "wait" without seconds both end here.
	/// </summary>
	const string Help = "commands: look, click PATH, swipe left|right, key escape, wait SECONDS, send PATH MESSAGE, quit";

	/// <summary>
	/// Builds the scene for the screen's aspect and hands its root objects to the engine.
	/// </summary>
	public static void Start(float aspect)
	{
		Engine.Load(Scene.Build(aspect));
	}

	public static void Execute(string line)
	{
		// Splits on single spaces, so a doubled space leaves an empty word: "click  home/play"
		// gets an empty argument. An empty or blank line trims to "" and does nothing.
		var words = line.Trim().Split(' ');
		var argument = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "":
				break;
			case "look":
				Engine.Print(Look());
				break;
			case "click":
				var target = Find(argument);
				// Short-circuits, so a hidden object is never clicked; a missing object, a hidden
				// one and a refused click all print the same message.
				if (target == null || !Visible(target) || !Engine.Click(target))
					Engine.Print("nothing to click at " + argument);
				break;
			case "swipe" when argument == "left" || argument == "right":
				// The sign carries the direction: left passes -300, right +300.
				Engine.Swipe(argument == "left" ? -300 : 300);
				break;
			case "key" when argument == "escape":
				Engine.PressKey(KeyCode.Escape);
				break;
			case "wait" when words.Length == 2:
				// The invariant culture makes "0.5" always read with a dot; a non-number such as
				// "wait x" makes float.Parse throw out of Execute.
				Engine.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			// Needs exactly a path and a message name; the frame runs even when no object is
			// found.
			case "send" when words.Length == 3:
				var receiver = Find(argument);
				if (receiver == null)
					Engine.Print("no object at " + argument);
				else
					receiver.SendMessage(words[2]);
				Engine.Frame();
				break;
			case "quit":
				// Program's read loop tests this flag before reading each line, so no further
				// commands run.
				Engine.quit = true;
				break;
			default:
				Engine.Print(Help);
				break;
		}
	}

	/// <summary>
	/// Returns the first object whose whole path matches, or null; "home" and "home/play" are
	/// distinct paths.
	/// </summary>
	public static GameObject Find(string path)
	{
		return Objects().Where(o => o.Key == path).Select(o => o.Value).FirstOrDefault();
	}

	// What is visible: active objects in the camera's view, with an enabled renderer that shows a
	// sprite or a text, not shrunk to nothing nor faded out (under 1% opaque).
	public static string Look()
	{
		var lines = new List<string>();
		foreach (var o in Objects().Where(o => Visible(o.Value)))
		{
			var go = o.Value;
			var sprite = go.GetComponent<SpriteRenderer>();
			var text = go.GetComponent<TextMesh>();
			var position = go.transform.position;
			// An object without a SpriteRenderer got past Visible only by having a TextMesh, so
			// text is non-null here.
			var alpha = sprite != null ? sprite.color.a : text.color.a;
			// Sprites print their sprite's name and texts their quoted text, for example:
			// home/play [play] (0.0, -1.0), with " alpha 0.50" added only when alpha is under 1.
			lines.Add(o.Key + (sprite != null ? " [" + sprite.sprite.name + "]" : " \"" + text.text + "\"")
				+ string.Format(CultureInfo.InvariantCulture, " ({0:0.0}, {1:0.0})", position.x, position.y)
				+ (alpha < 1 ? string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", alpha) : ""));
		}
		// Returns an empty string when nothing is visible.
		return string.Join(Environment.NewLine, lines);
	}

	static bool Visible(GameObject go)
	{
		var renderer = go.GetComponent<Renderer>();
		var sprite = go.GetComponent<SpriteRenderer>();
		var text = go.GetComponent<TextMesh>();
		// A Part still at zero scale before its transition fails here on lossyScale.x.
		if (!go.activeInHierarchy || renderer == null || !renderer.enabled || go.transform.lossyScale.x == 0)
			return false;
		// A Renderer with neither a sprite nor a text counts as invisible, and so does a TextMesh
		// whose text is still empty.
		if (sprite != null ? sprite.sprite == null || sprite.color.a < 0.01f : text == null || text.text == "" || text.color.a < 0.01f)
			return false;
		var camera = Camera.main;
		// A text gets zero size, so only its centre has to be inside the view.
		var size = sprite != null ? sprite.sprite.bounds.size * Math.Abs(go.transform.lossyScale.x) : Vector3.zero;
		var position = go.transform.position;
		// The view is measured from the origin: its half-height is orthographicSize and its
		// half-width is that times aspect. With size 5 and 16:9 the half-width is 8.89, so a text
		// at x 9 is outside and one at x 8 is inside.
		return Math.Abs(position.x) - size.x / 2 < camera.orthographicSize * camera.aspect
			&& Math.Abs(position.y) - size.y / 2 < camera.orthographicSize;
	}

	// Each object of the scene under its path; a name that its siblings share gets #2, #3...
	static IEnumerable<KeyValuePair<string, GameObject>> Objects()
	{
		return Paths(Engine.roots.ToList(), "");
	}

	static IEnumerable<KeyValuePair<string, GameObject>> Paths(List<GameObject> siblings, string parentPath)
	{
		// The count is kept per list of siblings, so numbering starts again under each parent.
		var seen = new Dictionary<string, int>();
		foreach (var go in siblings)
		{
			int count;
			// Three siblings named star get the paths star, star#2 and star#3.
			seen[go.name] = count = seen.TryGetValue(go.name, out count) ? count + 1 : 1;
			var path = parentPath + go.name + (count > 1 ? "#" + count : "");
			yield return new KeyValuePair<string, GameObject>(path, go);
			// Depth first, each parent before its children in child order: home, home/play,
			// home/about, home/mute, home/mute/icon.
			var children = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToList();
			foreach (var child in Paths(children, path + "/"))
				yield return child;
		}
	}
}
