using System.IO;
using UnityEngine;

// Starts the game as the start does, on a saved-data file of the test's own, and plays it with typed commands.
public abstract class GameTest
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "chickclinic-tests", Path.GetRandomFileName() + ".json");

	protected GameTest()
	{
		Game.Start(prefs);
	}

	protected static string Run(params string[] lines)
	{
		string output = string.Empty;
		foreach (string line in lines) output += Game.Run(line);
		return output;
	}

	// The text of the on-screen SpriteText on the object of that name, without its colour codes.
	protected static string TextOf(string name)
	{
		string found = null;
		foreach (GameObject go in EngineHost.Objects())
		{
			SpriteText text = go.GetComponent(typeof(SpriteText)) as SpriteText;
			if (go.name == name && text != null && go.activeInHierarchy && System.Math.Abs(go.transform.position.x - Game.CameraX) <= 8.5f)
			{
				found = System.Text.RegularExpressions.Regex.Replace(text.Text, @"\[#[0-9a-fA-F]{6}\]", string.Empty);
			}
		}
		return found;
	}

	protected static AudioSource Speaker(string name)
	{
		return GameObject.Find(name).audio;
	}

	protected static void EnterHiScore(GameInfo.GameModes mode, string name, int score)
	{
		GameInfo.GameModes current = GameInfo.gameMode;
		GameInfo.gameMode = mode;
		GameInfo.playerName = name;
		GameInfo.currentScore = score;
		EncryptedPlayerPrefs.SetHiScoresData();
		GameInfo.gameMode = current;
	}
}
