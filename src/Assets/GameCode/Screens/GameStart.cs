/*
 * Runs the screen shown after a mode is chosen. Start caches button positions, titles the screen
 * by GameInfo.gameMode, greys CONTINUE when no save is found and shows the top score from Game
 * Center or local storage. Update routes Escape and clicks through GetTouchedObj to the PlayEvent
 * coroutine, spawns falling leaves and destroys the object when gameStatus reaches a listed state.
 * PlayEvent either drops the main-menu button and returns to mode selection, opens help and later
 * re-enables input, or sets GameInfo.newGame and goes on to help or to the game. Input needs an
 * empty _input_touched, GameInfo.openHelp false and gameStatus equal to gameStart.
 */
using UnityEngine;
using System;
using System.Collections;

// ゲームモード選択後の新規 or 継続選択画面のアクション
// 表示されるボタンは、この画面を呼び出す祖先（GameSelect）の子供として存在する（兄弟ではない）
// アクションは、ボタンが降ってくるアニメーション、画面を解除する
public class GameStart : MonoBehaviour {
	
	public GameInfo.button_info[] 	buttons;					// ボタンの座標情報
	private string 					_input_touched = string.Empty;
	private Transform				_input_touched_tf;
	/// <summary>
	/// Text values start with a [#rrggbb] colour tag; the title is drawn in orange over a black
	/// copy held in gameModeTitleBg.
	/// </summary>
	public SpriteText				gameModeTitle;
	public SpriteText				gameModeTitleBg;
	public SpriteText				btnNewGame;
	public SpriteText				btnContinue;
	public SpriteText				btnHelp;
	public SpriteText				hiScore;				// ハイスコア表示
	public SpriteText				hiScoreName;			// ハイスコアの名前表示
	public GameObject				gameCenterLogo;
	public GameObject				fallingLeaf;
	/// <summary>
	/// Counts down in seconds; it starts at 0, so a leaf is spawned on the first frame with a
	/// positive deltaTime.
	/// </summary>
	private float					_fallingLeaf_Timer;
	/// <summary>
	/// Upper bound of the random wait between leaves; each wait is drawn between 1 and this value.
	/// </summary>
	private float					_fallingLeaf_interval = 6f;	// ランダム出現間隔
	/// <summary>
	/// Set once in Start; when false a CONTINUE press is dropped and the lock released.
	/// </summary>
	private bool					_findSaveData;			// セーブデータがあれば true
	private string[]				_list;					// ハイスコア用

	/// <summary>
	/// Only an object named exactly "GameStart" is destroyed here; an instance with any other name
	/// keeps running.
	/// </summary>
	private void Awake() {
		// 途中であれば、GameStartのみは自分で消す
		if(name=="GameStart") Destroy(gameObject);
	}
	
	private void Start() {
		float _orgX = transform.position.x;	// 自身(ゲームから見たroot))が子供を配置したときの左右位置を得る
		Vector3	_buf = Vector3.zero;		// 座標情報取得用
		for(int i=0; i<buttons.Length; i++) {
			_buf = buttons[i].obj.transform.position;									// ボタンの中心位置の取得
			buttons[i].pos = new Vector2(_buf.x - _orgX, _buf.y);	// ボタンの座標情報を格納
		}
		
		// ゲームモードにあわせてタイトル設定
		switch(GameInfo.gameMode) {
			case GameInfo.GameModes.lineUp:
				gameModeTitle.Text   = "[#fc6c03]Line-Up";
				gameModeTitleBg.Text = "[#000000]Line-Up";
				break;
			case GameInfo.GameModes.switchUp:
				gameModeTitle.Text   = "[#fc6c03]Switch-Up";
				gameModeTitleBg.Text = "[#000000]Switch-Up";
				break;
			case GameInfo.GameModes.drawnUp:
				gameModeTitle.Text   = "[#fc6c03]Drawn-Up";
				gameModeTitleBg.Text = "[#000000]Drawn-Up";
				break;
		}
		// セーブデータあるかどうか
		_findSaveData = EncryptedPlayerPrefs.FindGameSave();
		// CONTINUE is drawn in black when no save exists, and GetTouchedObj refuses the press.
		if(!_findSaveData) btnContinue.Text = "[#000000]CONTINUE";	// セーブデータなしはCONTINUEにマスク
		// ハイスコア表示
		if(GameInfo.gameCenter) {
			// With Game Center the label is filled when LoadHiScoresDataGC runs and reads
			// GameInfo.scores; the local path fills it at once.
			GameCenterBinding.retrieveScores(false, GameCenterLeaderboardTimeScope.AllTime, 1, 1, GameInfo.GetLeaderboardID());
		} else {
			gameCenterLogo.SetActiveRecursively(false);			// GameCenterのロゴを消す
			LoadHiScoresDataLocal();
		}
	}

