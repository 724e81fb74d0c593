/*
 * Main starts the game with the environment overrides, then passes each line of standard input to
 * Command until input ends. Command splits the line with Words and maps the first word to a Game
 * or EngineHost call. An unknown word or a wrong argument count prints the usage line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The host's part: sets the engine stand-in up, loads TitleScene and reads taps from standard input.
public static class Program
{
	public static int Main (string[] args)
	{
		Game.Start (settings: Settings);
		string line;
		while ((line = Console.ReadLine ()) != null) Command (line);
		return 0;
	}

	// 環境変数: GAME_OFFLINE=1 (ネットにつながらない), GAME_LANGUAGE (端末の言語), GAME_PLATFORM (機種)
	static void Settings ()
	{
		if (Environment.GetEnvironmentVariable ("GAME_OFFLINE") == "1") EngineHost.Reachability = NetworkReachability.NotReachable;
		if (Enum.TryParse (Environment.GetEnvironmentVariable ("GAME_LANGUAGE"), out SystemLanguage l)) EngineHost.Language = l;
		if (Enum.TryParse (Environment.GetEnvironmentVariable ("GAME_PLATFORM"), out RuntimePlatform p)) EngineHost.Platform = p;
	}

	// tap PATH METHOD [ARG] / drag PATH K / touch X Y / wait SECONDS / type TEXT / screen
	public static void Command (string line)
	{
		List<string> w = Words (line);
		if (w.Count == 0) return;
		switch (w[0]) {
		case "tap" when w.Count >= 3: Game.Tap (w[1], w[2], w.Count > 3 ? Arg (w[3]) : null); break;
		case "drag" when w.Count == 3 && int.TryParse (w[2], out int k): Game.Drag (w[1], k); break;
		case "touch" when w.Count == 3 && Num (w[1], out float x) && Num (w[2], out float y): EngineHost.TouchPosition = new Vector3 (x, y, 0f); break;
		case "wait" when w.Count == 2 && Num (w[1], out float seconds): Game.Wait (seconds); break;
		// type takes the rest of the raw line instead of the split words, so spaces and quotes in
		// the text are kept. "type" alone types an empty string.
		case "type": Console.WriteLine (Game.Type (line.Trim ().Substring (4).Trim ()) ? "typed" : "no keyboard is open"); break;
		case "screen": Console.Write (Game.Screen ()); break;
		default: Console.WriteLine ("commands: tap PATH METHOD [ARG] | drag PATH K | touch X Y | wait SECONDS | type TEXT | screen (quote a PATH with spaces; NAME#K picks the K-th child named NAME)"); break;
		}
	}

	// 数でなければ false (コマンドの使い方を出す)
	static bool Num (string s, out float f) => float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

	static object Arg (string s)
	{
		// The order of the checks matters: "5" becomes int 5, "true" becomes a bool, and anything
		// else stays a string.
		if (int.TryParse (s, out int i)) return i;
		if (bool.TryParse (s, out bool b)) return b;
		return s;
	}

	// 空白で区切る: "..." は一語
	static List<string> Words (string line)
	{
		List<string> w = new List<string> ();
		int i = 0;
		while (i < line.Length) {
			if (char.IsWhiteSpace (line[i])) { i++; continue; }
			bool quoted = line[i] == '"';
			if (quoted) i++;
			int start = i;
			while (i < line.Length && (quoted ? line[i] != '"' : !char.IsWhiteSpace (line[i]))) i++;
			w.Add (line.Substring (start, i - start));
			// Steps past the closing quote or the whitespace that ended the word.
			i++;
		}
		return w;
	}
}
