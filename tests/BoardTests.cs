/*
 * Plays each of the three modes on the test host and checks the board they deal and what one move
 * does to it. Each test reaches play through NewGame and holds the golden eggs with
 * HoldGoldenEggs. It then sets egg models with Layout or LayoutWithoutPairs, so it is known before
 * the drag or tap whether the move makes a line. Moves go through Run, which settles the frames,
 * so the checks read GameInfo's board and score once the game has stopped being busy.
 */
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
	[Fact]
	public void NewGameShowsHelpThenReadyThenWaveOneOnAFullBoard()
	{
		// On a fresh prefs file Line-Up's help comes first, so the status is help and the close
		// button reads START.
		Run("tap BtnGameSelect", "tap BtnLineUp", "tap BtnNewGame");
		Assert.Equal(GameInfo.GameStatus.help, GameInfo.gameStatus);
		Assert.Equal("START", TextOf("BtnClose"));
		// The ticked Help_checkbox is kept; the second start below checks that the help no longer
		// appears.
		Run("tap Help_checkbox", "tap BtnClose");
		Assert.Equal("ready", TextOf("Panel"));
		Run("wait 1");
		Assert.Equal("wave 1", TextOf("Panel"));
		WaitFor(GameInfo.GameStatus.play);

		// 35 eggs in 36 nests, with the nest at emptyShell left empty.
		Assert.Equal(35, EggCount());
		Assert.Null(GameInfo.shellBox[GameInfo.emptyShell.row, GameInfo.emptyShell.col]);
		Assert.Equal(36, CountOf("Nest(Clone)"));
		Assert.Equal("1", TextOf("Wave"));
		Assert.Equal("0", TextOf("Score"));

		Game.Start(prefs);
		Run("tap BtnGameSelect", "tap BtnLineUp", "tap BtnNewGame");
		Assert.Null(GameObject.Find("HelpLine-Up(Clone)"));
		WaitFor(GameInfo.GameStatus.play);
		Assert.Equal(35, EggCount());
	}

	[Fact]
	public void DrawnUpClearsALineOfOneKindAndShakesALineOfOthers()
	{
		NewGame("BtnDrawnUp");
		HoldGoldenEggs(1);
		Layout("111234");
		GameObject first = GameInfo.shellBox[0, 0];
		// Three alike eggs in one drag clear: 300 points, the first egg destroyed (so it compares
		// equal to null), three shatter effects, and all 36 nests filled again.
		Run("drag 0,0 0,1 0,2");

		Assert.Equal(300, GameInfo.currentScore);
		Assert.Equal("300", TextOf("Score"));
		Assert.True(first == null);
		Assert.Equal(36, EggCount());
		Assert.Equal(3, CountOf("EggShatter1(Clone)"));
		Assert.Equal(0, GameInfo.drawnUpCount);

		GameObject other = GameInfo.shellBox[0, 3];
		// 2, 3 and 4 are not alike: nothing clears, the egg at (0, 3) stays, and its face plays
		// animation 1.
		Run("drag 0,3 0,4 0,5");
		Assert.Equal(300, GameInfo.currentScore);
		Assert.True(other == GameInfo.shellBox[0, 3]);
		Assert.Equal(1, Face(0, 3).CurAnimIndex);
	}

	[Fact]
	public void SwitchUpClearsASwapThatMakesALineAndSwapsBackOneThatDoesNot()
	{
		NewGame("BtnSwitchUp");
		HoldGoldenEggs(1);
		Layout("112451", "341123", "512345", "234512", "451234", "123451");
		GameObject top = GameInfo.shellBox[0, 2];
		GameObject below = GameInfo.shellBox[1, 2];
		GameObject[] line = { GameInfo.shellBox[0, 0], GameInfo.shellBox[0, 1], below };
		Run("drag 0,2 1,2");

		// The upper egg may itself be cleared after the swap, so either case passes, and the score
		// is only checked as whole hundreds.
		Assert.True(top == null || GameInfo.shellBox[1, 2] == top);
		Assert.All(line, egg => Assert.True(egg == null));
		Assert.True(GameInfo.currentScore >= 100 && GameInfo.currentScore % 100 == 0);
		Assert.Equal(36, EggCount());

		int score = GameInfo.currentScore;
		GameObject a = GameInfo.shellBox[4, 0];
		GameObject b = GameInfo.shellBox[5, 0];
		Layout(".", ".", ".", ".", "4", "1");
		Run("drag 4,0 5,0");
		// A swap that makes no line is sent back: both eggs are in their own cells, a is at its
		// cell's position with z 1, its face shakes and no points are added.
		Assert.True(GameInfo.shellBox[4, 0] == a && GameInfo.shellBox[5, 0] == b);
		Assert.Equal(new Vector3(GameInfo.beginShell.x, GameInfo.beginShell.y - GameInfo.shellInfo.height * 4, 1f), a.transform.position);
		Assert.Equal(1, Face(4, 0).CurAnimIndex);
		Assert.Equal(score, GameInfo.currentScore);
	}

	[Fact]
	public void LineUpCountsNoEmptyNestInALineAfterAGoldenEgg()
	{
		NewGame("BtnLineUp");
		HoldGoldenEggs(1);
		// Each egg gets 1 + (col + 2 * row) % 5; e.g. row 0 reads 1 2 3 4 5 1 and row 1 reads 3 4
		// 5 1 2 3, so side neighbours differ by 1 and upper neighbours by 2.
		LayoutWithoutPairs();
		if (GameInfo.emptyShell.col != 5) Run("tap " + GameInfo.emptyShell.row + " 5");
		LayoutWithoutPairs();
		if (GameInfo.emptyShell.row != 5) Run("tap 5 5");
		LayoutWithoutPairs();
		Egg(4, 5).status = GameInfo.EggStatus.golden;
		Egg(4, 5).itemTimer = 10f;
		Egg(5, 0).model = Egg(5, 1).model;

		// Row 5 slides one cell right, which leaves the empty nest at (5, 0) beside the two alike
		// eggs, now at (5, 1) and (5, 2); a score of 0 shows the nest was not counted into their
		// line.
		Run("tap 5 0");
		Assert.Equal(0, GameInfo.emptyShell.col);
		Assert.Equal(0, GameInfo.currentScore);
		Assert.Equal(35, EggCount());
	}

	[Fact]
	public void LineUpSlidesTowardTheEmptyNestClearsALineAndShakesElsewhere()
	{
		NewGame("BtnLineUp");
		HoldGoldenEggs(1);
		LayoutWithoutPairs();
		int er = GameInfo.emptyShell.row;
		int ec = GameInfo.emptyShell.col;

		// This cell is in neither the empty nest's row nor its column, e.g. (4, 1) for an empty
		// nest at (1, 4), so its egg only shakes.
		Run("tap " + (er + 3) % 6 + " " + (ec + 3) % 6);
		Assert.Equal(1, Face((er + 3) % 6, (ec + 3) % 6).CurAnimIndex);
		Assert.Equal(er, GameInfo.emptyShell.row);
		Assert.Equal(ec, GameInfo.emptyShell.col);

		// far is the row end away from the empty nest; e.g. ec 1 gives far 5 and step 1, and the
		// tap then moves eggs 2 to 5 into cells 1 to 4.
		int far = ec >= 3 ? 0 : 5;
		int step = far > ec ? 1 : -1;
		GameObject[] row = new GameObject[6];
		for (int c = 0; c < 6; c++) row[c] = GameInfo.shellBox[er, c];
		Run("tap " + er + " " + far);
		Assert.Equal(far, GameInfo.emptyShell.col);
		for (int c = ec; c != far; c += step) Assert.True(GameInfo.shellBox[er, c] == row[c + step]);
		Assert.Equal(0, GameInfo.currentScore);

		int next = far == 0 ? 1 : 4;
		// up points into the board, so er + 2 * up stays within 0 to 5.
		int up = er >= 2 ? -1 : 1;
		LayoutWithoutPairs();
		Egg(er, next).model = 6;
		Egg(er + up, far).model = 6;
		Egg(er + 2 * up, far).model = 6;
		// The 6 at next slides into the empty nest at far, under or over the two 6s in that
		// column.
		Run("tap " + er + " " + next);

		Assert.True(GameInfo.currentScore >= 100);
		Assert.Equal(35, EggCount());
		// LayoutWithoutPairs never gives a 6, so a 6 still on the board would be one of the three.
		foreach (GameObject go in GameInfo.shellBox)
		{
			if (go != null) Assert.NotEqual(6, (go.GetComponent(typeof(EggController)) as EggController).model);
		}
	}
}
