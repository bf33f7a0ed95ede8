/*
 * Builds the scene graph the game scripts expect before anything runs. Build makes the camera over
 * the main menu, six speakers, the backgrounds, and a GameEngine whose fields hold every screen,
 * game mode, egg and effect as prefabs, then builds one live main menu. Each prefab is marked
 * through EngineHost.MarkPrefab as soon as it is built, so the host only ever clones it. Every
 * screen root sits at its own x, and buttons and texts take offsets from that x through ScreenX.
 * The screens therefore lie side by side: the game at x 0, help pages at 7, and the rest at 16,
 * 32, 48 and 64.
 */
using System;
using UnityEngine;

// The scene that Unity would load: the camera, the speakers, the backgrounds, the GameEngine object with
// every prefab wired into its fields, and the main menu on screen. Only what the scripts look up or bind;
// the art is blank placeholders. Each screen stands where GameEngine's camera shows it.
public static class Scene
{
	/// <summary>
	/// Screen x places, 16 apart; the camera starts over mainMenuX. helpMarginX is how far left of
	/// gameStartX a help page's root stands (see Help and ScreenX).
	/// </summary>
	const float mainMenuX = 48f;
	const float gameSelectX = 32f;
	const float gameStartX = 16f;
	const float optionsX = 64f;
	const float helpMarginX = 9f;

