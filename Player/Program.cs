// The console player: the host's part of the game (Unity's player loop is the stand-in in stubs/).
// Usage: Player.exe [scene] [--frames N] [--input STEPS] [--seed N] [--data DIR] [--assets DIR]
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		var run = new Runner();
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--frames": run.Frames = int.Parse(args[++i]); break;
				case "--input": run.Input = args[++i]; break;
				case "--seed": run.Seed = int.Parse(args[++i]); break;
				case "--data": run.DataDir = args[++i]; break;
				case "--assets": run.AssetsDir = args[++i]; break;
				default:
					if (args[i].StartsWith("--")) { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
					run.Scene = args[i]; break;
			}
		}
		run.Output = Console.WriteLine;
		return run.Run();
	}
}
