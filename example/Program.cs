// The start: lays out the scene named as the argument ("Menu" by default), runs its frames, and takes
// one command a line: click NAME, toggle NAME, key KEY, wait SECONDS, quit.
using System;
using System.Globalization;
using UnityEngine;

Host.Start(args.Length > 0 ? args[0] : "Menu");
int printed = 0;
while (true) {
	foreach (string line in Debug.lines.GetRange(printed, Debug.lines.Count - printed))
		Console.WriteLine("log: " + line);
	printed = Debug.lines.Count;
	Console.Write(Host.Screen());
	string command = Engine.QuitRequested ? null : Console.ReadLine();
	if (command == null)
		break;
	string[] words = command.Trim().Split(' ', 2);
	string argument = words.Length > 1 ? words[1] : "";
	try {
		switch (words[0]) {
		case "click": Host.Click(argument); break;
		case "toggle": Host.Toggle(argument); break;
		case "key": Engine.Press(Enum.Parse<KeyCode>(argument, true)); break;
		case "wait": Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
		case "quit": Application.Quit(); break;
		default: Console.WriteLine("commands: click NAME, toggle NAME, key KEY, wait SECONDS, quit"); break;
		}
	} catch (Exception e) {
		Console.WriteLine("error: " + e.Message);
	}
}
