// The start: Unity's part and no more. It runs the engine stand-in's frame loop in real time,
// registers the scene table, loads the first scene, and reads the user's actions from standard
// input, one a line, sending each the way NGUI does.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
	const string Usage =
		"commands: click <object>   type <object> <text>   check <object> on|off   print [object]\n" +
		"          find <text>      wait <seconds>         log on|off           key <name>   quit\n" +
		"<object> is a name or a path (a/b/c) of an active object, name@n the n-th (from 0) so named;\n" +
		"print shows objects, their text and [sprite]; key Escape is Android's back key.";

	public static int Main(string[] args)
	{
		string platform = args.Length > 0 ? args[0] : "tablet";
		if (!Scenes.SetPlatform(platform)) {
			Console.Error.WriteLine("usage: Host [phone|tablet|pc]");
			return 2;
		}
		Debug.output = null;
		Engine.sceneLoader = Scenes.Load;
		Application.LoadLevel(Scenes.FirstScene);
		Console.WriteLine("started as " + platform + "; " + Usage);

		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true };
		reader.Start();

		DateTime last = DateTime.UtcNow;
		float waitUntil = 0f;
		int errorsShown = 0;
		while (!Application.quitRequested) {
			DateTime now = DateTime.UtcNow;
			float dt = (float)(now - last).TotalSeconds;
			last = now;
			Engine.Step(Mathf.Clamp(dt, 0.001f, 0.1f));
			// The client's errors and exceptions show even with its log off.
			for (; errorsShown < Debug.errors.Count; errorsShown++) Console.WriteLine("  error: " + Debug.errors[errorsShown]);
			string command;
			if (Time.time >= waitUntil && lines.TryTake(out command)) {
				waitUntil = Commands.Run(command, Time.time);
				if (waitUntil < 0f) break;
			} else if (lines.IsCompleted && Time.time >= waitUntil) {
				break;
			}
			Thread.Sleep(15);
		}
		return 0;
	}
}
