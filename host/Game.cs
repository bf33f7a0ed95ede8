using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

// The player's side of the start: the scene loaded on the stand-in engine, and the typed commands that run
// its frames with the pointer, the back key and the keyboard. Screen points come from the game's own mapping
// (the inverse of GameInfo.GetInputPosition); board cells from beginShell and shellInfo as FindTouchedEgg has them.
public static class Game
{
	/// <summary>
	/// Objects whose x is within 8.5 units of the camera's x count as on screen. With the camera at
	/// 20, an object at 28 is shown and one at 29 is not.
	/// </summary>
	const float reach = 8.5f;
	/// <summary>
	/// At 60 frames a second, Settle runs at least 60 frames (one second) and gives up after 60 *
	/// 30 = 1800 frames (thirty seconds).
	/// </summary>
	const int minFrames = 60;
	const int maxFrames = 60 * 30;
	/// <summary>
	/// Settle may stop only after 15 frames in a row in which Busy was false.
	/// </summary>
	const int quietFrames = 15;

	public static void Start(string prefsPath)
	{
		EngineHost.Reset(typeof(GameInfo).Assembly);
		EngineHost.prefsPath = prefsPath;
		EngineHost.SetScreen(480, 800);
		Scene.Build();
		EngineHost.LoadScene();
		// The loaded scene gets one frame before the first command is read.
		EngineHost.RunFrames(1);
	}

