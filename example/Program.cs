using System;
using System.Globalization;
using UnityEngine;

// The start: builds the scene, runs its first frame, then takes one command a line from standard input and
// prints the screen after each.
GameUI_Logic ui = Scene.Build().GetComponent<GameUI_Logic>();
Host.Frame(Scene.FrameTime);
Console.WriteLine(Scene.Describe(ui));
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	Console.WriteLine("> " + line.Trim());
	switch (words[0])
	{
		case "start": ui.OnStart(); break;
		case "continue": ui.OnContinueFromTutorial(); break;
		case "pause": ui.OnPause(); break;
		case "sound": ui.OnSound(); break;
		case "retry": ui.OnRetry(); break;
		case "exit": ui.OnExit(); break;
		case "facebook": ui.OnSubmintScore(); break;
		case "wait":
			float seconds;
			if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				Console.WriteLine("wait takes SECONDS");
				continue;
			}
			for (; seconds > 5; seconds -= 5)
			{
				Scene.Run(5);
				Console.WriteLine("  " + Scene.Hud(ui));
			}
			Scene.Run(seconds);
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			continue;
	}
	Host.Frame(Scene.FrameTime);
	Console.WriteLine(Scene.Describe(ui));
}
