/*
 * Runs the shared play screen for the three egg-matching modes: it picks the mode component in
 * Start, then GameInit lays out nests and eggs on a grid. Update turns mouse-down edges into
 * button presses and refreshes score, wave and item labels from GameInfo. RemoveEgg adds golden
 * and zombie points into per-clear fields, and CalculatingGameScore moves them into
 * GameInfo.currentScore and extends the wave timer. Item buttons set GameInfo.useItem; UseItem
 * runs the matching effect, and ResetItemBtns clears useItem after 0.2 s and redraws the buttons.
 * Most state lives in static GameInfo fields that the mode components also read and write.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameCommon : MonoBehaviour
{
	/// <summary>
	/// Each entry's obj supplies a position in Start; scale.width and scale.height are then used as
	/// half-extents in the hit test of GetTouchedObj.
	/// </summary>
	public GameInfo.button_info[] buttons;
	/// <summary>
	/// Tracks whether the button is held, so a touch is handled once per press rather than on every
	/// frame.
	/// </summary>
	bool _mouseDown = false;
	/// <summary>
	/// Name of the last touched button. "BtnPause" stays latched and blocks further touches until
	/// Update sees the prosessing status with the pause animation at index 1.
	/// </summary>
	string _input_touched = string.Empty;
	public PackedSprite btnItem_1;
	public PackedSprite btnItem_2;
	public PackedSprite btnItem_3;
	public PackedSprite btnItem_4;
	GameObject _eggContainer;
	GameObject _nestContainer;
	/// <summary>
	/// Points gathered during one clear; CalculatingGameScore adds them to the score and sets them
	/// back to zero.
	/// </summary>
	int _clearPoint = 0;
	int _goldenEggPoint = 0;
	int _zombieEggPoint = 0;
	
	GameDrawnUp _gameDrawnUp;
	GameLineUp _gameLineUp;
	GameSwitchUp _gameSwitchUp;
	
	public GameObject msgViewer;
	public SpriteText wave;
	public SpriteText score;
	public SpriteText itemCount;
	int _currentScore = 0;
	int _currentWave = 0;
	int _itemCount;
	public PackedSprite btnPause;

	void Awake(){
		// An instance on an object with one of these three names destroys itself, so only copies
		// under other names run.
		if(gameObject.name == "GameLineUp"
			|| gameObject.name == "GameSwitchUp"
			|| gameObject.name == "GameDrawnUp")Destroy(gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		// Only the component for the current mode is fetched; the other two references stay null
		// and are only used in their own mode's branches.
		switch(GameInfo.gameMode){
		case GameInfo.GameModes.lineUp :
			_gameLineUp = GetComponent(typeof(GameLineUp)) as GameLineUp;
			break;
		case GameInfo.GameModes.switchUp :
			_gameSwitchUp = GetComponent(typeof(GameSwitchUp)) as GameSwitchUp;
			break;
		case GameInfo.GameModes.drawnUp :
			_gameDrawnUp = GetComponent(typeof(GameDrawnUp)) as GameDrawnUp;
			break;
		}
		
		_eggContainer = new GameObject("EggContainer");
		_nestContainer = new GameObject("NestContainer");
		float x = this.transform.position.x;
		Vector3 _btnPos = Vector3.zero;
		// Button positions are stored with x taken relative to this object's x, so the hit test
		// compares against that offset position.
		for(int i = 0; i <buttons.Length; i++){
			_btnPos = buttons[i].obj.transform.position;
			buttons[i].pos = new Vector2(_btnPos.x - x, _btnPos.y);
		}
		
		// GameInit runs over about 1.5 s; the label setup below runs at once, without waiting for
		// it.
		StartCoroutine(GameInit());
		_currentScore = GameInfo.currentScore;
		_currentWave = GameInfo.currentWave;
		score.Text = "[#ffffff]" + GameInfo.GetCurrencyNumber(_currentScore);
		wave.Text = "[#ffffff]" + _currentWave.ToString();
		_itemCount = GameInfo.itemCount;
		itemCount.Text = "[#ffffff]" + _itemCount.ToString();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Touches are handled only on the frame the button goes down, when no button is latched
		// and time is not paused.
		if(Input.GetMouseButtonDown(0)){
			if(_mouseDown == false){
				if(_input_touched == string.Empty){
					if(!GameInfo.pauseTime){
						GetTouchedObj();
					}
				}
			}
			_mouseDown = true;
		}else if(Input.GetMouseButtonUp(0)){
			_mouseDown = false;
		}
		
		switch(GameInfo.gameStatus){
		case GameInfo.GameStatus.none :
			break;
		case GameInfo.GameStatus.pause :
			break;
		case GameInfo.GameStatus.play :
			// Labels are rewritten only when the cached value differs from GameInfo, which avoids
			// rebuilding the text every frame.
			if(_currentScore != GameInfo.currentScore){
				_currentScore = GameInfo.currentScore;
				score.Text = "[#ffffff]" + GameInfo.GetCurrencyNumber(_currentScore);
			}
			if(_currentWave != GameInfo.currentWave){
				_currentWave = GameInfo.currentWave;
				wave.Text = "[#ffffff]" + GameInfo.GetCurrencyNumber(_currentWave);
			}
			// A change in item count also resets useItem through ResetItemBtns. This is how an
			// item left pending by UseItem1 or UseItem2 is cleared once its cost is paid.
			if(_itemCount != GameInfo.itemCount){
				_itemCount = GameInfo.itemCount;
				itemCount.Text = "[#ffffff]" + _itemCount.ToString();
				ResetItemBtns();
			}
			// Keeps the fourth item button lit while it is affordable and zombie eggs are on the
			// board, even between button refreshes.
			if(GameInfo.useItem == 0 && GameInfo.itemCount >= GameInfo.item_4_Cost
				&& GameInfo.currentZombieEggs > 0){
				ItemBtnSwitchStatus(4, 0);
			}
			break;
		case GameInfo.GameStatus.finish :
			break;
		case GameInfo.GameStatus.gameOver :
			break;
		case GameInfo.GameStatus.prosessing :
			// After a pause, the first prosessing frame that finds the pause button on animation 1
			// restores it and releases the latched touch.
			if(btnPause.GetCurAnim().index==1) {
				btnPause.PlayAnim(0);
				_input_touched = string.Empty;
			}
			break;
		}
		
		// Selecting a game or losing destroys the board containers and this object.
		if(GameInfo.gameStatus == GameInfo.GameStatus.gameSelect
			|| GameInfo.gameStatus == GameInfo.GameStatus.gameOver){
			ClearGame();
		}
	}
	
	
	void GetTouchedObj(){
		GameInfo.GetInputPosition();
		for(int i=0; i<buttons.Length; i++){
			// First match wins. A touch counts when it is less than width and less than height
			// from the stored centre; for example, a centre of (1, -2) with a scale of 0.5 × 0.5
			// accepts (1.3, -2.4).
			if(Mathf.Abs(buttons[i].pos.x - GameInfo.inputPosition.x) < buttons[i].scale.width
				&& Mathf.Abs(buttons[i].pos.y - GameInfo.inputPosition.y) < buttons[i].scale.height){
				_input_touched = buttons[i].obj.name;
				break;
			}
		}
		// Buttons respond only while no item is pending. A touch made while an item from 1 to 3 is
		// pending cancels it by way of ResetItemBtns.
		if(GameInfo.useItem == 0){
			if(_input_touched != string.Empty){
				switch(_input_touched){
				case "BtnPause" :
					BtnPause();
					break;
				case "BtnItem_1" :
					BtnItem_1();
					break;
				case "BtnItem_2" :
					BtnItem_2();
					break;
				case "BtnItem_3" :
					BtnItem_3();
					break;
				case "BtnItem_4" :
					BtnItem_4();
					break;
				}
				// Every button except pause releases the latch right away.
				if(_input_touched != "BtnPause"){
					_input_touched = string.Empty;
				}
			}
		}else if(GameInfo.useItem < 4){
			ResetItemBtns();
			_input_touched = string.Empty;
		}
	}
	
	IEnumerator GameInit()
	{
		// The order matters here. ResetWaveData must set maxEgg before InstallEgg picks random
		// kinds, and the empty cell must be chosen before any egg is placed.
		GameInfo.InitGameMode();
		
		// Only lineUp leaves a random empty cell; other modes use -1, which matches no cell, so
		// the whole grid is filled.
		if(GameInfo.gameMode == GameInfo.GameModes.lineUp){
			GameInfo.emptyShell.row = Random.Range(0, GameInfo.maxShell.row);
			GameInfo.emptyShell.col = Random.Range(0, GameInfo.maxShell.col);
		}else{
			GameInfo.emptyShell.row = -1;
			GameInfo.emptyShell.col = -1;
		}
		
		// A continued game reloads saved data, which InstallEgg_Continue later reads from
		// GameInfo.saveEggData.
		if(!GameInfo.newGame){
			EncryptedPlayerPrefs.GetGameSave();
		}
		
		ResetWaveData();
		yield return new WaitForSeconds(0.5f);
		
		for(int row=0; row<GameInfo.maxShell.row; row++){
			for(int col=0; col<GameInfo.maxShell.col; col++){
				InstallNest(row, col);
			}
		}
		yield return new WaitForSeconds(0.5f);

		for(int row=0; row<GameInfo.maxShell.row; row++){
			for(int col=0; col<GameInfo.maxShell.col; col++){
				if(GameInfo.emptyShell.col == col && GameInfo.emptyShell.row == row){
					GameInfo.shellBox[row, col] = null;
				}else if(GameInfo.newGame){
					InstallEgg(row, col);
				}else{
					InstallEgg_Continue(row, col);
				}
			}
		}
		yield return new WaitForSeconds(0.5f);
		// Only a fresh board is checked for starting matches; a restored board is taken as it was
		// saved.
		if(GameInfo.newGame){
			switch(GameInfo.gameMode){
			case GameInfo.GameModes.lineUp :
				_gameLineUp.CheckBingo();
				break;
			case GameInfo.GameModes.switchUp :
				_gameSwitchUp.CheckBingo();
				break;
			case GameInfo.GameModes.drawnUp :
				break;
			}
		}
		ResetItemBtns();
	}
	
	void ClearGame(){
		Destroy(_eggContainer);
		Destroy(_nestContainer);
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Cells are laid out from beginShell, moving down by row and to the left by column. With
	/// beginShell (3, 2), a width of 1 and a height of 1, cell (1, 2) lands at (1, 1). Nests sit at
	/// z 2.1, behind eggs at z 1.
	/// </summary>
	public void InstallNest(int row, int col){
		Vector2 currentShell = new Vector2(0, 0);
		currentShell.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * row;
		currentShell.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * col;
		GameObject go = Instantiate(GameInfo.gameEngine.nest) as GameObject;
		go.transform.position = new Vector3(currentShell.x, currentShell.y, 2.1f);
		go.transform.parent = _nestContainer.transform;
		GameInfo.nests[row, col] = go;
	}
	
	public void InstallEgg(int row, int col){
		Vector2 currentShell = new Vector2(0, 0);
		currentShell.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * row;
		currentShell.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * col;
		// Kinds run from 0 to maxEgg - 1, so later waves, which have a higher maxEgg, draw from
		// more egg prefabs.
		int _chick = Random.Range(0, GameInfo.maxEgg);
		GameObject go = Instantiate(GameInfo.gameEngine.eggs[_chick]) as GameObject;
		// The name "row.col" is the same id format that UseItem1 adds to matchEggData.
		go.name = row + "." + col;
		go.transform.parent = _eggContainer.transform;
		go.transform.position = new Vector3(currentShell.x, currentShell.y, 1f);
		GameInfo.shellBox[row, col] = go;
	}
	
	void InstallEgg_Continue(int row, int col){
		Vector2 currentShell = new Vector2(0, 0);
		currentShell.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * row;
		currentShell.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * col;
		// Saved cell format: kind|status|timer|itemTimer|pupilsTimer|yawnTimer, with kind counted
		// from 1. For example, "3|zombie|1.5|0|2|4" uses eggs[2], sets the zombie status and sets
		// timer to 1.5. Any status other than golden or zombie keeps the prefab's default.
		string[] str = GameInfo.saveEggData[row, col].Split("|"[0]);
		int kind = int.Parse(str[0]) - 1;
		GameObject go = Instantiate(GameInfo.gameEngine.eggs[kind]) as GameObject;
		EggController _egg = go.GetComponent(typeof(EggController)) as EggController;
		switch(str[1]){
		case "golden" :
			_egg.status = GameInfo.EggStatus.golden;
			break;
		case "zombie" :
			_egg.status = GameInfo.EggStatus.zombie;
			break;
		}
		_egg.timer = float.Parse(str[2]);
		_egg.itemTimer = float.Parse(str[3]);
		_egg.pupilsTimer = float.Parse(str[4]);
		_egg.yawnTimer = float.Parse(str[5]);
		go.name = row + "." + col;
		go.transform.position = new Vector3(currentShell.x, currentShell.y, 1f);
		go.transform.parent = _eggContainer.transform;
		GameInfo.shellBox[row, col] = go;
	}
	
	/// <summary>
	/// Only removes the object; the shellBox entry is not set to null here, and Destroy takes
	/// effect at the end of the frame.
	/// </summary>
	public void RemoveEgg(int row, int col){
		if(GameInfo.shellBox[row, col]){
			EggController _egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;
			if(_egg.status == GameInfo.EggStatus.golden){
				GameInfo.currentGoldenEggs--;
				// Points build up across removals and reach the score only on the next
				// CalculatingGameScore call.
				_goldenEggPoint += GameInfo.goldenEggPoint;
				Vector2 currentShell = new Vector2(0, 0);
				currentShell.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * row;
				currentShell.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * col;
				GameObject go = Instantiate(GameInfo.gameEngine.goldenEggIcon) as GameObject;
				go.transform.position = new Vector3(currentShell.x, currentShell.y, go.transform.position.z);
				
			}else if(_egg.status == GameInfo.EggStatus.zombie){
				_zombieEggPoint += GameInfo.zombieEggPoint;
				GameInfo.currentZombieEggs--;
				
				/* clear check */
				if(GameInfo.currentZombieEggs == 0 && GameInfo.ZombieEggCount == 0){
					_zombieEggPoint += 1000;
					ShowMessageViewer(0, "zombie clear!\n1,000", "fc6c03", 16);
				}
				
				if(GameInfo.gameCenter && !GameInfo.cureZombies){
					GameInfo.cureZombieCount++;
				}
			}
			Destroy(GameInfo.shellBox[row, col]);
		}
	}
	
	public void ShowChicken(int row, int col){
		GameInfo.gameEngine.ShowChicken(row, col);
	}
	
	public void CalculatingGameScore(){
		// Nothing is scored while an item is pending or its effect is running.
		if(GameInfo.useItem == 0 && !GameInfo.itemEffect){
			GameInfo.clearCount++;
			string snd_txt = string.Empty;
			switch(GameInfo.gameMode){
				case GameInfo.GameModes.lineUp :
					
					GameInfo.globalTimer += GameInfo.clearTime * (GameInfo.switchUpCombo * 1.2f);
					
					if(GameInfo.switchUpCombo > 2){
						snd_txt = GameInfo.switchUpCombo.ToString() + " combos!";
					}
					// With a clearPoint of 100 and a combo of 3, the clear is worth 300 before
					// golden and zombie points.
					_clearPoint = GameInfo.clearPoint * GameInfo.switchUpCombo;
					
					// A golden egg icon appears at the touched cell when the combo reaches
					// goldenEggCutline2 or enough eggs matched at once.
					if(GameInfo.switchUpCombo >= GameInfo.goldenEggCutline2 || GameInfo.matchEggData.Count >= GameInfo.goldenEggCutline){
						Vector2 currentShell = new Vector2(0, 0);
						currentShell.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * GameInfo.touchedShell.row;
						currentShell.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * GameInfo.touchedShell.col;
						GameObject go = Instantiate(GameInfo.gameEngine.goldenEggIcon) as GameObject;
						go.transform.position = new Vector3(currentShell.x, currentShell.y, go.transform.position.z);
						
						
					}
					break;
				case GameInfo.GameModes.switchUp :
					GameInfo.globalTimer += GameInfo.clearTime * (GameInfo.switchUpCombo * 1.2f);
					
					if(GameInfo.switchUpCombo > 2){
						snd_txt = GameInfo.switchUpCombo.ToString() + " combos!";
					}
					_clearPoint = GameInfo.clearPoint * GameInfo.switchUpCombo;
					
					if(GameInfo.switchUpCombo >= GameInfo.goldenEggCutline2 || GameInfo.matchEggData.Count >= GameInfo.goldenEggCutline){
						Vector2 currentShell = new Vector2(0, 0);
						currentShell.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * GameInfo.touchedShell.row;
						currentShell.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * GameInfo.touchedShell.col;
						GameObject go = Instantiate(GameInfo.gameEngine.goldenEggIcon) as GameObject;
						go.transform.position = new Vector3(currentShell.x, currentShell.y, go.transform.position.z);
					}
					break;
				case GameInfo.GameModes.drawnUp :
					// drawnUp scales by the number of eggs drawn instead of by combo, and shows
					// its message only when the golden threshold is met.
					GameInfo.globalTimer += GameInfo.clearTime * (GameInfo.drawnUpCount * 1.2f);
					_clearPoint = GameInfo.clearPoint * GameInfo.drawnUpCount;
					if(GameInfo.drawnUpCount >= GameInfo.goldenEggCutline){
						snd_txt = GameInfo.drawnUpCount.ToString() + " eggs!";
						
						Vector2 currentShell = new Vector2(0, 0);
						currentShell.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * GameInfo.touchedShell.row;
						currentShell.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * GameInfo.touchedShell.col;
						GameObject go = Instantiate(GameInfo.gameEngine.goldenEggIcon) as GameObject;
						go.transform.position = new Vector3(currentShell.x, currentShell.y, go.transform.position.z);
					}
					break;
			}
			if(GameInfo.globalTimer > GameInfo.waveTimer) GameInfo.globalTimer = GameInfo.waveTimer;
			
			// Moves every accumulated point into the score, then clears the accumulators so
			// nothing counts twice.
			GameInfo.currentScore += _clearPoint + _goldenEggPoint + _zombieEggPoint;
			_clearPoint = 0;
			_goldenEggPoint = 0;
			_zombieEggPoint = 0;
			
			if(snd_txt != string.Empty){
				ShowMessageViewer(0, snd_txt, "ffffff", 0);
			}
		}
	}
	
	public void CheckingWaveUp(){
		// Does nothing while an object named WaveCover(Clone) exists, such as the cover created by
		// WaveComplete, so one wave cannot complete twice.
		if(GameInfo.clearCount >= GameInfo.waveCutline
			&& GameObject.Find("WaveCover(Clone)") == null){
			WaveComplete();
		}
	}
	
	public void WaveComplete(){
		// The best wave for each mode is recorded only when gameCenter is set. It stores the wave
		// just finished, before the increment.
		if(GameInfo.gameCenter){
			switch(GameInfo.gameMode){
				case GameInfo.GameModes.lineUp :
					if(GameInfo.lineUPFinalWave < GameInfo.currentWave){
						GameInfo.lineUPFinalWave = GameInfo.currentWave;
					}
					break;
				case GameInfo.GameModes.switchUp :
					if(GameInfo.switchUpFinalWave < GameInfo.currentWave){
						GameInfo.switchUpFinalWave = GameInfo.currentWave;
					}
					break;
				case GameInfo.GameModes.drawnUp :
					if(GameInfo.drawnUPFinalWave < GameInfo.currentWave){
						GameInfo.drawnUPFinalWave = GameInfo.currentWave;
					}
					break;
			}
		}
		GameInfo.currentWave++;
		Instantiate(GameInfo.gameEngine.waveCover);
		ResetWaveData();
	}
	
	public void ResetWaveData(){
		// Egg variety grows by one every eggCutline waves, capped at totalEggs. With defaultEggs
		// 4, eggCutline 3 and wave 7, maxEgg is 4 + 2 = 6.
		int totalcnt = GameInfo.currentWave / GameInfo.eggCutline;
		GameInfo.maxEgg = GameInfo.defaultEggs + totalcnt;
		if(GameInfo.maxEgg > GameInfo.totalEggs) GameInfo.maxEgg = GameInfo.totalEggs;
		
		totalcnt = GameInfo.currentWave / GameInfo.ZombieEggCutline;
		// Zombies per wave equal wave − 1, and each pair adds one clear to waveCutline. At wave 5
		// the count is 4, the cutline rises by 2 and the max is 4; at wave 8 the max is capped at
		// 5.
		GameInfo.ZombieEggCount = GameInfo.currentWave - 1;
		GameInfo.waveCutline = GameInfo.waveCutlineDefault + (GameInfo.ZombieEggCount / 2);
		GameInfo.ZombieEggMax = GameInfo.ZombieEggCount;
		if(GameInfo.ZombieEggMax > 5) GameInfo.ZombieEggMax = 5;
		// Outside lineUp, zombies already on the board are added to the cap.
		if(GameInfo.gameMode != GameInfo.GameModes.lineUp){
			GameInfo.ZombieEggMax += GameInfo.currentZombieEggs;
		}
	}
	
	// Button Events
	public void BtnPause(){
		if(GameInfo.gameStatus == GameInfo.GameStatus.play){
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 1); // sound
			btnPause.PlayAnim(1);
			GameInfo.gameStatus = GameInfo.GameStatus.goPause;
		}
	}
	
	public void BtnItem_1(){
		if(GameInfo.gameStatus == GameInfo.GameStatus.play 
			&& GameInfo.useItem == 0
			&& GameInfo.itemCount >= GameInfo.item_1_Cost
			){
			GameInfo.useItem = 1;
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 1); // sound
			ItemBtnSwitchStatus(1, 1);
		}
	}
	
	public void BtnItem_2(){
		if(GameInfo.gameStatus == GameInfo.GameStatus.play
			&& GameInfo.useItem == 0
			&& GameInfo.itemCount >= GameInfo.item_2_Cost
			){
			GameInfo.useItem = 2;
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 1); // sound
			ItemBtnSwitchStatus(2, 1);
		}
	}
	
	public void BtnItem_3(){
		if(GameInfo.gameStatus == GameInfo.GameStatus.play 
			&& GameInfo.useItem == 0
			&& GameInfo.itemCount >= GameInfo.item_3_Cost
			){
			GameInfo.useItem = 3;
			ItemBtnSwitchStatus(3, 1);
			UseItem();
		}
	}
	
	public void BtnItem_4(){
		if(GameInfo.gameStatus == GameInfo.GameStatus.play
			&& GameInfo.useItem == 0
			&& GameInfo.itemCount >= GameInfo.item_4_Cost
			){
			GameInfo.useItem = 4;
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 1); // sound
			ItemBtnSwitchStatus(4, 1);
			UseItem();
		}
	}
	
	public void ResetItemBtns(){
		// Runs as a coroutine so the 0.2 s delay does not block the caller.
		StartCoroutine(ResetItemBtns2());
	}
	
	IEnumerator ResetItemBtns2(){
		yield return new WaitForSeconds(0.2f);
		// Clears the pending item only after the delay, so a touch in the same moment is not
		// treated as a new button press.
		GameInfo.useItem = 0;
		if(GameInfo.itemCount >= GameInfo.item_1_Cost){
			ItemBtnSwitchStatus(1, 0);
		}else{
			ItemBtnSwitchStatus(1, 1);
		}
		if(GameInfo.itemCount >= GameInfo.item_2_Cost){
			ItemBtnSwitchStatus(2, 0);
		}else{
			ItemBtnSwitchStatus(2, 1);
		}
		if(GameInfo.itemCount >= GameInfo.item_3_Cost){
			ItemBtnSwitchStatus(3, 0);
		}else{
			ItemBtnSwitchStatus(3, 1);
		}
		// The fourth item also needs at least one zombie egg on the board to be offered.
		if(GameInfo.itemCount >= GameInfo.item_4_Cost && GameInfo.currentZombieEggs > 0){
			ItemBtnSwitchStatus(4, 0);
		}else{
			ItemBtnSwitchStatus(4, 1);
		}
	}
	
	/// <summary>
	/// Animation 0 is used for an available button and 1 for one that is pending or unaffordable.
	/// An id outside 1 to 4 does nothing.
	/// </summary>
	void ItemBtnSwitchStatus(int id, int flag){
		switch(id){
			case 1 :
				btnItem_1.PlayAnim(flag);
				break;
			case 2 :
				btnItem_2.PlayAnim(flag);
				break;
			case 3 :
				btnItem_3.PlayAnim(flag);
				break;
			case 4 :
				btnItem_4.PlayAnim(flag);
				break;
		}
	}
	
	// Use Item
	IEnumerator UseItem1(){
		// pauseTime blocks new touches in Update, and itemEffect blocks scoring, for the whole
		// effect.
		GameInfo.pauseTime = true;
		GameInfo.itemEffect = true;
		Vector2 currentShell = new Vector2(0, 0);
		currentShell.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * GameInfo.touchedShell.row;
		currentShell.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * GameInfo.touchedShell.col;
		GameObject go = Instantiate(GameInfo.gameEngine.itemEffect[0]) as GameObject;
		go.transform.position = new Vector3(currentShell.x + 0.5f, currentShell.y + 0.5f, go.transform.position.z);
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker3, 18); // sound
		yield return new WaitForSeconds(0.5f);
		Destroy(go);
		// The cost is taken after the animation. The change in item count is what makes Update
		// reset useItem.
		GameInfo.itemCount -= GameInfo.item_1_Cost;

		string _id = string.Empty;
		switch(GameInfo.gameMode){
		case GameInfo.GameModes.lineUp :
			_id = GameInfo.touchedShell.row.ToString() + "." + GameInfo.touchedShell.col.ToString();
			GameInfo.matchEggData.Add(_id);
			StartCoroutine(_gameLineUp.RemoveMatchEggData());
			break;
		case GameInfo.GameModes.switchUp :
			_id = GameInfo.touchedShell.row.ToString() + "." + GameInfo.touchedShell.col.ToString();
			GameInfo.matchEggData.Add(_id);
			StartCoroutine(_gameSwitchUp.RemoveMatchEggData());
			break;
		case GameInfo.GameModes.drawnUp :
			// In drawnUp the draw chain is reset before the touched egg is drawn and checked.
			_gameDrawnUp.previousEgg.row = -1;
			_gameDrawnUp.previousEgg.col = -1;
			GameInfo.drawnUpCount = 0;
			_gameDrawnUp.DrawnEgg();
			
			StartCoroutine(_gameDrawnUp.ValidDrawnEggData());
			break;
		}

		yield return new WaitForSeconds(0.5f);
		GameInfo.pauseTime = false;
		GameInfo.itemEffect = false;
	}
	
	IEnumerator UseItem2(){
		GameInfo.pauseTime = true;
		GameInfo.itemEffect = true;
		Vector2 currentShell = new Vector2(0, 0);
		currentShell.y = GameInfo.beginShell.y - GameInfo.shellInfo.height * GameInfo.touchedShell.row;
		currentShell.x = GameInfo.beginShell.x - GameInfo.shellInfo.width * GameInfo.touchedShell.col;
		GameObject go = Instantiate(GameInfo.gameEngine.itemEffect[1]) as GameObject;
		// Two effect stages play at the touched cell, 1.0 s and then 0.6 s, before the cost is
		// paid and nearby eggs are cleared.
		go.transform.position = new Vector3(currentShell.x - 0.1f, currentShell.y + 0.3f, go.transform.position.z);
		yield return new WaitForSeconds(1.0f);
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker3, 19); // sound
		Destroy(go);
		go = Instantiate(GameInfo.gameEngine.itemEffect[2]) as GameObject;
		go.transform.position = new Vector3(currentShell.x, currentShell.y + 0.3f, go.transform.position.z);
		yield return new WaitForSeconds(0.6f);
		Destroy(go);

		GameInfo.itemCount -= GameInfo.item_2_Cost;

		switch(GameInfo.gameMode){
		case GameInfo.GameModes.lineUp :
			_gameLineUp.FindNearingEggs2();
			StartCoroutine(_gameLineUp.RemoveMatchEggData());
			break;
		case GameInfo.GameModes.switchUp :
			_gameSwitchUp.FindNearingEggs2();
			StartCoroutine(_gameSwitchUp.RemoveMatchEggData());
			break;
		case GameInfo.GameModes.drawnUp :
			_gameDrawnUp.previousEgg.row = -1;
			_gameDrawnUp.previousEgg.col = -1;
			GameInfo.drawnUpCount = 0;
			_gameDrawnUp.FindNearingEggs2();
			_gameDrawnUp.DrawnEgg();
			
			StartCoroutine(_gameDrawnUp.ValidDrawnEggData());
			break;
		}

		yield return new WaitForSeconds(0.5f);
		GameInfo.pauseTime = false;
		GameInfo.itemEffect = false;
	}
	
	public IEnumerator UseItem4(){
		GameInfo.pauseTime = true;
		yield return new WaitForSeconds(0.1f);
		EggController egg = null;
		
		// Zombies are cured from the bottom row upward and left to right, one every 0.3 s.
		for(int i=GameInfo.maxShell.row-1; i>=0; i--){
			for(int j=0; j<GameInfo.maxShell.col; j++){
				if(GameInfo.shellBox[i, j] != null){
					egg = GameInfo.shellBox[i, j].GetComponent(typeof(EggController)) as EggController;
					if(egg.status == GameInfo.EggStatus.zombie){
						egg.ZombieEgg("off");	
						yield return new WaitForSeconds(0.3f);
					}
				}
			}
		}
		
		GameInfo.itemCount -= GameInfo.item_4_Cost;

		// Resets useItem straight away, because a fourth-item press never waits for a touch.
		GameInfo.useItem = 0;
		ResetItemBtns();
		
		yield return new WaitForSeconds(0.5f);
		GameInfo.pauseTime = false;
	}
	
	public void UseItem(){
		if(GameInfo.useItem == 1){
			StartCoroutine(UseItem1());
		}else if(GameInfo.useItem == 2){
			StartCoroutine(UseItem2());
		}else if(GameInfo.useItem == 3){
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 13); // sound
			// The third item fills the wave timer at once and pays its cost. Its pending state
			// ends through the item count change picked up in Update.
			GameInfo.globalTimer = GameInfo.waveTimer;
			GameInfo.itemCount -= GameInfo.item_3_Cost;
		}else if(GameInfo.useItem == 4){
			StartCoroutine(UseItem4());
		}
	}

	void ShowMessageViewer(int mode, string txt, string color, int snd){
		// Each message creates its own viewer object from the msgViewer prefab; the mode argument
		// is not read.
		GameObject go = Instantiate(msgViewer) as GameObject;
		MsgViewer2 _msgViewer = go.GetComponent(typeof(MsgViewer2)) as MsgViewer2;
		_msgViewer.OpenViewer(txt, color, snd);
	}
}