	public static void Build()
	{
		// Obj always puts z at 0, so the next line moves the camera back to z -10 while keeping
		// its x and y.
		GameObject camera = Obj("MainCamera", null, mainMenuX, 0f);
		camera.transform.position = new Vector3(mainMenuX, 0f, -10f);
		// Looping speakers get a 60-second clip so they can report isPlaying. The three one-shot
		// speakers get no clip here, and an AudioSource without a clip never reports playing.
		Speaker("mainSpeaker", false);
		Speaker("mainSpeaker2", false);
		Speaker("mainSpeaker3", false);
		Speaker("MenuBgmSpeaker", true);
		Speaker("GameBgmSpeaker", true);
		Speaker("NoiseSpeaker", true);

		// The grass is placed below the screens at y -11. Its maxLeft and maxRight are the same 60
		// and 4 as the BgNear background below.
		BGController grass = Obj("Grass", null, 0f, -11f).AddComponent<BGController>();
		grass.rule = BGController.Rules.grass;
		grass.maxLeft = 60f;
		grass.maxRight = 4f;
		Obj("GameCenter", null, 0f, 0f).AddComponent<GameCenterController>();

		GameEngine engine = Obj("GameEngine", null, 0f, 0f).AddComponent<GameEngine>();
		// Each background starts at its right value (BgFar at x 8, BgNear at x 4), with left and
		// right stored as given.
		engine.backgrouds = new GameEngine.backgroud_info[] { Background("BgFar", 56f, 8f), Background("BgNear", 60f, 4f) };
		engine.fluffySmoke = Obj("FluffySmoke", null, mainMenuX, -9f);
		// There are 22 half-second effect clips named clip0 to clip21, and three 60-second tracks
		// named bgm0 to bgm2.
		engine.audioClips = Clips("clip", 22, 0.5f);
		engine.bgms = Clips("bgm", 3, 60f);

		// One falling-leaf prefab is shared by the game start, pause and game over screens. One
		// want-to-exit prefab and one feather prefab are shared by both main menus.
		GameObject fallingLeaf = Prefab(Obj("FallingLeaf", null, gameStartX, 14f, typeof(FallingLeaf)));
		GameObject featherEffect = Prefab(Obj("FeatherEffect", null, mainMenuX, -6f));
		GameObject wantToExit = Prefab(WantToExit());
		engine.mainMenu = Prefab(MainMenu(wantToExit, featherEffect));
		engine.moreGames = Prefab(MoreGames());
		engine.gameSelect = Prefab(GameSelect());
		engine.gameStart = Prefab(GameStart(fallingLeaf));
		// The help pages are listed in the same order as gameModes below: Line-Up, Switch-Up,
		// Drawn-Up.
		engine.helpPages = new GameObject[] { Prefab(Help("Line-Up")), Prefab(Help("Switch-Up")), Prefab(Help("Drawn-Up")) };
		engine.options = Prefab(Options());
		engine.hiScores = Prefab(HiScores());
		engine.pauseMenu = Prefab(PauseMenu(fallingLeaf));
		engine.gameOver = Prefab(GameOver(fallingLeaf));
		engine.waveCover = Prefab(WaveCover());

		GameObject msgViewer = Prefab(MsgViewer());
		// All three modes get the same message viewer prefab.
		engine.gameModes = new GameObject[] {
			Prefab(GameMode("GameLineUp", typeof(GameLineUp), msgViewer)),
			Prefab(GameMode("GameSwitchUp", typeof(GameSwitchUp), msgViewer)),
			Prefab(GameMode("GameDrawnUp", typeof(GameDrawnUp), msgViewer)) };
		(engine.gameModes[1].GetComponent(typeof(GameSwitchUp)) as GameSwitchUp).selectMark = Prefab(Obj("SelectMark", null, 0f, 0f, typeof(GameSwitchUp_Mark)));
		// The drawn mark gets its lightning bolt child before it is marked as a prefab, so the
		// bolt is copied with it into every clone.
		GameObject drawnMark = Obj("DrawnMark", null, 0f, 0f, typeof(GameDrawnUp_Mark));
		(drawnMark.GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark).lightningBolt = Obj("LightningBolt", drawnMark.transform, 0f, 0f).AddComponent<LightningBolt>();
		(engine.gameModes[2].GetComponent(typeof(GameDrawnUp)) as GameDrawnUp).selectMark = Prefab(drawnMark);

		GameObject eggPupils = Prefab(Obj("EggPupils", null, 0f, 0f));
		GameObject eggAccessory = Prefab(Obj("EggAccessory", null, 0f, 0f, typeof(PackedSprite)));
		GameObject zombieTimer = Prefab(Obj("ZombieTimer", null, 0f, 0f, typeof(SpriteText)));
		// There are six egg models, numbered 1 to 6, and index i holds model i + 1. Each model has
		// an entry in eggs and in eggs_58, built the same way under different names, plus a
		// shatter object at the same index.
		engine.eggs = new GameObject[6];
		engine.eggs_58 = new GameObject[6];
		engine.eggShatters = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			engine.eggs[i] = Prefab(Egg("Egg" + (i + 1), i + 1, eggPupils, eggAccessory, zombieTimer));
			engine.eggs_58[i] = Prefab(Egg("Egg58_" + (i + 1), i + 1, eggPupils, eggAccessory, zombieTimer));
			engine.eggShatters[i] = Prefab(Obj("EggShatter" + (i + 1), null, 0f, 0f));
		}
		engine.nest = Prefab(Obj("Nest", null, 0f, 0f));
		engine.eggChicken = Prefab(Obj("EggChicken", null, 0f, 0f, typeof(ChicksController), typeof(PackedSprite)));
		engine.goldenEggIcon = Prefab(Obj("GoldenEggIcon", null, 0f, 0f, typeof(GoldenEggController), typeof(AudioSource)));
		// Smoke effects are named from 0 (SmokeEffect0 to SmokeEffect2), unlike the eggs, which
		// are named from 1.
		engine.smokeEffect = new GameObject[3];
		for (int i = 0; i < 3; i++) engine.smokeEffect[i] = Prefab(Obj("SmokeEffect" + i, null, 0f, 0f, typeof(SmokeEffect), typeof(AudioSource)));
		engine.itemEffect = new GameObject[] {
			Prefab(Obj("ItemEffect1", null, 0f, 0f, typeof(Item_1_Effect))), Prefab(Obj("ItemEffect2", null, 0f, 0f)), Prefab(Obj("ItemEffect3", null, 0f, 0f)) };

