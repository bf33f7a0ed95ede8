/*
 * Plays whole Drawn-Up and Line-Up games through the GameTest helpers and checks the results in
 * GameInfo, scene objects and saved prefs. The static helpers find eggs on the 6x6 grid by status,
 * poll until one appears, force a three-egg match in a row, read a zombie's timer label and jump
 * to a given wave. Each fact calls these helpers after NewGame. GameInfo is static state read by
 * every step, so facts set values such as clearCount, globalTimer or currentWave directly before
 * the action that reads them.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>
	/// Scans row by row from (0,0), so the first match in row-major order wins. With no match, both
	/// outs become -1 and the result is null.
	/// </summary>
	static EggController FindEgg(GameInfo.EggStatus status, out int row, out int col)
	{
		for (row = 0; row < 6; row++)
		{
			for (col = 0; col < 6; col++)
			{
				if (Egg(row, col) != null && Egg(row, col).status == status) return Egg(row, col);
			}
		}
		row = col = -1;
		return null;
	}

	static EggController WaitForEgg(GameInfo.EggStatus status, out int row, out int col)
	{
		EggController egg = null;
		row = col = -1;
		// Polls up to 300 times with a 0.1 wait between scans. The assignment inside the condition
		// ends the loop as soon as FindEgg returns an egg, and its row and col are kept.
		for (int i = 0; i < 300 && (egg = FindEgg(status, out row, out col)) == null; i++) Run("wait 0.1");
		// Fails the test instead of handing a null egg to the caller when none appeared within the
		// polling window.
		Assert.NotNull(egg);
		return egg;
	}

	// Drawn-Up: draws from the egg at (row, col) through two neighbours in its row, all made alike.
	static void DrawFrom(int row, int col, bool settle = true)
	{
		// Steps right for columns 0 to 3 and left for 4 and 5, so both neighbours stay within the
		// six columns. For example, col 4 gives cells 4, 3 and 2.
		int step = col <= 3 ? 1 : -1;
		Egg(row, col).model = 6;
		Egg(row, col + step).model = 6;
		Egg(row, col + 2 * step).model = 6;
		// Builds the space-separated "row,col" triple used by both the drag command and
		// Game.Cells, e.g. "2,4 2,3 2,2".
		string cells = row + "," + col + " " + row + "," + (col + step) + " " + row + "," + (col + 2 * step);
		if (settle)
		{
			Run("drag " + cells);
			return;
		}
		// Without settle, the stroke is fed directly and only 9 frames run, so the caller checks
		// the state a fixed few frames after the stroke, as the zombie test does with score and
		// message.
		Game.Stroke(Game.Cells(cells));
		EngineHost.RunFrames(9);
	}

	static string ZombieTimerText(EggController zombie)
	{
		// Only a direct child of the zombie that carries a SpriteText counts. Its Text is
		// returned, or null when there is no such child.
		foreach (GameObject go in EngineHost.Objects())
		{
			if (go.transform.parent == zombie.transform && go.GetComponent(typeof(SpriteText)) != null) return (go.GetComponent(typeof(SpriteText)) as SpriteText).Text;
		}
		return null;
	}

	// Clears the last line of the wave before that one.
	static void ReachWave(int wave)
	{
		// One wave lower and one clear short of waveCutline lets the single ClearTopRow cross the
		// cutline.
		GameInfo.currentWave = wave - 1;
		GameInfo.clearCount = GameInfo.waveCutline - 1;
		ClearTopRow();
		// Waits at most 100 steps of 0.1 while pauseTime is true, then insists the wave number has
		// moved.
		for (int i = 0; i < 100 && GameInfo.pauseTime; i++) Run("wait 0.1");
		Assert.Equal(wave, GameInfo.currentWave);
	}

	[Fact]
	public void GoldenEggsComeGoAndPayZombiesDrainTimeAndTheLastGivesABonus()
	{
		NewGame("BtnDrawnUp");
		int row, col;
		EggController golden = WaitForEgg(GameInfo.EggStatus.golden, out row, out col);
		Assert.Equal(1, GameInfo.currentGoldenEggs);
		// After 5.5 of waiting, the untouched golden egg must have turned back to normal.
		Run("wait 5.5");
		Assert.Equal(GameInfo.EggStatus.normal, golden.status);

		WaitForEgg(GameInfo.EggStatus.golden, out row, out col);
		DrawFrom(row, col);
		// 350 is 50 above the 300 that a plain three-egg clear scores in the pause test. A second
		// later, one item is credited and no golden egg or icon remains.
		Assert.Equal(350, GameInfo.currentScore);
		Run("wait 1");
		Assert.Equal(1, GameInfo.itemCount);
		Assert.Equal(0, CountOf("GoldenEggIcon(Clone)"));
		Assert.Null(FindEgg(GameInfo.EggStatus.golden, out row, out col));

		ReachWave(2);
		EggController zombie = WaitForEgg(GameInfo.EggStatus.zombie, out row, out col);
		// Waits until itemTimer drops to 9 or below, so the label must be a single digit in black
		// markup.
		for (int i = 0; i < 200 && zombie.itemTimer > 9f; i++) Run("wait 0.1");
		Assert.Matches("^\\[#000000\\][0-9]$", ZombieTimerText(zombie));
		// Once itemTimer equals -100, one waited second must take more than 1.5 off globalTimer.
		for (int i = 0; i < 200 && zombie.itemTimer != -100; i++) Run("wait 0.1");
		float time = GameInfo.globalTimer;
		Run("wait 1");
		Assert.True(time - GameInfo.globalTimer > 1.5f);

		int score = GameInfo.currentScore;
		FindEgg(GameInfo.EggStatus.zombie, out row, out col);
		DrawFrom(row, col, false);
		// The expected score is the 300 of the draw plus 50 plus the 1,000 bonus that the message
		// reports.
		Assert.Equal(score + 300 + 50 + 1000, GameInfo.currentScore);
		Assert.Equal(0, GameInfo.currentZombieEggs);
		Assert.Equal("zombie clear!\n1,000", TextOf("MsgViewer(Clone)"));
		Run("wait 2");
		Assert.Equal(0, CountOf("MsgViewer(Clone)"));
		Assert.Equal(0, GameInfo.currentMsgViewers);
	}

	[Fact]
	public void NoMoreZombiesComeAtOnceThanTheWaveAllows()
	{
		NewGame("BtnDrawnUp");
		ReachWave(7);
		// At wave 7 the allowed count is 6, yet after wait 12 exactly 5 zombies must be on the
		// board.
		Assert.Equal(6, GameInfo.ZombieEggCount);

		Run("wait 12");
		int zombies = 0;
		foreach (GameObject go in GameInfo.shellBox)
		{
			// Counts zombies directly in shellBox so the tally does not rely on currentZombieEggs,
			// which is then compared with it.
			if (go != null && (go.GetComponent(typeof(EggController)) as EggController).status == GameInfo.EggStatus.zombie) zombies++;
		}
		Assert.Equal(5, zombies);
		Assert.Equal(5, GameInfo.currentZombieEggs);
	}

	[Fact]
	public void ItemsCostTheirPriceAndDoNothingWithoutEnoughGoldenEggs()
	{
		NewGame("BtnDrawnUp");
		// One golden egg short of item 2's price. Tapping the item and a cell must leave useItem
		// at 0, the same egg at (2,2) and the count unchanged.
		HoldGoldenEggs(GameInfo.item_2_Cost - 1);
		GameObject egg = GameInfo.shellBox[2, 2];
		Run("wait 0.5", "tap BtnItem_2", "tap 2 2");
		Assert.Equal(0, GameInfo.useItem);
		Assert.True(egg == GameInfo.shellBox[2, 2]);
		Assert.Equal(GameInfo.item_2_Cost - 1, GameInfo.itemCount);

		HoldGoldenEggs(20);
		// Item 1 costs 1 here (20 to 19) and removes only the tapped egg; the board is back to 36
		// eggs afterwards.
		Run("wait 0.5", "tap BtnItem_1", "tap 2 2", "wait 1");
		Assert.True(egg == null);
		Assert.Equal(19, GameInfo.itemCount);
		Assert.Equal(36, EggCount());

		GameObject[] square = new GameObject[9];
		// Collects the 3x3 square from (2,2) to (4,4), centred on the tapped (3,3). Item 2 costs 3
		// (19 to 16) and clears it without scoring.
		for (int i = 0; i < 9; i++) square[i] = GameInfo.shellBox[2 + i / 3, 2 + i % 3];
		Run("tap BtnItem_2", "tap 3 3", "wait 1");
		Assert.All(square, go => Assert.True(go == null));
		Assert.Equal(16, GameInfo.itemCount);
		Assert.Equal(0, GameInfo.currentScore);

		// Item 3 costs 4 (16 to 12) and lifts globalTimer from 20 to near waveTimer.
		GameInfo.globalTimer = 20f;
		Run("tap BtnItem_3");
		Assert.True(GameInfo.globalTimer > GameInfo.waveTimer - 2f);
		Assert.Equal(12, GameInfo.itemCount);

		ReachWave(2);
		int row, col;
		EggController zombie = WaitForEgg(GameInfo.EggStatus.zombie, out row, out col);
		// Item 4 costs 5 (12 to 7), turns the zombie normal and updates the ItemCount label.
		Run("tap BtnItem_4");
		Assert.Equal(GameInfo.EggStatus.normal, zombie.status);
		Assert.Equal(0, GameInfo.currentZombieEggs);
		Assert.Equal(7, GameInfo.itemCount);
		Assert.Equal("7", TextOf("ItemCount"));
	}

	[Fact]
	public void AfterTheWavesClearsTheNextWaveBeginsAndWhenTimeRunsOutTheGameIsOver()
	{
		NewGame("BtnDrawnUp");
		HoldGoldenEggs(1);
		// Two clears short of the cutline, the first ClearTopRow stays in wave 1 with no
		// WaveCover. The second shows "wave 2", and after wait 3 the counter, clearCount and timer
		// restart.
		GameInfo.clearCount = GameInfo.waveCutline - 2;
		ClearTopRow();
		Assert.Equal(1, GameInfo.currentWave);
		Assert.Null(GameObject.Find("WaveCover(Clone)"));

		GameInfo.globalTimer = 30f;
		ClearTopRow();
		Assert.Equal("wave 2", TextOf("Panel"));
		Run("wait 3");
		Assert.Equal(2, GameInfo.currentWave);
		Assert.Equal("2", TextOf("Wave"));
		Assert.Equal(0, GameInfo.clearCount);
		Assert.True(GameInfo.globalTimer > GameInfo.waveTimer - 2f);

		// Running out of time passes through finish to gameOver. The final 600 is the two 300
		// clears.
		WaitFor(GameInfo.GameStatus.finish);
		Run("wait 0.5");
		Assert.Equal("game over", TextOf("Panel"));
		WaitFor(GameInfo.GameStatus.gameOver);
		Run("wait 0.5");
		Assert.Equal(16f, Game.CameraX);
		Assert.Equal("600", TextOf("Score"));
		Assert.Equal("2", TextOf("Wave"));
		Assert.Null(GameObject.Find("EggContainer"));
	}

	[Fact]
	public void HintsShowTheEggsThatCanBeMatchedAfterAWhileWithoutATouch()
	{
		NewGame("BtnDrawnUp");
		HoldGoldenEggs(1);
		LayoutWithoutPairs();
		Layout(".", ".", ".666");
		// A hint is read as CurAnimIndex 3. The wait stops once the middle of the laid-out 666 run
		// shows it, within 100 steps.
		for (int i = 0; i < 100 && Face(2, 2).CurAnimIndex != 3; i++) Run("wait 0.1");

		// Only the three cells of the run animate, not (0,0) and not the cell just past the run.
		Assert.Equal(new[] { 3, 3, 3 }, new[] { Face(2, 1).CurAnimIndex, Face(2, 2).CurAnimIndex, Face(2, 3).CurAnimIndex });
		Assert.NotEqual(3, Face(0, 0).CurAnimIndex);
		Assert.NotEqual(3, Face(2, 4).CurAnimIndex);
	}

	[Fact]
	public void PauseContinuesMutesAndSavesAGameThatContinueBringsBack()
	{
		NewGame("BtnDrawnUp");
		HoldGoldenEggs(1);
		ClearTopRow();
		// Pausing moves the camera to x 16, and muting stops the game music. Continue restores
		// both.
		Run("tap BtnPause");
		Assert.Equal(GameInfo.GameStatus.pause, GameInfo.gameStatus);
		Assert.Equal(16f, Game.CameraX);
		Run("tap BtnSound");
		Assert.True(GameInfo.muteInGame);
		Assert.Equal("SOUND OFF", TextOf("BtnSound"));
		Assert.False(Speaker("GameBgmSpeaker").isPlaying);
		Run("tap BtnSound", "tap BtnContinue");
		Assert.False(GameInfo.muteInGame);
		Assert.Equal(GameInfo.GameStatus.play, GameInfo.gameStatus);
		Assert.Equal(0f, Game.CameraX);
		Assert.True(Speaker("GameBgmSpeaker").isPlaying);

		// Board text and globalTimer are taken while paused, so quitting and continuing must bring
		// them back exactly.
		Run("tap BtnPause");
		string board = Game.Board();
		float time = GameInfo.globalTimer;
		Run("tap BtnQuit");
		Assert.Equal(GameInfo.GameStatus.gameSelect, GameInfo.gameStatus);
		Assert.Null(GameObject.Find("EggContainer"));

		Run("tap BtnDrawnUp");
		Assert.Equal("[#ffffff]CONTINUE", (GameObject.Find("GameStart(Clone)").GetComponent(typeof(GameStart)) as GameStart).btnContinue.Text);
		Run("tap BtnContinue");
		// A help screen may appear before play; it is closed only if present.
		if (GameInfo.gameStatus == GameInfo.GameStatus.help) Run("tap BtnClose");
		Assert.Equal(time, GameInfo.globalTimer);
		WaitFor(GameInfo.GameStatus.play);
		// Score 300 and clearCount 1 are what the single ClearTopRow left before quitting.
		Assert.Equal(300, GameInfo.currentScore);
		Assert.Equal("300", TextOf("Score"));
		Assert.Equal(1, GameInfo.currentWave);
		Assert.Equal(1, GameInfo.clearCount);
		Assert.Equal(board, Game.Board());
	}

	[Fact]
	public void GameOverRanksTheScoreTakesANameOffersItAtTheNextAndGoesToGameSelect()
	{
		// A prior 5000 entry makes the 600 from two cleared rows rank second.
		EnterHiScore(GameInfo.GameModes.drawnUp, "Old", 5000);
		NewGame("BtnDrawnUp");
		HoldGoldenEggs(1);
		ClearTopRow();
		ClearTopRow();
		WaitFor(GameInfo.GameStatus.gameOver);
		Run("wait 1");
		Assert.Equal("Excellent!!\n Rank # 2", TextOf("RankViewer"));

		Run("type Kim", "tap BtnSubmit", "wait 1");
		Assert.Equal("saved", TextOf("BtnSubmit"));
		// gameMode is set before GetHiScoresData; entries read as name|score|0.
		GameInfo.gameMode = GameInfo.GameModes.drawnUp;
		Assert.Equal(new[] { "Old|5000|0", "Kim|600|0" }, EncryptedPlayerPrefs.GetHiScoresData());

		Run("tap BtnPlayAgain");
		WaitFor(GameInfo.GameStatus.play);
		ClearTopRow();
		WaitFor(GameInfo.GameStatus.gameOver);
		// At the next game over, the saved name is offered in the name field shown by the show
		// command.
		Assert.Contains("\nfield Kim\n", Run("show"));

		Run("tap BtnMainMenu");
		Assert.Equal(GameInfo.GameStatus.gameSelect, GameInfo.gameStatus);
		Assert.Equal(32f, Game.CameraX);
	}

	[Fact]
	public void PlayAgainStartsANewGameAlsoAfterAContinuedOne()
	{
		NewGame("BtnLineUp");
		// Quitting and continuing a fresh Line-Up game makes it a continued one, so newGame is
		// false.
		Run("tap BtnPause", "tap BtnQuit", "tap BtnLineUp", "tap BtnContinue");
		if (GameInfo.gameStatus == GameInfo.GameStatus.help) Run("tap BtnClose");
		WaitFor(GameInfo.GameStatus.play);
		Assert.False(GameInfo.newGame);
		WaitFor(GameInfo.GameStatus.gameOver);
		// By game over its save is gone and no submit button text exists.
		Assert.False(EncryptedPlayerPrefs.FindGameSave());
		Assert.Null(TextOf("BtnSubmit"));

		Run("tap BtnPlayAgain");
		WaitFor(GameInfo.GameStatus.play);
		// Play again starts a new game: 35 eggs, no score and a nearly full timer.
		Assert.True(GameInfo.newGame);
		Assert.Equal(35, EggCount());
		Assert.Equal(0, GameInfo.currentScore);
		Assert.True(GameInfo.globalTimer > GameInfo.waveTimer - 1f);
	}

	[Fact]
	public void DecorRunsWithoutFaultThroughAGame()
	{
		// Decor starting positions on the title screen. Once play begins they shift to 8 and 4.
		Assert.Equal(44f, GameObject.Find("BgFar").transform.position.x);
		Assert.Equal(46f, GameObject.Find("Grass").transform.position.x);
		Run("tap BtnGameSelect", "tap BtnDrawnUp", "wait 6");
		Assert.True(CountOf("FallingLeaf(Clone)") > 0);

		Run("tap BtnNewGame");
		if (GameInfo.gameStatus == GameInfo.GameStatus.help) Run("tap BtnClose");
		WaitFor(GameInfo.GameStatus.play);
		Assert.Equal(8f, GameObject.Find("BgFar").transform.position.x);
		Assert.Equal(4f, GameObject.Find("Grass").transform.position.x);

		HoldGoldenEggs(1);
		Layout("66666");
		// A five-egg stroke is checked 4 frames later for its message, five chicken effects and
		// one golden egg icon. After wait 4, all are gone and 500 points and 2 items are credited.
		Game.Stroke(Game.Cells("0,0 0,1 0,2 0,3 0,4"));
		EngineHost.RunFrames(4);
		Assert.Equal("5 eggs!", TextOf("MsgViewer(Clone)"));
		Assert.Equal(5, CountOf("EggChicken(Clone)"));
		Assert.Equal(1, CountOf("GoldenEggIcon(Clone)"));

		Run("wait 4");
		Assert.Equal(500, GameInfo.currentScore);
		Assert.Equal(2, GameInfo.itemCount);
		Assert.Equal(0, CountOf("EggChicken(Clone)"));
		Assert.Equal(0, CountOf("GoldenEggIcon(Clone)"));
		Assert.Equal(0, CountOf("MsgViewer(Clone)"));
		// Falling leaves must be gone after 5 more of waiting.
		Run("wait 5");
		Assert.Equal(0, CountOf("FallingLeaf(Clone)"));
	}
}
