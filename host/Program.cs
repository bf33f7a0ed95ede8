using System;
using System.IO;
using UnityEngine;

// dotnet run --project host [PREFS_FILE]: starts Chick Clinic at the main menu and plays it from commands on
// standard input, one a line: tap NAME | tap ROW COL | drag ROW,COL ROW,COL ... | back | type TEXT |
// wait SECONDS | show | quit. Saved data goes to PREFS_FILE, else $CHICKCLINIC_PREFS, else the user's data folder.
public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("CHICKCLINIC_PREFS");
		if (string.IsNullOrEmpty(prefs))
		{
			prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ChickClinic", "playerprefs.json");
		}
		Game.Start(prefs);
		Console.Write(Game.Show());
		string line;
		while (!EngineHost.quit && (line = Console.ReadLine()) != null)
		{
			Console.Write(Game.Run(line));
		}
	}
}