		// This second, unmarked main menu is the live one on screen at the start, while
		// engine.mainMenu above stays a prefab. Both hold the same want-to-exit and feather
		// prefabs.
		MainMenu(wantToExit, featherEffect);
	}

	static GameObject MainMenu(GameObject wantToExit, GameObject featherEffect)
	{
		GameObject root = Obj("MainMenu", null, mainMenuX, 0f);
		MainMenu menu = root.AddComponent<MainMenu>();
		Text(root, "Title", 0f, 9f, "[#fc6c03]Chick Clinic");
		// Button order sets the index each button is read by. The Hen at index 4 is 3 by 3, while
		// the others take the default 2 by 1.
		menu.buttons = new GameInfo.button_info[] {
			Button(root, "BtnGameSelect", 3f, 4f), Button(root, "BtnHighScore", -3f, 4f),
			Button(root, "BtnOption", 3f, 0f), Button(root, "BtnMoreGames", -3f, 0f), Button(root, "Hen", 0f, -6f, 3f, 3f) };
		Transform hen = menu.buttons[4].obj.transform;
		// Both chicken sprites sit under the hen button at its own world place (48, -6).
		menu.chicken = Obj("chicken", hen, mainMenuX, -6f).AddComponent<PackedSprite>();
		menu.chicken_flap = Obj("chicken_flap", hen, mainMenuX, -6f).AddComponent<PackedSprite>();
		menu.featherEffect = featherEffect;
		menu.wantToExit = wantToExit;
		return root;
	}

	static GameObject WantToExit()
	{
		GameObject root = Obj("WantToExit", null, mainMenuX, 0f);
		WantToExitControl exit = root.AddComponent<WantToExitControl>();
		// The panel stands at y 13, with its question at 14.5 and its buttons at 12. Their x comes
		// from the WantToExit root at 48, since ScreenX climbs from the panel up to that root.
		exit.panel = Obj("Panel", root.transform, mainMenuX, 13f);
		Text(exit.panel, "Question", 0f, 14.5f, "Quit Chick Clinic?");
		exit.buttons = new GameInfo.button_info[] { Button(exit.panel, "WantToExitYes", 2.5f, 12f), Button(exit.panel, "WantToExitNo", -2.5f, 12f) };
		return root;
	}

	static GameObject MoreGames()
	{
		// The more-games list stands 24 above the main menu. Each row's object and its text share
		// the place 24 plus that row's offset, for example polyhd at y 28.7.
		GameObject root = Obj("MoreGames", null, mainMenuX, 24f);
		MoreGames moreGames = root.AddComponent<MoreGames>();
		string[] rows = { "homepage", "polyhd", "hoprace", "tapcoon", "hungryseal" };
		float[] rowY = { 8.7f, 4.7f, 0.8f, -3.1f, -7.2f };
		for (int i = 0; i < rows.Length; i++)
		{
			Text(Obj(rows[i], root.transform, mainMenuX, 24f + rowY[i]), rows[i] + "Text", 0f, 24f + rowY[i], rows[i]);
		}
		// The close text sits on its own object at y 13.3 (24 - 10.7), and that text is what
		// becomes btnClose.
		moreGames.btnClose = Text(Obj("BtnClose", root.transform, mainMenuX, 24f - 10.7f), "CloseText", 0f, 24f - 10.7f, "[#ffffff]Close");
		return root;
	}

	static GameObject GameSelect()
	{
		GameObject root = Obj("GameSelect", null, gameSelectX, 0f);
		GameSelect select = root.AddComponent<GameSelect>();
		Text(root, "Title", 0f, 9f, "Select a game");
		// Array order is not screen order: BtnDrawnUp comes last, at index 3, though it stands
		// above BtnMainMenu.
		select.buttons = new GameInfo.button_info[] {
			Button(root, "BtnLineUp", 0f, 5f), Button(root, "BtnSwitchUp", 0f, 1.5f),
			Button(root, "BtnMainMenu", 0f, -9f), Button(root, "BtnDrawnUp", 0f, -2f) };
		return root;
	}

	static GameObject GameStart(GameObject fallingLeaf)
	{
		GameObject root = Obj("GameStart", null, gameStartX, 0f);
		GameStart start = root.AddComponent<GameStart>();
		start.buttons = new GameInfo.button_info[] {
			Button(root, "BtnNewGame", 0f, 3f), Button(root, "BtnContinue", 0f, 0f),
			Button(root, "BtnMainMenu", 0f, -9f), Button(root, "BtnHelp", 0f, -3f) };
		// The two-argument Text puts the SpriteText on the button object itself, so these texts
		// share the button's place.
		start.btnNewGame = Text(start.buttons[0].obj, "[#ffffff]NEW GAME");
		start.btnContinue = Text(start.buttons[1].obj, "[#ffffff]CONTINUE");
		start.btnHelp = Text(start.buttons[3].obj, "[#FFFFFF]HELP");
		// The title and the title background start empty at the same place.
		start.gameModeTitle = Text(root, "GameModeTitle", 0f, 9f, string.Empty);
		start.gameModeTitleBg = Text(root, "GameModeTitleBg", 0f, 9f, string.Empty);
		start.hiScore = Text(root, "HiScore", -2f, 6.5f, "-");
		start.hiScoreName = Text(root, "HiScoreName", 2f, 6.5f, "-");
		start.gameCenterLogo = Obj("GameCenterLogo", root.transform, gameStartX, 6.5f);
		start.fallingLeaf = fallingLeaf;
		return root;
	}

	static GameObject Help(string title)
	{
		// The root stands at 16 - 9 = 7 and is turned 90 degrees about z. ScreenX adds the 9 back
		// for a Help root, so the page's texts are laid out from x 16, like the game start screen.
		float screenX = gameStartX - helpMarginX;
		GameObject root = Obj("Help" + title, null, screenX, 0f, typeof(AudioSource));
		root.transform.eulerAngles = new Vector3(0f, 0f, 90f);
		Help help = root.AddComponent<Help>();
		Text(root, "HelpTitle", 0f, 9f, title);
		Text(root, "HelpPage", 0f, 4f, "Match three eggs of a kind or more.");
		// Close and the show toggle are placed by world x directly, not through ScreenX. The
		// checkbox and btnX are both children of btnShow at the same place.
		help.btnClose = Obj("BtnClose", root.transform, gameStartX, -9f);
		Text(help.btnClose, "CLOSE");
		help.btnShow = Obj("btnShow", root.transform, gameStartX, -6f);
		Text(help.btnShow, "don't show again");
		GameObject checkbox = Obj("Help_checkbox", help.btnShow.transform, gameStartX + 3f, -6f);
		help.btnX = Obj("btnX", help.btnShow.transform, gameStartX + 3f, -6f);
		// Built with Info rather than Button because these objects already exist. The close button
		// is 2 by 1 and the checkbox 1 by 1.
		help.buttons = new GameInfo.button_info[] { Info(help.btnClose, 2f, 1f), Info(checkbox, 1f, 1f) };
		return root;
	}

	static GameObject Options()
	{
		GameObject root = Obj("Options", null, optionsX, 0f);
		Options options = root.AddComponent<Options>();
		Text(root, "Title", 0f, 9f, "Options");
		Text(root, "MusicLabel", 4f, 3f, "Music");
		Text(root, "SoundsLabel", 4f, -1f, "Sounds");
		// Index 2 is BtnMainMenu; the music and sounds texts sit on buttons 0 and 1.
		options.buttons = new GameInfo.button_info[] { Button(root, "BtnMusic", -1f, 3f), Button(root, "BtnSounds", -1f, -1f), Button(root, "BtnMainMenu", 0f, -9f) };
		options.btnMusic = Text(options.buttons[0].obj, "[#fc6c03]On");
		options.btnSounds = Text(options.buttons[1].obj, "[#fc6c03]On");
		return root;
	}

	static GameObject HiScores()
	{
		// HiScores shares the x of 64 with Options.
		GameObject root = Obj("HiScores", null, optionsX, 0f);
		HiScores hiScores = root.AddComponent<HiScores>();
		hiScores.buttons = new GameInfo.button_info[] {
			Button(root, "BtnLineUp", 4.5f, 9f, 1.8f, 1f), Button(root, "BtnSwitchUp", 0f, 9f, 1.8f, 1f),
			Button(root, "BtnDrawnUp", -4.5f, 9f, 1.8f, 1f), Button(root, "BtnMainMenu", 0f, -10f) };
		hiScores.btnLineUp = Text(hiScores.buttons[0].obj, "[#ffffff]Line-Up");
		hiScores.btnSwitchUp = Text(hiScores.buttons[1].obj, "[#ffffff]Switch-Up");
		hiScores.btnDrawnUp = Text(hiScores.buttons[2].obj, "[#ffffff]Drawn-Up");
		hiScores.lists = new HiScores.list_info[5];
		// Five list rows stand at y 5, 3, 1, -1 and -3, and the player's own rank row at -6.
		for (int i = 0; i < 5; i++) hiScores.lists[i] = Row(root, "Row" + (i + 1), 5f - 2f * i);
		hiScores.myrank = Row(root, "MyRank", -6f);
		hiScores.gameCenter = Obj("GameCenterTab", root.transform, optionsX, -5.1f);
		return root;
	}

	static HiScores.list_info Row(GameObject root, string name, float y)
	{
		HiScores.list_info row = new HiScores.list_info();
		// Each row has rank, name and score texts at offsets 5, 1 and -4 from the screen's x, all
		// starting as a dash.
		row.rank = Text(root, name + "Rank", 5f, y, "-");
		row.name = Text(root, name + "Name", 1f, y, "-");
		row.score = Text(root, name + "Score", -4f, y, "-");
		return row;
	}

	static GameObject PauseMenu(GameObject fallingLeaf)
	{
		GameObject root = Obj("PauseMenu", null, gameStartX, 0f);
		PauseMenu pause = root.AddComponent<PauseMenu>();
		Text(root, "Title", 0f, 9f, "PAUSE");
		pause.buttons = new GameInfo.button_info[] { Button(root, "BtnContinue", 0f, 3f), Button(root, "BtnQuit", 0f, 0f), Button(root, "BtnSound", 0f, -3f) };
		pause.btnContinue = Text(pause.buttons[0].obj, "[#ffff00]CONTINUE");
		pause.btnQuit = Text(pause.buttons[1].obj, "[#ffff00]SAVE & QUIT");
		pause.btnSound = Text(pause.buttons[2].obj, "[#ffff00]SOUND ON");
		pause.fallingLeaf = fallingLeaf;
		return root;
	}

	static GameObject GameOver(GameObject fallingLeaf)
	{
		GameObject root = Obj("GameOver", null, gameStartX, 0f);
		GameOver over = root.AddComponent<GameOver>();
		Text(root, "Title", 0f, 10f, "GAME OVER");
		Text(root, "ScoreLabel", 4f, 6f, "score");
		Text(root, "WaveLabel", 4f, 4f, "wave");
		over.score = Text(root, "Score", -2f, 6f, string.Empty);
		over.wave = Text(root, "Wave", -2f, 4f, string.Empty);
		over.buttons = new GameInfo.button_info[] { Button(root, "BtnSubmit", -3f, -3f), Button(root, "BtnMainMenu", 3f, -9f), Button(root, "BtnPlayAgain", -3f, -9f) };
		over.btnSubmit = Text(over.buttons[0].obj, "[#ffffff]SUBMIT");
		// The input field is placed by world x (16 + 3 = 19). The rank viewer starts at y 20,
		// above the screen.
		over.input = Obj("Input", root.transform, gameStartX + 3f, -3f).AddComponent<UITextField>();
		over.rankViewer = Obj("RankViewer", root.transform, gameStartX, 20f).transform;
		over.rankText = Text(over.rankViewer.gameObject, string.Empty);
		over.myRank = Obj("MyRank", root.transform, gameStartX, -6f);
		over.myRankText = Text(over.myRank, string.Empty);
		over.fallingLeaf = fallingLeaf;
		return root;
	}

	static GameObject WaveCover()
	{
		// The wave cover sits at the game's own place, x 0, with its panel up at y 13.
		GameObject root = Obj("WaveCover", null, 0f, 0f);
		WaveCover cover = root.AddComponent<WaveCover>();
		cover.panel = Obj("Panel", root.transform, 0f, 13f);
		cover.text = Text(cover.panel, string.Empty);
		return root;
	}

	// A game mode at the game's place (x 0): GameCommon with the mode's script, its buttons and texts, the timer.
	static GameObject GameMode(string name, Type mode, GameObject msgViewer)
	{
		GameObject root = Obj(name, null, 0f, 0f);
		GameCommon common = root.AddComponent<GameCommon>();
		root.AddComponent(mode);
		common.buttons = new GameInfo.button_info[] {
			Button(root, "BtnPause", -6.5f, 10.5f, 1.2f, 1f), Button(root, "BtnItem_1", 6.5f, 10.5f, 1.2f, 1f),
			Button(root, "BtnItem_2", 4f, 10.5f, 1.2f, 1f), Button(root, "BtnItem_3", 1.5f, 10.5f, 1.2f, 1f),
			Button(root, "BtnItem_4", -1f, 10.5f, 1.2f, 1f) };
		// Each PackedSprite goes on the button's own object, so btnPause and btnItem_1 to
		// btnItem_4 belong to the objects at buttons[0] to buttons[4].
		common.btnPause = common.buttons[0].obj.AddComponent<PackedSprite>();
		common.btnItem_1 = common.buttons[1].obj.AddComponent<PackedSprite>();
		common.btnItem_2 = common.buttons[2].obj.AddComponent<PackedSprite>();
		common.btnItem_3 = common.buttons[3].obj.AddComponent<PackedSprite>();
		common.btnItem_4 = common.buttons[4].obj.AddComponent<PackedSprite>();
		Text(root, "ScoreLabel", 5f, 8.5f, "score");
		common.score = Text(root, "Score", 2f, 8.5f, string.Empty);
		Text(root, "WaveLabel", -2f, 8.5f, "wave");
		common.wave = Text(root, "Wave", -4f, 8.5f, string.Empty);
		Text(root, "ItemLabel", -5f, 10.5f, "golden eggs");
		common.itemCount = Text(root, "ItemCount", -7.5f, 10.5f, string.Empty);
		common.msgViewer = msgViewer;
		// The timer and its two bars sit at the bottom, at y -11; the bar is a UISlider.
		GameObject timerObj = Obj("Timer", root.transform, 0f, -11f, typeof(AudioSource));
		Timer timer = timerObj.AddComponent<Timer>();
		timer.timerBar = Obj("TimerBar", timerObj.transform, 0f, -11f).AddComponent<UISlider>();
		timer.warningBar = Obj("WarningBar", timerObj.transform, 0f, -11f);
		return root;
	}

	// MsgViewer2 comes in from x = its own y.
	static GameObject MsgViewer()
	{
		GameObject root = Obj("MsgViewer", null, 25f, 25f, typeof(AudioSource));
		root.AddComponent<MsgViewer2>().text = Text(root, string.Empty);
		return root;
	}

	static GameObject Egg(string name, int model, GameObject eggPupils, GameObject eggAccessory, GameObject zombieTimer)
	{
		// Every egg prefab gets its own model number but shares the one pupils, accessory and
		// zombie timer prefab.
		GameObject root = Obj(name, null, 0f, 0f, typeof(PackedSprite), typeof(AudioSource));
		EggController egg = root.AddComponent<EggController>();
		egg.model = model;
		egg.eggPupils = eggPupils;
		egg.eggAccessory = eggAccessory;
		egg.zombieTimerPrefab = zombieTimer;
		return root;
	}

	// Helpers: objects at world places, buttons at places on their screen (x from the screen's own x).

	static GameObject Obj(string name, Transform parent, float x, float y, params Type[] components)
	{
		// The world place is set before parenting, and components are added in the order given.
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		if (parent != null) go.transform.parent = parent;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	static GameObject Prefab(GameObject go)
	{
		// The object is marked at once, so it is already an asset before the scene is loaded.
		EngineHost.MarkPrefab(go);
		return go;
	}

	static GameInfo.button_info Button(GameObject screen, string name, float x, float y, float width = 2f, float height = 1f)
	{
		// x is taken from the top screen's x: BtnLineUp on HiScores at 4.5 lands at 64 + 4.5 =
		// 68.5. Width and height default to 2 by 1.
		return Info(Obj(name, screen.transform, ScreenX(screen) + x, y), width, height);
	}

	static GameInfo.button_info Info(GameObject obj, float width, float height)
	{
		GameInfo.button_info info = new GameInfo.button_info();
		info.obj = obj;
		info.scale = new GameInfo.shell_info();
		info.scale.width = width;
		info.scale.height = height;
		return info;
	}

	static float ScreenX(GameObject go)
	{
		// Climbs to the topmost parent. For a Help page, whose root is at 7, this gives 7 + 9 =
		// 16.
		Transform root = go.transform;
		while (root.parent != null) root = root.parent;
		return root.gameObject.GetComponent(typeof(Help)) != null ? root.position.x + helpMarginX : root.position.x;
	}

	static SpriteText Text(GameObject parent, string name, float x, float y, string text)
	{
		return Text(Obj(name, parent.transform, ScreenX(parent) + x, y), text);
	}

	static SpriteText Text(GameObject go, string text)
	{
		SpriteText sprite = go.AddComponent<SpriteText>();
		sprite.Text = text;
		return sprite;
	}

	static void Speaker(string name, bool loop)
	{
		AudioSource speaker = Obj(name, null, 0f, 0f, typeof(AudioSource)).audio;
		speaker.loop = loop;
		if (loop) speaker.clip = Clips(name + "Clip", 1, 60f)[0];
	}

	static GameEngine.backgroud_info Background(string name, float left, float right)
	{
		GameEngine.backgroud_info info = new GameEngine.backgroud_info();
		info.tf = Obj(name, null, right, 0f).transform;
		info.left = left;
		info.right = right;
		return info;
	}

	static AudioClip[] Clips(string name, int count, float length)
	{
		// Each clip gets the name plus an index from 0, and the given length in seconds, which is
		// how long an AudioSource in this host plays it.
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
		{
			clips[i] = new AudioClip();
			clips[i].name = name + i;
			clips[i].length = length;
		}
		return clips;
	}
}
