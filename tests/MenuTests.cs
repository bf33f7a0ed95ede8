/*
 * Plays the menus from the main menu on the test host and checks the status, camera position,
 * texts on screen and music. Each screen has its own camera x: 48 for the main menu, 32 for game
 * select, 64 for hi scores and options, and 16 for game start. CameraX therefore shows which
 * screen was reached. TapThenBack and PressBackTwice send the back key while a tap or an earlier
 * back is still being handled, which Run cannot do because it settles each command. Saved data
 * goes in through EnterHiScore, or by starting again on the test's prefs file.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartsAtTheMainMenuWithItsMusic()
	{
		// show lists the status, then the texts, then the buttons on screen, in that order.
		Assert.StartsWith("status mainMenu\ntext Chick Clinic\nbuttons BtnGameSelect BtnHighScore BtnOption BtnMoreGames Hen\n", Run("show"));
		Assert.Equal(48f, Game.CameraX);
		Assert.True(Speaker("MenuBgmSpeaker").isPlaying);
	}

	[Theory]
	[InlineData("BtnGameSelect", GameInfo.GameStatus.gameSelect, 32f)]
	[InlineData("BtnHighScore", GameInfo.GameStatus.hiScores, 64f)]
	[InlineData("BtnOption", GameInfo.GameStatus.options, 64f)]
	public void MainMenuLeadsToAScreenAndBack(string button, GameInfo.GameStatus status, float cameraX)
	{
		Run("tap " + button);
		Assert.Equal(status, GameInfo.gameStatus);
		Assert.Equal(cameraX, Game.CameraX);

		Run("tap BtnMainMenu");
		Assert.Equal(GameInfo.GameStatus.mainMenu, GameInfo.gameStatus);
		Assert.Equal(48f, Game.CameraX);
		Assert.Contains("buttons BtnGameSelect", Run("show"));
	}

	[Theory]
	[InlineData("BtnGameSelect")]
	[InlineData("BtnHighScore")]
	public void BackKeyPressedTwiceLeavesAScreenOnce(string button)
	{
		Run("tap " + button);
		// The second back comes while the first is still being handled; the screen is left only
		// once and only one main menu is built.
		PressBackTwice();
		Assert.Equal(GameInfo.GameStatus.mainMenu, GameInfo.gameStatus);
		Assert.Equal(1, CountOf("MainMenu(Clone)"));
		Assert.Contains("buttons BtnGameSelect", Run("show"));
	}

	[Fact]
	public void TheHenFlapsWhenTapped()
	{
		// The hen is swapped for chicken_flap with a feather effect, and it is back to chicken
		// within two seconds.
		Run("tap Hen");
		Assert.NotNull(GameObject.Find("chicken_flap"));
		Assert.Null(GameObject.Find("chicken"));
		Assert.NotNull(GameObject.Find("FeatherEffect(Clone)"));

		Run("wait 2");
		Assert.Null(GameObject.Find("chicken_flap"));
		Assert.NotNull(GameObject.Find("chicken"));
		Assert.Equal(GameInfo.GameStatus.mainMenu, GameInfo.gameStatus);
	}

	[Fact]
	public void BackKeyAsksToExitNoStaysYesQuits()
	{
		Run("back");
		Assert.Contains("text Quit Chick Clinic?", Run("show"));
		// While the exit question is up, the options button changes nothing.
		Run("tap BtnOption");
		Assert.Equal(GameInfo.GameStatus.mainMenu, GameInfo.gameStatus);

		Run("tap WantToExitNo");
		Assert.Null(GameObject.Find("WantToExit(Clone)"));
		Assert.False(EngineHost.quit);

		// Yes sets EngineHost.quit, which also ends Program's input loop.
		Run("back", "tap WantToExitYes");
		Assert.True(EngineHost.quit);
	}

	[Fact]
	public void BackKeyWhileTheExitPanelComesDownSendsItBackUp()
	{
		// The first back starts the exit panel coming down; the second, three frames later, takes
		// it away again.
		PressBackTwice();
		Assert.Null(GameObject.Find("WantToExit(Clone)"));
		Assert.False(GameInfo.showExit);
	}

	[Fact]
	public void MoreGamesOpensAnAddressAndCloses()
	{
		Run("tap BtnMoreGames");
		Assert.Equal(GameInfo.GameStatus.moreGames, GameInfo.gameStatus);
		Run("tap hoprace");
		// Checks that the one tap opened exactly one address, as recorded in
		// EngineHost.openedUrls.
		Assert.Equal(new[] { "http://itunes.apple.com/us/app/hop-race/id390524604?mt=8/" }, EngineHost.openedUrls.ToArray());

		Run("tap BtnClose");
		Assert.Equal(GameInfo.GameStatus.mainMenu, GameInfo.gameStatus);
		Assert.Null(GameObject.Find("MoreGames(Clone)"));

		Run("tap BtnMoreGames");
		PressBackTwice();
		Assert.Equal(GameInfo.GameStatus.mainMenu, GameInfo.gameStatus);
		Assert.Contains("buttons BtnGameSelect", Run("show"));
		Assert.Equal(1, CountOf("MainMenu(Clone)"));
	}

	// The back key pressed while the tap on that button is still being handled.
	static void TapThenBack(string name)
	{
		// Only two frames run after the release, with no Settle, so the back arrives while the tap
		// is still being handled.
		EngineHost.Press(Game.Named(name).Value);
		EngineHost.RunFrames(1);
		EngineHost.Release();
		EngineHost.RunFrames(1);
		Run("back");
	}

	// The back key pressed a second time while the first press is still being handled.
	static void PressBackTwice()
	{
		// Three frames run without Settle; then comes a back that Run does settle.
		EngineHost.Back();
		EngineHost.RunFrames(3);
		Run("back");
	}

	[Fact]
	public void OptionsTurnMusicAndSoundsOffAndKeepThemForTheNextStart()
	{
		Run("tap BtnOption", "tap BtnMusic", "tap BtnSounds");
		Assert.Equal("Off", TextOf("BtnMusic"));
		Assert.Equal("Off", TextOf("BtnSounds"));
		Assert.False(Speaker("MenuBgmSpeaker").isPlaying);

		Run("tap BtnMusic");
		Assert.Equal("On", TextOf("BtnMusic"));
		Assert.True(Speaker("MenuBgmSpeaker").isPlaying);

		// The music was on, so this tap turns it off. TextOf still finds BtnMusic on screen, so
		// the back in the middle did not leave options.
		TapThenBack("BtnMusic");
		Assert.Equal("Off", TextOf("BtnMusic"));
		Run("tap BtnMainMenu");
		// A new start on the same prefs file reads both settings back.
		Game.Start(prefs);
		Assert.False(Speaker("MenuBgmSpeaker").isPlaying);
		Run("tap BtnOption");
		Assert.Equal("Off", TextOf("BtnMusic"));
		Assert.Equal("Off", TextOf("BtnSounds"));
	}

	[Theory]
	[InlineData("BtnLineUp", "Line-Up", GameInfo.GameModes.lineUp)]
	[InlineData("BtnSwitchUp", "Switch-Up", GameInfo.GameModes.switchUp)]
	[InlineData("BtnDrawnUp", "Drawn-Up", GameInfo.GameModes.drawnUp)]
	public void GameStartShowsTheModeAndItsBestScoreAndCannotContinueWithoutASave(string button, string title, GameInfo.GameModes mode)
	{
		// The better of the two scores is shown, with a thousands comma, next to its name.
		EnterHiScore(mode, "Mina", 1500);
		EnterHiScore(mode, "Bo", 2500);

		Run("tap BtnGameSelect", "tap " + button);
		Assert.Equal(GameInfo.GameStatus.gameStart, GameInfo.gameStatus);
		Assert.Equal(16f, Game.CameraX);
		Assert.Equal(title, TextOf("GameModeTitle"));
		Assert.Equal("2,500", TextOf("HiScore"));
		Assert.Equal("Bo", TextOf("HiScoreName"));

		// With no save for the mode, Continue leaves the screen as it is and builds no board.
		Run("tap BtnContinue");
		Assert.Equal(GameInfo.GameStatus.gameStart, GameInfo.gameStatus);
		Assert.Equal("CONTINUE", TextOf("BtnContinue"));
		Assert.Null(GameObject.Find("EggContainer"));

		// Back twice from game start goes back only as far as game select, which has one
		// GameSelect screen.
		PressBackTwice();
		Assert.Equal(GameInfo.GameStatus.gameSelect, GameInfo.gameStatus);
		Assert.Equal(1, CountOf("GameSelect(Clone)"));
	}

	[Fact]
	public void HelpOpensAndClosesWithoutStartingAGame()
	{
		Run("tap BtnGameSelect", "tap BtnSwitchUp", "tap BtnHelp");
		Assert.Contains("text Switch-Up\ntext Match three eggs", Run("show"));
		// Help opened from its button has no btnShow, and the back key leaves the status at
		// gameStart.
		Assert.Null(GameObject.Find("btnShow"));
		Run("back");
		Assert.Equal(GameInfo.GameStatus.gameStart, GameInfo.gameStatus);

		Run("tap BtnClose");
		Assert.Null(GameObject.Find("HelpSwitch-Up(Clone)"));
		Assert.Equal(GameInfo.GameStatus.gameStart, GameInfo.gameStatus);
		Assert.False(GameInfo.openHelp);
		Assert.Null(GameObject.Find("EggContainer"));
	}

	[Fact]
	public void HiScoresShowEachModesScoresBestFirst()
	{
		EnterHiScore(GameInfo.GameModes.lineUp, "Ann", 300);
		EnterHiScore(GameInfo.GameModes.lineUp, "Cy", 12000);
		EnterHiScore(GameInfo.GameModes.lineUp, "Dee", 4500);
		EnterHiScore(GameInfo.GameModes.drawnUp, "Eli", 700);

		Run("tap BtnHighScore", "tap BtnLineUp");
		// Scores show best first and come only from the chosen mode; rows without a score show
		// '-'.
		Assert.Equal(new[] { "Cy", "Dee", "Ann", "-", "-" }, new[] { TextOf("Row1Name"), TextOf("Row2Name"), TextOf("Row3Name"), TextOf("Row4Name"), TextOf("Row5Name") });
		Assert.Equal(new[] { "12,000", "4,500", "300" }, new[] { TextOf("Row1Score"), TextOf("Row2Score"), TextOf("Row3Score") });

		Run("tap BtnDrawnUp");
		Assert.Equal("Eli", TextOf("Row1Name"));
		Assert.Equal("-", TextOf("Row2Name"));
		Run("tap BtnSwitchUp");
		// Switch-Up has no scores, so even its first row shows '-'.
		Assert.Equal("-", TextOf("Row1Name"));
	}
}