	private void Update () {
		// for Android back key
		if(Input.GetKeyDown(KeyCode.Escape)&&
			(_input_touched==string.Empty)&&
			(GameInfo.openHelp==false)&&
			(GameInfo.gameStatus==GameInfo.GameStatus.gameStart) ) {	// ゲームセレクト、ヘルプ中動作しない
			// Escape acts as a press on buttons[2], but only while no help panel is open and the
			// status is still gameStart.
			_input_touched = buttons[2].obj.name;				// タッチ同様、「到着後にブロック」解除
			_input_touched_tf = buttons[2].obj.transform;		// 着弾場所を知るための座標
			StartCoroutine("PlayEvent");
		}
		if(Input.GetMouseButtonDown(0)) {				// と言うか、タッチパネルのタッチ処理があるのでそちら優先
			if((!GameInfo.mouseDown)&&
				(_input_touched==string.Empty)&&
				(GameInfo.openHelp==false)&&
				(GameInfo.gameStatus==GameInfo.GameStatus.gameStart) )	// ゲームセレクト、ヘルプ中動作しない
					GetTouchedObj();
			GameInfo.mouseDown = true;
		} else if(Input.GetMouseButtonUp(0)) {			// マウスボタンを「押し上げ」たら
			GameInfo.mouseDown = false;
		}
		// 落ち葉演出
		FallingLeaf();
		if(
			( (GameInfo.gameStatus==GameInfo.GameStatus.gameSelect) || 	// ゲームの種類選択
			  (GameInfo.gameStatus==GameInfo.GameStatus.play) ||		// ゲームスタート
			  (GameInfo.gameStatus==GameInfo.GameStatus.mainMenu) || 	// ゲームスタート
			  (GameInfo.gameStatus==GameInfo.GameStatus.hiScores) || 	// ハイスコア
			  (GameInfo.gameStatus==GameInfo.GameStatus.options) )		// オプション		
		) Destroy(gameObject);
	}
	
	// タッチされた画面のピクセル位置を取得
	// _inputPositionを更新する
	private void GetTouchedObj() {
		GameInfo.GetInputPosition();			// タッチされた画面のピクセル位置取得
		// Same hit test as the other screens: within scale.width and scale.height of the cached
		// pos, first match in array order.
		for(int i=0; i<buttons.Length; i++) {	// 画面に登場するボタンのすべてを当たり判定
			// 入力位置とボタンの座標の差を比較し、メニュー範囲内にあるか調べる
			if( (Mathf.Abs(buttons[i].pos.x - GameInfo.inputPosition.x) < (buttons[i].scale.width))
				&&
				(Mathf.Abs(buttons[i].pos.y - GameInfo.inputPosition.y) < (buttons[i].scale.height))
			) {															// タッチしたものがボタンだったので
				_input_touched    = buttons[i].obj.name;				// タッチした、サポート機能名取得
				_input_touched_tf = buttons[i].obj.transform;			// 指した座標
				break;
			}
		}
		// ボタン上のみをタッチしたとき
		if(_input_touched!=string.Empty) {
			// ボタンセレクトの処理中
			if(_input_touched!="BtnContinue") {							// 「最初から」はそのまま
				StartCoroutine("PlayEvent");
			} else {
				// Without a save the lock is cleared, so the player can press another button
				// straight away.
				if(_findSaveData) StartCoroutine("PlayEvent");			// セーブデータあれば続ける
				else _input_touched = string.Empty;
			}
		}
	}
	
	// 落ち葉1枚降らせる
	private void FallingLeaf() {
		// When the timer goes below zero, one copy of the leaf prefab is made and the next wait is
		// drawn between 1 and 6 seconds, e.g. timer 0.01 and deltaTime 0.016 gives -0.006 and a
		// spawn.
		_fallingLeaf_Timer -= Time.deltaTime;
		if(_fallingLeaf_Timer < 0f) {
			Instantiate(fallingLeaf);										// 生成
			_fallingLeaf_Timer = UnityEngine.Random.Range(1f,_fallingLeaf_interval);	// 再設定
		}
	}
	
	// ボタンのタッチ時のアニメーション
	private IEnumerator PlayEvent() {
		// 間引くイベント発生までの時間
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 1);
		yield return new WaitForSeconds(0.2f);
		
