/*
 * Checks EncryptedPlayerPrefs without loading a scene. Each test gets a fresh engine host and a
 * prefs file of its own. Parallel runs are switched off for the whole assembly, because the tests
 * share the static EngineHost and GameInfo state. The game save is written from a hand-built board
 * and read back into saveEggData. The check on stored values is tested by overwriting entries
 * through PlayerPrefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EncryptedPlayerPrefsTests
{
	public EncryptedPlayerPrefsTests()
	{
		EngineHost.Reset(typeof(GameInfo).Assembly);
		EngineHost.prefsPath = Path.Combine(Path.GetTempPath(), "chickclinic-tests", Path.GetRandomFileName() + ".json");
		GameInfo.InitEncryptedPlayerPrefs();
		// No scene is loaded, so the 6 by 6 board size is set by hand.
		GameInfo.maxShell.row = 6;
		GameInfo.maxShell.col = 6;
	}

	[Fact]
	public void GameSaveIsReadBackCellByCellForItsModeOnly()
	{
		GameInfo.gameMode = GameInfo.GameModes.lineUp;
		GameInfo.shellBox = new GameObject[6, 6];
		for (int row = 0; row < 6; row++)
		{
			for (int col = 0; col < 6; col++)
			{
				// (2, 3) gets no egg and stands for the empty nest.
				if (row == 2 && col == 3) continue;
				EggController egg = new GameObject(row + "." + col).AddComponent<EggController>();
				egg.model = 1 + (row + col) % 6;
				egg.timer = row + 0.5f;
				egg.itemTimer = col;
				egg.pupilsTimer = -100;
				egg.yawnTimer = 60;
				GameInfo.shellBox[row, col] = egg.gameObject;
			}
		}
		(GameInfo.shellBox[0, 0].GetComponent(typeof(EggController)) as EggController).status = GameInfo.EggStatus.golden;
		(GameInfo.shellBox[5, 5].GetComponent(typeof(EggController)) as EggController).status = GameInfo.EggStatus.zombie;
		GameInfo.currentScore = 1234;
		GameInfo.currentWave = 3;
		GameInfo.clearCount = 4;
		GameInfo.globalTimer = 41.5f;
		GameInfo.itemCount = 2;
		GameInfo.emptyShell.row = 2;
		GameInfo.emptyShell.col = 3;
		EncryptedPlayerPrefs.SetGameSave();

		GameInfo.gameMode = GameInfo.GameModes.drawnUp;
		// A save is found only in the mode it was made in; in Drawn-Up none is found, and
		// GetGameSave then sets newGame.
		Assert.False(EncryptedPlayerPrefs.FindGameSave());
		GameInfo.newGame = false;
		EncryptedPlayerPrefs.GetGameSave();
		Assert.True(GameInfo.newGame);

		GameInfo.gameMode = GameInfo.GameModes.lineUp;
		GameInfo.newGame = false;
		GameInfo.currentScore = 0;
		GameInfo.emptyShell.row = -1;
		Assert.True(EncryptedPlayerPrefs.FindGameSave());
		EncryptedPlayerPrefs.GetGameSave();

		Assert.False(GameInfo.newGame);
		Assert.Equal(1234, GameInfo.currentScore);
		Assert.Equal(3, GameInfo.currentWave);
		Assert.Equal(4, GameInfo.clearCount);
		Assert.Equal(41.5f, GameInfo.globalTimer);
		Assert.Equal(2, GameInfo.itemCount);
		Assert.Equal(2, GameInfo.emptyShell.row);
		Assert.Equal(3, GameInfo.emptyShell.col);
		// Each cell reads back as model|status|timer|itemTimer|pupilsTimer|yawnTimer; e.g. (2, 2)
		// has model 1 + 4 % 6 = 5, timer 2.5 and itemTimer 2.
		Assert.Equal("1|golden|0.5|0|-100|60", GameInfo.saveEggData[0, 0]);
		Assert.Equal("5|normal|2.5|2|-100|60", GameInfo.saveEggData[2, 2]);
		Assert.Equal("5|zombie|5.5|5|-100|60", GameInfo.saveEggData[5, 5]);
		Assert.Equal(string.Empty, GameInfo.saveEggData[2, 3]);

		EncryptedPlayerPrefs.DeleteGameSave();
		Assert.False(EncryptedPlayerPrefs.FindGameSave());
	}

	[Fact]
	public void AValueChangedBehindTheCheckReadsAsNotSaved()
	{
		GameInfo.gameMode = GameInfo.GameModes.lineUp;
		GameInfo.currentScore = 300;
		GameInfo.playerName = "Jo";
		EncryptedPlayerPrefs.SetHiScoresData();
		GameInfo.musicOn = false;
		GameInfo.showHelpSwitchUp = false;
		EncryptedPlayerPrefs.SetMyGameData();
		GameInfo.showHelpSwitchUp = true;

		// These two values are written without going through EncryptedPlayerPrefs.
		PlayerPrefs.SetString("hiScores1", "Jo|999999|0");
		PlayerPrefs.SetString("myGameData2", bool.FalseString + " ");

		// The altered entries read as never saved: there are no hi scores, and musicOn is true
		// although false was saved. showHelpSwitchUp comes back as its saved false, and the name
		// stays.
		Assert.Empty(EncryptedPlayerPrefs.GetHiScoresData());
		EncryptedPlayerPrefs.GetMyGameData();
		Assert.True(GameInfo.musicOn);
		Assert.False(GameInfo.showHelpSwitchUp);
		Assert.True(GameInfo.showHelpLineUp);
		Assert.Equal("Jo", GameInfo.playerName);
	}
}
