/*
 * Drives the game's screen flow by reading the shared GameInfo.gameStatus every frame and starting
 * a coroutine for each requested move. Each coroutine creates that screen's prefab, slides the
 * main camera along x to a fixed stop and then sets the settled status. While a move runs, the
 * status is replaced at once so Update does not start it again. Every camera step also calls
 * BgHandler, which slides two background layers in proportion to camera x. Awake sorts the screen
 * size into screenType, GoGame uses it to scale the mode prefab, and BgmPlayer and AudioPlayer
 * route music and effects through speakers that Start looks up by name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameEngine : MonoBehaviour 
{
	public GameObject mainMenu;
	public GameObject gameSelect;
	public GameObject gameStart;
	public GameObject options;
	public GameObject hiScores;
	public GameObject waveCover;
	public GameObject pauseMenu;
	public GameObject gameOver;
	public GameObject moreGames;
	public GameObject eggChicken;
	/// <summary>
	/// Indexed by an egg's model minus one in ShowChicken, so model 1 uses entry 0.
	/// </summary>
	public GameObject[] eggShatters;
	public GameObject goldenEggIcon;
	/// <summary>
	/// On a 320x480 screen, Start overwrites each entry with the entry at the same index in
	/// eggs_58.
	/// </summary>
	public GameObject[] eggs;
	public GameObject[] eggs_58;
	public GameObject nest;
	public GameObject[] smokeEffect;
	public GameObject[] gameModes;
	/// <summary>
	/// Only entries 0 and 1 are moved, by BgHandler.
	/// </summary>
	public backgroud_info[] backgrouds;
	public GameObject fluffySmoke;
	public GameObject[] itemEffect;
	public GameObject[] helpPages;
	/// <summary>
	/// Indexed directly by the id passed to AudioPlayer.
	/// </summary>
	public AudioClip[] audioClips;
	/// <summary>
	/// Entries 0, 1 and 2 are the tracks for lineUp, switchUp and drawnUp, chosen in GoGame.
	/// </summary>
	public AudioClip[] bgms;
	
	/// <summary>
	/// A value from 0 to 7 set in Awake, and read by GoGame to pick the x scale of the game-mode
	/// prefab.
	/// </summary>
	public static int screenType = 0;
	private AudioSource _menuBgmSpeaker;
	private AudioSource _gameBgmSpeaker;
	private AudioSource _noiseSpeaker;
	private Transform _mainCamera;
	/// <summary>
	/// This is the camera x stop for options, and it is also the divisor in BgHandler, so camera x
	/// = 64 puts each background at its left value.
	/// </summary>
	private float _cameraOption = 64f;
	private float _cameraHiScores = 64f;
	private float _cameraMainMenu = 48f;
	private float _cameraGameSelect = 32f;
	private float _cameraGamePause = 16f;
	/// <summary>
	/// Nothing in this class assigns it, so it keeps its default of 0, and GoGame and
	/// GoGameContinue slide the camera to x = 0.
	/// </summary>
	private float _cameraGame;

	void Awake()
	{
		// Maps exact resolutions to screenType, for example 720x1280 gives 4, and a width of 799
		// counts as 800. A known width with an unlisted height, such as 480x960, assigns nothing,
		// so screenType keeps its previous value. Any other width gives 7.
		int _width = Screen.width;
		int _height = Screen.height;		
		if (_width == 480)
		{
			if (_height == 800)
			{
				screenType = 0;
			}
			else if (_height == 854)
			{
				screenType = 1;
			}
		}
		else if (_width == 600)
		{
			if (_height == 1024)
			{
				screenType = 2;
			}
		}
		else if (_width == 720)
		{
			if (_height == 1232)
			{
				screenType = 3;
			}
			else if (_height == 1280)
			{
				screenType = 4;
			}
		}
		else if (_width == 800 || _width == 799)
		{
			if (_height == 1232)
			{
				screenType = 5;
			}
			else if (_height == 1280)
			{
				screenType = 6;
			}
		}
		else
		{
			screenType = 7;
		}
		// Runs after screenType is set, so GameInfo setup can read it.
		GameInfo.InitGameInfo();
	}

	// Use this for initialization
	void Start () 
	{
		// Publishes this instance through GameInfo so other scripts can call its public methods.
		GameInfo.gameEngine = GetComponent(typeof(GameEngine)) as GameEngine;
		// These lookups go by exact object name, and .transform or .audio on a missing object
		// throws.
		_mainCamera = GameObject.Find("MainCamera").transform;
		GameInfo.mainSpeaker = GameObject.Find("mainSpeaker").audio;
		GameInfo.mainSpeaker2 = GameObject.Find("mainSpeaker2").audio;
		GameInfo.mainSpeaker3 = GameObject.Find("mainSpeaker3").audio;
		_menuBgmSpeaker = GameObject.Find("MenuBgmSpeaker").audio;
		_gameBgmSpeaker = GameObject.Find("GameBgmSpeaker").audio;
		_noiseSpeaker = GameObject.Find("NoiseSpeaker").audio;
		// Places the backgrounds for the camera's starting x before the first frame is drawn.
		BgHandler();

		// Saved settings load here, before musicOn is read just below.
		EncryptedPlayerPrefs.GetMyGameData();
		if (GameInfo.musicOn)
		{
			_menuBgmSpeaker.Play();
			_noiseSpeaker.Play();
		}
		if (Screen.width == 320 && Screen.height == 480)
		{
			// eggs_58 must be at least as long as eggs, or this loop goes out of range.
			for (int _i = 0; _i < eggs.Length; _i++)
			{
				eggs[_i] = eggs_58[_i];
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each go* case starts a coroutine that changes gameStatus before its first yield, so the
		// coroutine starts only once. GoPause sets pause rather than prosessing.
		switch(GameInfo.gameStatus)
		{
			case GameInfo.GameStatus.none:
				break;
			case GameInfo.GameStatus.goGameSelect:
				StartCoroutine(GoGameSelect());
				break;
			case GameInfo.GameStatus.goGameStart:
				StartCoroutine(GoGameStart());
				break;
			case GameInfo.GameStatus.goGame:
				StartCoroutine(GoGame());
				break;
			case GameInfo.GameStatus.goPause:
				StartCoroutine(GoPause());
				break;
			case GameInfo.GameStatus.goGameContinue:
				StartCoroutine(GoGameContinue());
				break;
			case GameInfo.GameStatus.goMainMenu:
				StartCoroutine(GoMainMenu());
				break;
			case GameInfo.GameStatus.goOptions:
				StartCoroutine(GoOption());
				break;
			case GameInfo.GameStatus.goHiScores:
				StartCoroutine(GoHiScores());
				break;
			case GameInfo.GameStatus.goGameOver:
				StartCoroutine(GoGameOver());
				break;
			case GameInfo.GameStatus.ready:
				break;
			case GameInfo.GameStatus.gameBgmStart:
				// The game track was chosen by GoGame. It starts here only when music is on and
				// not muted, and play follows either way.
				BgmPlayer("gameBgmStart", true);
				GameInfo.gameStatus = GameInfo.GameStatus.play;
				break;
			case GameInfo.GameStatus.play:
				break;
			case GameInfo.GameStatus.finish:
				break;
			case GameInfo.GameStatus.gameOver:
				break;
		}
	}	
	
	IEnumerator GoOption()
	{
		// The camera moves right by cameraSpeed each frame and is clamped at 64. The exact
		// equality check works because the clamp assigns the stop value itself. From 48 at speed
		// 5, the camera goes 53, 58, 63, 64.
		GameInfo.gameStatus = GameInfo.GameStatus.prosessing;
		Instantiate(options);
		yield return new WaitForSeconds(0.2f);
		fluffySmoke.SetActiveRecursively(false);
		while (true)
		{
			float _x = _mainCamera.position.x + GameInfo.cameraSpeed;
			if (_x > _cameraOption) 
			{
				_x = _cameraOption;
			}
			_mainCamera.position = new Vector3(_x, _mainCamera.position.y, _mainCamera.position.z);
			BgHandler();
			if (_x == _cameraOption) 
			{
				break;
			}
			yield return true;
		}
		GameInfo.gameStatus = GameInfo.GameStatus.options;		
	}
	
	IEnumerator GoHiScores()
	{
		GameInfo.gameStatus = GameInfo.GameStatus.prosessing;
		Instantiate(hiScores);
		yield return new WaitForSeconds(0.2f);
		fluffySmoke.SetActiveRecursively(false);
		while (true)
		{
			float _x = _mainCamera.position.x + GameInfo.cameraSpeed;
			if (_x > _cameraHiScores) 
			{
				_x = _cameraHiScores;
			}
			_mainCamera.position = new Vector3(_x, _mainCamera.position.y, _mainCamera.position.z);
			BgHandler();
			if (_x == _cameraHiScores) 
			{
				break;
			}
			yield return true;
		}
		GameInfo.gameStatus = GameInfo.GameStatus.hiScores;		
	}
	
	/// <summary>
	/// The prefab is created before the status change, but both happen in the same frame, so Update
	/// does not start this twice.
	/// </summary>
	IEnumerator GoMainMenu()
	{
		Instantiate(mainMenu);
		GameInfo.gameStatus = GameInfo.GameStatus.prosessing;
		yield return new WaitForSeconds(0.2f);
		fluffySmoke.SetActiveRecursively(false);
		// The direction is taken from which side of 48 the camera is on. From 64 at speed 4 the
		// camera goes 60, 56, 52, 48.
		float _speed = GameInfo.cameraSpeed;
		if (_mainCamera.position.x > _cameraMainMenu) 
		{
			_speed *= -1.0f;
		}
		while (true)
		{
			float _x = _mainCamera.position.x + _speed;
			if (_speed > 0f)
			{
				if (_x > _cameraMainMenu) 
				{
					_x = _cameraMainMenu;
				}
			}
			else
			{
				if (_x < _cameraMainMenu) 
				{
					_x = _cameraMainMenu;
				}				
			}
			// Here BgHandler runs before the camera moves, so the backgrounds follow the position
			// from before this step.
			BgHandler();
			_mainCamera.position = new Vector3(_x, _mainCamera.position.y, _mainCamera.position.z);
			if (_x == _cameraMainMenu) 
			{
				break;
			}
			yield return true;
		}
		fluffySmoke.SetActiveRecursively(true);
		// Menu music is restarted only if music is on and it is not already playing. This covers
		// coming back from a game, where gameBgmStart stopped it.
		if (GameInfo.musicOn && !_menuBgmSpeaker.isPlaying)
		{
			_menuBgmSpeaker.Play();
		}
		GameInfo.gameStatus = GameInfo.GameStatus.mainMenu;
	}
	
	IEnumerator GoGameSelect()
	{
		GameInfo.gameStatus = GameInfo.GameStatus.prosessing;
		Instantiate(gameSelect);
		yield return new WaitForSeconds(0.2f);
		fluffySmoke.SetActiveRecursively(false);
		// Works like GoMainMenu, with the stop at 32. The camera may come from the menu at 48 or
		// from a game screen.
		float _speed = GameInfo.cameraSpeed;
		if (_mainCamera.position.x > _cameraGameSelect) 
		{
			_speed *= -1.0f;
		}
		while (true)
		{
			float _x = _mainCamera.position.x + _speed;
			if (_speed > 0f)
			{
				if (_x > _cameraGameSelect) 
				{
					_x = _cameraGameSelect;
				}
			}
			else
			{
				if (_x < _cameraGameSelect) 
				{
					_x = _cameraGameSelect;
				}				
			}
			BgHandler();
			_mainCamera.position = new Vector3(_x, _mainCamera.position.y, _mainCamera.position.z);
			if (_x == _cameraGameSelect) 
			{
				break;
			}
			yield return true;
		}
		_mainCamera.position = new Vector3(_cameraGameSelect, _mainCamera.position.y, _mainCamera.position.z);
		GameInfo.gameStatus = GameInfo.GameStatus.gameSelect;
		fluffySmoke.SetActiveRecursively(true);
	}
	
	public IEnumerator GoGameStart()
	{
		GameInfo.gameStatus = GameInfo.GameStatus.prosessing;
		Instantiate(gameStart);
		yield return new WaitForSeconds(0.2f);
		fluffySmoke.SetActiveRecursively(false);
		while (true)
		{
			// The camera only moves left toward 16. If it is already left of 16, the first step
			// clamps it straight to 16.
			float _x = _mainCamera.position.x - GameInfo.cameraSpeed;
			if (_x < _cameraGamePause) 
			{
				_x = _cameraGamePause;
			}
			_mainCamera.position = new Vector3(_x, _mainCamera.position.y, _mainCamera.position.z);
			BgHandler();
			if (_x == _cameraGamePause) 
			{
				break;
			}
			yield return true;
		}
		_mainCamera.position = new Vector3(_cameraGamePause, _mainCamera.position.y, _mainCamera.position.z);
		GameInfo.gameStatus = GameInfo.GameStatus.gameStart;
		fluffySmoke.SetActiveRecursively(true);
	}	
	
	public IEnumerator GoPause()
	{
		Instantiate(pauseMenu);
		// Setting pause, not prosessing, both stops Update from restarting this coroutine and acts
		// as the settled status. movingCamera stays true until the slide ends.
		GameInfo.gameStatus = GameInfo.GameStatus.pause;
		GameInfo.movingCamera = true;
		fluffySmoke.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.2f);
		// The speed is negated and then subtracted, so the camera moves right from the game stop.
		// From 0 at speed 4 it goes 4, 8, 12, 16.
		float _speed = GameInfo.cameraSpeed * -1.0f;
		while (true)
		{
			float _x = _mainCamera.position.x - _speed;
			if (_x > _cameraGamePause) 
			{
				_x = _cameraGamePause;
			}
			_mainCamera.position = new Vector3(_x, _mainCamera.position.y, _mainCamera.position.z);
			BgHandler();
			if (_x == _cameraGamePause) 
			{
				break;
			}
			yield return true;
		}
		_mainCamera.position = new Vector3(_cameraGamePause, _mainCamera.position.y, _mainCamera.position.z);
		GameInfo.movingCamera = false;		
		fluffySmoke.SetActiveRecursively(true);
	}

	IEnumerator GoGameContinue()
	{
		fluffySmoke.SetActiveRecursively(false);
		GameInfo.gameStatus = GameInfo.GameStatus.prosessing;
		while (true)
		{
			// Slides back left from the pause stop to the game stop, then waits 0.2 s before play
			// resumes.
			float _x = _mainCamera.position.x - GameInfo.cameraSpeed;
			if (_x < _cameraGame) 
			{
				_x = _cameraGame;
			}
			_mainCamera.position = new Vector3(_x, _mainCamera.position.y, _mainCamera.position.z);
			BgHandler();
			if (_x == _cameraGame) 
			{
				break;
			}
			yield return true;
		}
		_mainCamera.position = new Vector3(_cameraGame, _mainCamera.position.y, _mainCamera.position.z);
		yield return new WaitForSeconds(0.2f);
		GameInfo.gameStatus = GameInfo.GameStatus.play;
	}

	IEnumerator GoGame()
	{
		fluffySmoke.SetActiveRecursively(false);
		GameInfo.gameStatus = GameInfo.GameStatus.prosessing;
		// Picks the prefab and music by mode: lineUp uses index 0, switchUp 1 and drawnUp 2. Only
		// the x scale changes with screenType, for example 0.845 for screenType 4, and screenType
		// 7 keeps the prefab's own scale.
		switch(GameInfo.gameMode)
		{
			case GameInfo.GameModes.lineUp:
				switch (screenType)
				{
					case 0:
						(Instantiate(gameModes[0]) as GameObject).transform.localScale = new Vector3(0.9f, 1f, 1f);
						break;
					case 1:
						(Instantiate(gameModes[0]) as GameObject).transform.localScale = new Vector3(0.85f, 1f, 1f);
						break;
					case 2:
						(Instantiate(gameModes[0]) as GameObject).transform.localScale = new Vector3(0.88f, 1f, 1f);
						break;
					case 3:
						(Instantiate(gameModes[0]) as GameObject).transform.localScale = new Vector3(0.88f, 1f, 1f);
						break;
					case 4:
						(Instantiate(gameModes[0]) as GameObject).transform.localScale = new Vector3(0.845f, 1f, 1f);
						break;
					case 5:
						(Instantiate(gameModes[0]) as GameObject).transform.localScale = new Vector3(0.975f, 1f, 1f);
						break;
					case 6:
						(Instantiate(gameModes[0]) as GameObject).transform.localScale = new Vector3(0.94f, 1f, 1f);
						break;
					case 7:
						Instantiate(gameModes[0]);
						break;
				}
				// Assigns the clip but does not play it. Playback starts later when the status
				// reaches gameBgmStart.
				_gameBgmSpeaker.clip = bgms[0];
				break;
			case GameInfo.GameModes.switchUp:
				switch (screenType)
				{
					case 0:
						(Instantiate(gameModes[1]) as GameObject).transform.localScale = new Vector3(0.9f, 1f, 1f);
						break;
					case 1:
						(Instantiate(gameModes[1]) as GameObject).transform.localScale = new Vector3(0.85f, 1f, 1f);
						break;
					case 2:
						(Instantiate(gameModes[1]) as GameObject).transform.localScale = new Vector3(0.88f, 1f, 1f);
						break;
					case 3:
						(Instantiate(gameModes[1]) as GameObject).transform.localScale = new Vector3(0.88f, 1f, 1f);
						break;
					case 4:
						(Instantiate(gameModes[1]) as GameObject).transform.localScale = new Vector3(0.845f, 1f, 1f);
						break;
					case 5:
						(Instantiate(gameModes[1]) as GameObject).transform.localScale = new Vector3(0.975f, 1f, 1f);
						break;
					case 6:
						(Instantiate(gameModes[1]) as GameObject).transform.localScale = new Vector3(0.94f, 1f, 1f);
						break;
					case 7:
						Instantiate(gameModes[1]);
						break;
				}
				_gameBgmSpeaker.clip = bgms[1];
				break;
			case GameInfo.GameModes.drawnUp:
				switch (screenType)
				{
					case 0:
						(Instantiate(gameModes[2]) as GameObject).transform.localScale = new Vector3(0.9f, 1f, 1f);
						break;
					case 1:
						(Instantiate(gameModes[2]) as GameObject).transform.localScale = new Vector3(0.85f, 1f, 1f);
						break;
					case 2:
						(Instantiate(gameModes[2]) as GameObject).transform.localScale = new Vector3(0.88f, 1f, 1f);
						break;
					case 3:
						(Instantiate(gameModes[2]) as GameObject).transform.localScale = new Vector3(0.88f, 1f, 1f);
						break;
					case 4:
						(Instantiate(gameModes[2]) as GameObject).transform.localScale = new Vector3(0.845f, 1f, 1f);
						break;
					case 5:
						(Instantiate(gameModes[2]) as GameObject).transform.localScale = new Vector3(0.975f, 1f, 1f);
						break;
					case 6:
						(Instantiate(gameModes[2]) as GameObject).transform.localScale = new Vector3(0.94f, 1f, 1f);
						break;
					case 7:
						Instantiate(gameModes[2]);
						break;
				}
				_gameBgmSpeaker.clip = bgms[2];
				break;
		}
		
		// The wave cover is created, then a 2 s wait runs before the camera slides to x = 0. After
		// another 1 s wait, the status becomes ready.
		Instantiate(waveCover);
		yield return new WaitForSeconds(2f);
		while (true)
		{
			float _x = _mainCamera.position.x - GameInfo.cameraSpeed;
			if (_x < _cameraGame) 
			{
				_x = _cameraGame;
			}
			_mainCamera.position = new Vector3(_x, _mainCamera.position.y, _mainCamera.position.z);
			BgHandler();
			if (_x == _cameraGame) 
			{
				break;
			}
			yield return true;
		}
		_mainCamera.position = new Vector3(_cameraGame, _mainCamera.position.y, _mainCamera.position.z);
		yield return new WaitForSeconds(1.0f);
		GameInfo.gameStatus = GameInfo.GameStatus.ready;
	}	

	public IEnumerator GoGameOver()
	{
		GameInfo.gameStatus = GameInfo.GameStatus.prosessing;
		// Stops the game track, and BgmPlayer restarts the noise track when music is on and not
		// muted.
		BgmPlayer("gameBgmStop", true);	
		Instantiate(gameOver);
		yield return new WaitForSeconds(0.2f);
		fluffySmoke.SetActiveRecursively(false);
		while (true)
		{
			// Moves right from the game stop to 16, the same stop the pause screen uses.
			float _x = _mainCamera.position.x + GameInfo.cameraSpeed;
			if (_x > _cameraGamePause) 
			{
				_x = _cameraGamePause;
			}
			_mainCamera.position = new Vector3(_x, _mainCamera.position.y, _mainCamera.position.z);
			BgHandler();
			if (_x == _cameraGamePause) 
			{
				break;
			}
			yield return true;
		}
		_mainCamera.position = new Vector3(_cameraGamePause, _mainCamera.position.y, _mainCamera.position.z);
		GameInfo.gameStatus = GameInfo.GameStatus.gameOver;
		fluffySmoke.SetActiveRecursively(true);
	}	

	/// <summary>
	/// Does nothing if the cell is empty. The grid cell is turned into world space by stepping down
	/// one shell height per row and left one shell width per column from beginShell. With
	/// beginShell (2, 3), width 1, height 1.5, row 2 and col 1, the result is x = 1 and y = 0.
	/// </summary>
	public void ShowChicken(int row, int col)
	{
		if (GameInfo.shellBox[row, col])
		{
			Vector2 _eggPosition = new Vector2(0f, 0f);
			_eggPosition.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * row;
			_eggPosition.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * col;
			EggController _egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;
			// The egg's model picks the shatter effect and must be at least 1. The shatter and the
			// chicken both appear 0.2 above the cell and keep their prefab z. The egg is not
			// removed from shellBox here.
			GameObject _eggShatter = Instantiate(eggShatters[_egg.model - 1]) as GameObject;
			_eggShatter.transform.position = 
				new Vector3(_eggPosition.x, _eggPosition.y + 0.2f, _eggShatter.transform.position.z);
			GameObject _newChicken =
				Instantiate(eggChicken) as GameObject;
			_newChicken.transform.position = 
				new Vector3(_eggPosition.x, _eggPosition.y + 0.2f, _newChicken.transform.position.z);
		}
	}

	void BgHandler()
	{
		// Linear interpolation on camera x over 64: fraction 0 gives the right value and fraction
		// 1 gives the left value. With right 10, left -10 and camera 16, the fraction is 0.25 and
		// bx = 10 + (-20 * 0.25) = 5.
		float _stepx = _mainCamera.position.x / _cameraOption;
		float _stepdx = backgrouds[0].left - backgrouds[0].right;
		float _bx = backgrouds[0].right + _stepdx * _stepx;
		backgrouds[0].tf.position = new Vector3(_bx, backgrouds[0].tf.position.y, backgrouds[0].tf.position.z);
		_stepdx = backgrouds[1].left - backgrouds[1].right;
		_bx = backgrouds[1].right + _stepdx * _stepx;
		backgrouds[1].tf.position = new Vector3(_bx, backgrouds[1].tf.position.y, backgrouds[1].tf.position.z);
	}	

	public void AudioPlayer(AudioSource speaker, int id)
	{
		// Nothing plays when sounds are off or in-game mute is on. Otherwise the speaker's clip is
		// replaced and restarted, which cuts off whatever that speaker was playing.
		if (!GameInfo.muteInGame && GameInfo.soundsOn)
		{
			speaker.clip = audioClips[id];
			// The listed ids get a fixed lower volume, for example id 12 gets 0.2. Every other id
			// plays at full volume 1.
			if (id == 2)
			{
				speaker.volume = 0.1f;
			}
			else if (id == 4)
			{
				speaker.volume = 0.3f;
			}
			else if (id == 5)
			{
				speaker.volume = 0.3f;
			}
			else if (id == 11)
			{
				speaker.volume = 0.3f;
			}
			else if (id == 12)
			{
				speaker.volume = 0.2f;
			}
			else if (id == 14)
			{
				speaker.volume = 0.5f;
			}
			else if (id == 16)
			{
				speaker.volume = 0.5f;
			}
			else if (id == 17)
			{
				speaker.volume = 0.1f;
			}
			else
			{
				speaker.volume = 1f;
			}
			speaker.Play();
		}
	}

	public void BgmPlayer(string id, bool value)
	{
		// Takes string commands. music and mute change flags and also pause or resume speakers.
		// sounds only sets the flag that AudioPlayer checks. The three gameBgm* commands do
		// nothing when music is off or mute is on.
		switch(id)
		{
			case "music":
				GameInfo.musicOn = value;				
				if (GameInfo.musicOn)
				{
					_menuBgmSpeaker.Play();
					_noiseSpeaker.Play();
				}
				else
				{
					_menuBgmSpeaker.Pause();
					_noiseSpeaker.Pause();
				}
				break;
			case "sounds":
				GameInfo.soundsOn = value;
				break;
			case "mute":
				GameInfo.muteInGame = value;
				if (GameInfo.muteInGame)
				{
					if (GameInfo.musicOn)
					{
						_gameBgmSpeaker.Pause();	
						_noiseSpeaker.Pause();	
					}
				}
				else
				{
					// Unmuting resumes only the noise speaker. The game track stays paused until
					// another command plays it.
					if (GameInfo.musicOn)
					{
						_noiseSpeaker.Play();	
					}
				}
				break;
			case "gameBgmStart":
				if (GameInfo.musicOn && !GameInfo.muteInGame)
				{
					_gameBgmSpeaker.Play();	
					// The game track replaces both menu speakers. Pausing or stopping the game
					// track brings the noise speaker back.
					_menuBgmSpeaker.Stop();	
					_noiseSpeaker.Stop();	
				}
				break;
			case "gameBgmPause":
				if (GameInfo.musicOn && !GameInfo.muteInGame)
				{
					_gameBgmSpeaker.Pause();		
					_noiseSpeaker.Play();	
				}
				break;
			case "gameBgmStop":
				if (GameInfo.musicOn && !GameInfo.muteInGame)
				{
					_gameBgmSpeaker.Stop();		
					_noiseSpeaker.Play();	
				}
				break;
		}
	}
	
	public void OpenHelp()
	{
		// Creates the help page for the current mode from helpPages entries 0 to 2, in the same
		// index order as gameModes.
		switch(GameInfo.gameMode)
		{
			case GameInfo.GameModes.lineUp:
				Instantiate(helpPages[0]);
				break;
			case GameInfo.GameModes.switchUp:
				Instantiate(helpPages[1]);
				break;
			case GameInfo.GameModes.drawnUp:
				Instantiate(helpPages[2]);
				break;
		}		
	}	

	/// <summary>
	/// Serializable so each entry can be edited in the Inspector. left and right are the x
	/// positions BgHandler gives tf when camera x is 64 and 0.
	/// </summary>
	[Serializable]
	public class backgroud_info
	{
		public Transform tf;
		public float left;
		public float right;
	}
}
