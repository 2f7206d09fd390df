// The start: dotnet run --project example [-- --web] [--data DIR], then one command a line.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		int data = Array.IndexOf(args, "--data");
		Game game = new Game(Array.IndexOf(args, "--web") >= 0, data >= 0 && data + 1 < args.Length ? args[data + 1] : Directory.GetCurrentDirectory());
		for (string line; !game.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit"; )
			game.Run(line);
	}
}