		Transform 	tf   	= _input_touched_tf;
		float		_speed 	= GameInfo.menuDropSpeed;
		float		_z   	= 0f;
		float		max		= 0f;
		// Only BtnMainMenu sets max; the other buttons never enter the drop loop, so max stays
		// unused for them.
		switch(_input_touched) {
			case "BtnMainMenu":
				max = -10f;
				break;
			case "BtnContinue" :
				// GameInfo.newGame tells the later game screen whether to continue from the save;
				// the label turns black and reads LOADING.
				GameInfo.newGame = false;
				btnContinue.Text = "[#000000]LOADING...";
				break;
			case "BtnNewGame" :
				GameInfo.newGame = true;
				btnNewGame.Text = "[#000000]LOADING...";
				break;
			case "BtnHelp" :
				// openHelp blocks this screen's input until the Help panel clears it on closing.
				GameInfo.openHelp = true;
				btnHelp.Text = "[#000000]HELP";
				yield return new WaitForSeconds(0.5f);
				GameInfo.gameEngine.OpenHelp();
				break;
		}
		
		if(_input_touched=="BtnMainMenu") {
			while(true) {
				// 降る処理
				_z = tf.position.y - _speed;
				tf.position = new Vector3(tf.position.x, _z, tf.position.z);	// 座標にセット
				// 降りきったら抜ける
				if(_z < max) break;
				yield return true;
			}
			GameInfo.gameStatus = GameInfo.GameStatus.goGameSelect; // 画面遷移:ゲームモード選択
		} else if(_input_touched=="BtnHelp") {
			// After two seconds the label returns to white and the lock is cleared; input still
			// waits for openHelp to become false.
			yield return new WaitForSeconds(2f);
			btnHelp.Text = "[#FFFFFF]HELP";
			_input_touched = string.Empty;
		} else {
			// New game or continue: when the mode's showHelp flag is set, the status becomes help
			// and the panel opens after 0.5 s, and Help sets goGame when it closes; otherwise the
			// game starts at once.
			switch(GameInfo.gameMode) {
				case GameInfo.GameModes.lineUp :				// Line-Up
					if(GameInfo.showHelpLineUp) {				// ヘルプ表示設定によって
						GameInfo.gameStatus = GameInfo.GameStatus.help;
						yield return new WaitForSeconds(0.5f);
						GameInfo.gameEngine.OpenHelp();
					} else GameInfo.gameStatus = GameInfo.GameStatus.goGame;	// 画面遷移:ゲームスタート
					break;
				case GameInfo.GameModes.switchUp :				// Switch-Up
					if(GameInfo.showHelpSwitchUp) {				// ヘルプ表示設定によって
						GameInfo.gameStatus = GameInfo.GameStatus.help;
						yield return new WaitForSeconds(0.5f);
						GameInfo.gameEngine.OpenHelp();
					} else GameInfo.gameStatus = GameInfo.GameStatus.goGame;	// 画面遷移:ゲームスタート
					break;
				case GameInfo.GameModes.drawnUp:
					if(GameInfo.showHelpDrawnUp) {				// ヘルプ表示設定によって
						GameInfo.gameStatus = GameInfo.GameStatus.help;
						yield return new WaitForSeconds(0.5f);
						GameInfo.gameEngine.OpenHelp();
					} else GameInfo.gameStatus = GameInfo.GameStatus.goGame;	// 画面遷移:ゲームスタート
					break;
			}
		}
	}
	
	// ハイスコア表示
	public void LoadHiScoresDataGC() {
		Debug.Log("LoadHiScoresDataGC " + GameInfo.scores.Count);
		// Only the first entry is shown; an empty list leaves the labels as they were.
		if(GameInfo.scores.Count>0) {
			hiScore.Text   = "[#ffffff]" + GameInfo.GetCurrencyNumber(GameInfo.scores[0].value);
			hiScoreName.Text = "[#ffffff]" + GameInfo.scores[0].alias;
		}
	}
	
	// ハイスコア表示
	private void LoadHiScoresDataLocal() {
		_list = EncryptedPlayerPrefs.GetHiScoresData();
		if(_list.Length>0) {
			// Each record has the form name|score|..., and the score field goes through int.Parse,
			// so a non-numeric score throws here.
			string[] _data = _list[0].Split('|');	// 名前,ｽｺｱ,ゲームｺﾝﾃﾆｭｰﾌﾗｸﾞ
			hiScore.Text   = "[#ffffff]" + GameInfo.GetCurrencyNumber(int.Parse(_data[1]));
			hiScoreName.Text = "[#ffffff]" + _data[0];
		}
	}
}
