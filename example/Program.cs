// The start: does the engine's part for Theon. Options: the screen's aspect (W:H, 16:9 by default), and
// a theon:<level id> link that the Android side was started with. Then commands, one a line: see Player.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		float aspect = 16f / 9f;
		foreach (var arg in args)
		{
			var parts = arg.Split(':');
			if (parts[0] == "theon")
				com.unity3d.player.UnityPlayer.currentActivity.intentData = arg;
			else
				aspect = float.Parse(parts[0], CultureInfo.InvariantCulture) / float.Parse(parts[1], CultureInfo.InvariantCulture);
		}

		Player.Start(aspect);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Player.Execute(line);
	}
}
