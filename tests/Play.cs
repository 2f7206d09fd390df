/*
 * Wraps Game in static helpers used by every test. Start points console output and errors at a new
 * StringWriter that tests search, and Do passes command strings to Game.Run one by one, in order.
 */
using System.IO;
using UnityEngine;

// Starts the program's game in a fresh data folder and types its commands, as a player would.
public static class Play
{
	public static StringWriter Log;

	public static Game Start(bool web = false, string dataPath = null)
	{
		// A new writer on each Start, so Log holds only the current test's output.
		Log = new StringWriter();
		System.Console.SetOut(Log);
		System.Console.SetError(Log);
		return new Game(web, dataPath ?? Directory.CreateTempSubdirectory("game").FullName);
	}

	public static void Do(this Game game, params string[] commands)
	{
		foreach (string command in commands) game.Run(command);
	}

	public static GameObject Find(string name) { return Game.Find(name); }
	public static int Count(string name) { return System.Linq.Enumerable.Count(PlayerLoop.SceneObjects, o => o.name == name); }
	public static string Saved(string file) { return File.ReadAllText(Path.Combine(Application.dataPath, file)); }
	public static void Write(string file, string text) { File.WriteAllText(Path.Combine(Application.dataPath, file), text); }
}
