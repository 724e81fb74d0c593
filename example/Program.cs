using System;

// The host's part: sets the engine stand-in up, loads TitleScene and reads taps from standard input.
public static class Program
{
	public static int Main (string[] args)
	{
		Console.WriteLine ("TitleScene has no builder yet.");
		return 0;
	}
}