	// Runs one command; returns what it prints, or null.
	public static string Run(string line)
	{
		// The line splits into at most two parts: the command word, and the rest kept whole as its
		// argument. A blank line prints nothing.
		string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return null;
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
		case "tap":
			string[] cell = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Exactly two words are read as ROW COL and parsed as integers, so a name with one
			// space in it cannot be tapped by name.
			Vector3? point = cell.Length == 2 ? Cell(cell[0], cell[1]) : Named(arg);
			if (point == null) return "nothing named " + arg + " on screen\n";
			Tap(point.Value);
			return null;
		case "drag":
			// Stroke presses on the first point, so a drag needs at least one cell.
			Stroke(Cells(arg));
			Settle();
			return null;
		case "back":
			EngineHost.Back();
			EngineHost.RunFrames(1);
			Settle();
			return null;
		case "type":
			UITextField field = OnScreen<UITextField>();
			if (field == null) return "no text field on screen\n";
			field.Text = arg;
			EngineHost.RunFrames(1);
			return null;
		case "wait":
			// The invariant culture reads "0.5" the same whatever the machine's locale is.
			EngineHost.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
			return null;
		case "show":
			return Show();
		case "quit":
			// Setting quit also ends any Settle loop that is still running.
			EngineHost.quit = true;
			return null;
		}
		return "unknown command: " + words[0] + "\n";
	}

	public static void Tap(Vector3 point)
	{
		// Press and release run on separate frames. The screens test GetMouseButtonDown before
		// GetMouseButtonUp in an else-if, so both in one frame would show them only the press.
		EngineHost.Press(point);
		EngineHost.RunFrames(1);
		EngineHost.Release();
		EngineHost.RunFrames(1);
		Settle();
	}

	// The pointer down on the first point, through the others a frame each, and up; the game is not waited for.
	public static void Stroke(List<Vector3> points)
	{
		EngineHost.Press(points[0]);
		EngineHost.RunFrames(1);
		for (int i = 1; i < points.Count; i++)
		{
			EngineHost.Move(points[i]);
			EngineHost.RunFrames(1);
		}
		EngineHost.Release();
		EngineHost.RunFrames(1);
	}

	// Runs the frames that the command needs: at least a second, then until the game has not been on its way
	// somewhere for a quarter of a second.
	static void Settle()
	{
		int quiet = 0;
		for (int i = 0; i < maxFrames && !EngineHost.quit && (i < minFrames || quiet < quietFrames); i++)
		{
			EngineHost.RunFrames(1);
			// One busy frame starts the quiet count again from zero.
			quiet = Busy() ? 0 : quiet + 1;
		}
	}

	// On its way: a screen moving in, or the board clearing; not while the wave cover is on screen to be read.
	static bool Busy()
	{
		GameObject cover = GameObject.Find("WaveCover(Clone)");
		// While the wave cover is in view the game counts as still, so a command returns with the
		// cover there to be read.
		if (cover != null && OnScreen(cover)) return false;
		string status = GameInfo.gameStatus.ToString();
		// These names must match the GameStatus member names exactly. The "go" prefix takes in
		// every go... transition state.
		return status.StartsWith("go") || status == "prosessing" || status == "gameBgmStart" || status == "finish"
			|| GameInfo.movingCamera || (status == "play" && GameInfo.pauseTime && !GameInfo.waveClear);
	}

	public static float CameraX { get { return GameObject.Find("MainCamera").transform.position.x; } }

	// The screen point that GameInfo.GetInputPosition maps onto the input position (x, y).
	public static Vector3 ScreenPoint(float x, float y)
	{
		return new Vector3((GameInfo.input_startX - x) * GameInfo.input_splitX, (y + 0.5f + GameInfo.input_startY) * GameInfo.input_splitY, 0f);
	}

	// "ROW,COL ROW,COL ..." as screen points.
	public static List<Vector3> Cells(string cells)
	{
		List<Vector3> points = new List<Vector3>();
		foreach (string p in cells.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] rc = p.Split(',');
			points.Add(Cell(rc[0], rc[1]).Value);
		}
		return points;
	}

	public static Vector3? Cell(string row, string col)
	{
		int r = int.Parse(row);
		int c = int.Parse(col);
		return ScreenPoint(GameInfo.beginShell.x - GameInfo.shellInfo.width * c, GameInfo.beginShell.y - GameInfo.shellInfo.height * r);
	}

	public static Vector3? Named(string name)
	{
		GameObject found = null;
		foreach (GameObject go in EngineHost.Objects())
		{
			// When several objects share the name, the last one listed wins.
			if (go.name == name && go.activeInHierarchy && OnScreen(go)) found = go;
		}
		if (found == null) return null;
		// The x is taken relative to the camera, as the screens store button x relative to their
		// own root.
		return ScreenPoint(found.transform.position.x - CameraX, found.transform.position.y);
	}

	public static bool OnScreen(GameObject go)
	{
		return Math.Abs(go.transform.position.x - CameraX) <= reach;
	}

	static T OnScreen<T>() where T : Component
	{
		T found = null;
		foreach (GameObject go in EngineHost.Objects())
		{
			T c = go.GetComponent(typeof(T)) as T;
			if (c != null && go.activeInHierarchy && OnScreen(go)) found = c;
		}
		return found;
	}

	// The screen as text: the status, the texts, the text field and the buttons on screen, and during a game the board.
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		text.Append("status ").Append(GameInfo.gameStatus).Append('\n');
		List<string> buttons = new List<string>();
		foreach (GameObject go in EngineHost.Objects())
		{
			if (!go.activeInHierarchy) continue;
			foreach (Component c in go.GetComponents(typeof(Component)))
			{
				SpriteText sprite = c as SpriteText;
				if (sprite != null && OnScreen(go) && sprite.Text.Length > 0)
				{
					text.Append("text ").Append(Plain(sprite.Text).Replace("\n", " / ")).Append('\n');
				}
				UITextField field = c as UITextField;
				if (field != null && OnScreen(go)) text.Append("field ").Append(field.Text).Append('\n');
				foreach (FieldInfo f in c.GetType().GetFields())
				{
					// Any public field of type button_info[] on any component counts, so every
					// screen's buttons array is listed.
					if (f.FieldType != typeof(GameInfo.button_info[])) continue;
					foreach (GameInfo.button_info b in (GameInfo.button_info[])f.GetValue(c))
					{
						// Unity's bool test on b.obj is false for a destroyed object as well as
						// for null.
						if (b.obj && b.obj.activeInHierarchy && OnScreen(b.obj)) buttons.Add(b.obj.name);
					}
				}
			}
		}
		if (buttons.Count > 0) text.Append("buttons ").Append(string.Join(" ", buttons)).Append('\n');
		if (GameInfo.shellBox != null && GameObject.Find("EggContainer") != null) text.Append(Board());
		return text.ToString();
	}

	// A text without its colour codes.
	public static string Plain(string text)
	{
		// Removes the [#rrggbb] colour tags, so "[#fc6c03]Line-Up" becomes "Line-Up".
		return Regex.Replace(text, @"\[#[0-9a-fA-F]{6}\]", string.Empty);
	}

	// 6 rows of 6: egg model 1-6, G golden, Z zombie, . empty nest.
	public static string Board()
	{
		StringBuilder text = new StringBuilder();
		for (int row = 0; row < GameInfo.maxShell.row; row++)
		{
			for (int col = 0; col < GameInfo.maxShell.col; col++)
			{
				char c = '.';
				if (GameInfo.shellBox[row, col])
				{
					EggController egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;
					// Golden is checked before zombie. For other eggs the model number is printed
					// as a digit, so model 3 prints '3'.
					c = egg.status == GameInfo.EggStatus.golden ? 'G' : egg.status == GameInfo.EggStatus.zombie ? 'Z' : (char)('0' + egg.model);
				}
				text.Append(c);
			}
			text.Append('\n');
		}
		return text.ToString();
	}
}
