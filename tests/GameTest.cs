using System.IO;
using UnityEngine;

// Starts the game as the start does, on a saved-data file of the test's own, and plays it with typed commands.
public abstract class GameTest : System.IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts with no saved data.
	/// </summary>
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "chickclinic-tests", Path.GetRandomFileName() + ".json");

	protected GameTest()
	{
		Game.Start(prefs);
		// The seed is set after Start, so play from here follows it whatever Start drew.
		// CHICKCLINIC_SEED overrides the default of 1.
		Random.InitState(seed);
	}

	static readonly int seed = int.Parse(System.Environment.GetEnvironmentVariable("CHICKCLINIC_SEED") ?? "1");

	// No script may have failed in the test's frames.
	public void Dispose()
	{
		Xunit.Assert.Empty(EngineHost.errors);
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
			// Only active objects on screen count, and the last match wins. This returns null when
			// no match is found.
			if (go.name == name && text != null && go.activeInHierarchy && Game.OnScreen(go)) found = Game.Plain(text.Text);
		}
		return found;
	}

	protected static AudioSource Speaker(string name)
	{
		return GameObject.Find(name).audio;
	}

	/// <summary>
	/// SetHiScoresData writes under the current mode, so the mode is switched for the call and then
	/// put back.
	/// </summary>
	protected static void EnterHiScore(GameInfo.GameModes mode, string name, int score)
	{
		GameInfo.GameModes current = GameInfo.gameMode;
		GameInfo.gameMode = mode;
		GameInfo.playerName = name;
		GameInfo.currentScore = score;
		EncryptedPlayerPrefs.SetHiScoresData();
		GameInfo.gameMode = current;
	}

	// From the main menu to play in a new game of that mode, through its help pages when they come.
	protected static void NewGame(string modeButton)
	{
		Run("tap BtnGameSelect", "tap " + modeButton, "tap BtnNewGame");
		// Help pages come up only sometimes, so they are closed only when shown.
		if (GameInfo.gameStatus == GameInfo.GameStatus.help) Run("tap BtnClose");
		WaitFor(GameInfo.GameStatus.play);
	}

	protected static void WaitFor(GameInfo.GameStatus status)
	{
		// This waits at most 1000 steps of 0.1 s, which is 100 s of game time, before the assert
		// fails.
		for (int i = 0; i < 1000 && GameInfo.gameStatus != status; i++) Run("wait 0.1");
		Xunit.Assert.Equal(status, GameInfo.gameStatus);
	}

	protected static EggController Egg(int row, int col)
	{
		GameObject go = GameInfo.shellBox[row, col];
		// An empty nest gives null.
		return go == null ? null : go.GetComponent(typeof(EggController)) as EggController;
	}

	protected static PackedSprite Face(int row, int col)
	{
		return GameInfo.shellBox[row, col].GetComponent(typeof(PackedSprite)) as PackedSprite;
	}

	// Lays out a known board by setting the models of the dealt eggs; '.' leaves a cell as it is.
	protected static void Layout(params string[] rows)
	{
		for (int row = 0; row < rows.Length; row++)
		{
			for (int col = 0; col < rows[row].Length; col++)
			{
				// A digit character minus '0' gives the model; for example '6' gives 6. Empty
				// nests are skipped.
				if (rows[row][col] != '.' && Egg(row, col) != null) Egg(row, col).model = rows[row][col] - '0';
			}
		}
	}

	// A board with no two neighbours alike, whatever nest is empty.
	protected static void LayoutWithoutPairs()
	{
		for (int row = 0; row < 6; row++)
		{
			for (int col = 0; col < 6; col++)
			{
				// Side neighbours differ by 1 and vertical ones by 2, neither of which is 0 mod 5.
				// For example, (0,0)=1, (0,1)=2, (1,0)=3.
				if (Egg(row, col) != null) Egg(row, col).model = 1 + (col + 2 * row) % 5;
			}
		}
	}

	// Holding as many golden eggs as limitItems, no more golden eggs come.
	protected static void HoldGoldenEggs(int count)
	{
		GameInfo.itemCount = count;
	}

	// Drawn-Up: draws through the first three eggs of the top row, made alike.
	protected static void ClearTopRow()
	{
		Layout("666");
		Run("drag 0,0 0,1 0,2");
	}

	protected static int EggCount()
	{
		int count = 0;
		foreach (GameObject go in GameInfo.shellBox) if (go != null) count++;
		return count;
	}

	protected static int CountOf(string name)
	{
		int count = 0;
		foreach (GameObject go in EngineHost.Objects()) if (go.name == name) count++;
		return count;
	}
}
