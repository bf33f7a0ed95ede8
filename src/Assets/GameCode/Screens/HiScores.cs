/*
 * Shows a five-row high-score table for the current mode, from Game Center or from local storage,
 * with tabs to switch mode. When Game Center is on, it also shows a sliding tab with leaderboard
 * and achievements buttons. Update sends Escape and clicks through GetTouchedObj to the PlayEvent
 * coroutine. Mode buttons change GameInfo.gameMode and refill the table, and the main-menu button
 * drops and then sets goMainMenu. The Game Center button starts GoUp or GoDown, which re-cache
 * button positions once the tab stops. The public LoadHiScoresDataGC and GetMyRank fill rows from
 * GameInfo.scores and GameInfo.playerScore.
 */
using UnityEngine;
using System;
using System.Collections;

// ハイスコア画面のアクション
// 表示されるボタンは、この画面を呼び出す祖先（MainMenu）の子供として存在する（兄弟ではない）
// アクションは、ボタンが降ってくるアニメーション、画面を解除する
public class HiScores : MonoBehaviour {
	
	public GameInfo.button_info[] 	buttons;					// ボタンの座標情報
	private string 					_input_touched = string.Empty;
	private Transform				_input_touched_tf;
	private string[]				_list;						// ハイスコア用
	/// <summary>
	/// Rows of the table; LoadHiScoresData writes five rows, so this needs at least five entries.
	/// </summary>
	public list_info[]				lists;						// ハイスコアテーブル情報
	public list_info				myrank;						// マイスコア
	public SpriteText				btnLineUp;					// Line-Up
	public SpriteText				btnSwitchUp;				// Switch-Up
	public SpriteText				btnDrawnUp;					// Drawn-Up
	public GameObject				gameCenter;					// gameCenterタブ
	[System.Serializable]
	public class list_info {									// テーブル情報格納用
		public SpriteText	rank;
		public SpriteText	name;
		public SpriteText	score;
	}
	/// <summary>
	/// Mode whose tab was highlighted before, so its label can be reset to white; it holds the enum
	/// default until a mode button is pressed.
	/// </summary>
	private GameInfo.GameModes		_preGameMode;
	private Transform				_tf;
	private float					_y;
	private float					_speed = 0.15f;				// タブの移動速度
	private float					_open_y = -0.5f;			// タブの設置高さ
	/// <summary>
	/// Start replaces this with the tab's own y when Game Center is on, so GoDown returns it to
	/// where it began.
	/// </summary>
	private float					_close_y = -5.1f;			// タブの設置高さ
	/// <summary>
	/// Tracks which way the next Game Center press moves the tab.
	/// </summary>
	private string					_status = "close";			// open or close

	private void Start () {
		ResetButtonInfo();
		// ハイスコア表示
		if(GameInfo.gameStatus!=GameInfo.GameStatus.mainMenu) LoadHiScoresData();
		if(GameInfo.gameCenter) gameCenter.SetActiveRecursively(true);	// GameCenterタブ表示
		else gameCenter.SetActiveRecursively(false);		// GameCenterタブを消す
		if(GameInfo.gameCenter) {
			_tf = gameCenter.gameObject.transform;				// GameCenterタブのtransform
			_close_y = _tf.position.y;							// タブの移動格納
			_speed = GameInfo.messageViewerSpeed * 3f;
		}
	}
	
	private void Update () {
		// for Android back key
		if(Input.GetKeyDown(KeyCode.Escape)&&(_input_touched==string.Empty)) {
			// Escape acts as a press on buttons[3].
			_input_touched = buttons[3].obj.name;				// タッチ同様、「到着後にブロック」解除
			_input_touched_tf = buttons[3].obj.transform;		// 着弾場所を知るための座標
			StartCoroutine("PlayEvent");
		}
		// タッチ系処理
		if(Input.GetMouseButtonDown(0)) {				// と言うか、タッチパネルのタッチ処理があるのでそちら優先
			if((!GameInfo.mouseDown)&&(_input_touched==string.Empty))	GetTouchedObj();
			GameInfo.mouseDown = true;
		} else if(Input.GetMouseButtonUp(0)) {			// マウスボタンを「押し上げ」たら
			GameInfo.mouseDown = false;
		}
		// The go* statuses that PlayEvent sets are not listed, so the screen stays until the
		// status moves on to mainMenu or gameStart.
		if(
			( (GameInfo.gameStatus==GameInfo.GameStatus.mainMenu) ||
			  (GameInfo.gameStatus==GameInfo.GameStatus.gameStart) )
		) Destroy(gameObject);
	}
	
	// タッチされた画面のピクセル位置を取得
	// _inputPositionを更新する
	private void GetTouchedObj() {
		GameInfo.GetInputPosition();			// タッチされた画面のピクセル位置取得
		// Hits on the cached pos within scale.width and scale.height; first match in array order
		// wins.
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
		if(_input_touched!=string.Empty) StartCoroutine("PlayEvent");	// メニューボタンイベントへ
	}
	
	// ハイスコア表示
	private void LoadHiScoresData() {
		// ボタンカラーリセット
		switch(_preGameMode) {																// 直前のステージのボタン色リセット
			// The previous tab is reset to white before the current one is painted orange; if both
			// are the same mode, the orange write comes second and wins.
			case GameInfo.GameModes.lineUp:													// Line-Up
				btnLineUp.Text = "[#ffffff]Line-Up";
				break;
			case GameInfo.GameModes.switchUp:													// Switch-Up
				btnSwitchUp.Text = "[#ffffff]Switch-Up";
				break;
			case GameInfo.GameModes.drawnUp:													// Drawn-Up
				btnDrawnUp.Text = "[#ffffff]Drawn-Up";
				break;
		}
		switch(GameInfo.gameMode) {																// 今回のステージのボタン色リセット
			case GameInfo.GameModes.lineUp:														// Line-Up
				btnLineUp.Text = "[#fc6c03]Line-Up";
				break;
			case GameInfo.GameModes.switchUp:													// Switch-Up
				btnSwitchUp.Text = "[#fc6c03]Switch-Up";
				break;
			case GameInfo.GameModes.drawnUp:													// Drawn-Up
				btnDrawnUp.Text = "[#fc6c03]Drawn-Up";
				break;
		}
		
		// All five rows are reset to "-" first, so a Game Center reply that never fills them
		// leaves placeholders.
		for(int i=0; i<5; i++) {							// リストを初期化する
			lists[i].rank.Text  = "-";
			lists[i].name.Text  = "-";
			lists[i].score.Text = "-";
		}
		myrank.rank.Text	= string.Empty;
		myrank.name.Text	= string.Empty;
		myrank.score.Text	= string.Empty;
		
		if(GameInfo.gameCenter) {							// GameCenterBiding
			if(gameCenter.active==false) gameCenter.SetActiveRecursively(true);	// GameCenterタブを再表示
			// Requests the top five entries; rows are filled when LoadHiScoresDataGC runs.
			GameCenterBinding.retrieveScores(false, GameCenterLeaderboardTimeScope.AllTime, 1, 5, GameInfo.GetLeaderboardID());
		} else {											// ローカルハイスコア
			LoadHiScoresDataLocal();
		}
	}
	
	// ハイスコア表示
	public void LoadHiScoresDataGC() {
		// Zero scores leaves the placeholders; otherwise rows past the count show their rank with
		// "-", e.g. three scores fill rows 1 to 3 and rows 4 and 5 show "-".
		if(GameInfo.scores.Count>0) {						// 0件でないなら
			string _rank, _name, _score;
			for(int i=0; i<5; i++) {						// 5位まで
				if(i<GameInfo.scores.Count) {				// 1-5位まで
					_rank  = (i+1).ToString();				// _data[0]
					_name  = GameInfo.scores[i].alias;		// _data[1]
					_score = GameInfo.GetCurrencyNumber(GameInfo.scores[i].value);
				} else {									// 0スコア
					_rank  = (i+1).ToString();				// 順位
					_name  = "-";							// _data[1]
					_score = "-";							// _data[2]を加工
				}
				lists[i].rank.Text  = "[#ffffff]" + _rank;
				lists[i].name.Text  = "[#ffffff]" + _name;
				lists[i].score.Text = "[#ffffff]" + _score;
			}
		}
	}
	
	// ハイスコア表示
	private void LoadHiScoresDataLocal() {
		_list = EncryptedPlayerPrefs.GetHiScoresData();
		string _rank, _name, _score;
		for(int i=0; i<5; i++) {							// 5位まで
			if(i<_list.Length) {							// 1-5位まで
				// Records have the form name|score|...; the rank is the row number, not taken from
				// the data, and a non-numeric score makes int.Parse throw.
				string[] _data = _list[i].Split('|');		// 名前,ｽｺｱ,ゲームｺﾝﾃﾆｭｰﾌﾗｸﾞ
				_rank  = (i+1).ToString();					// _data[0]
				_name  = _data[0];							// _data[1]
				_score = GameInfo.GetCurrencyNumber(int.Parse(_data[1]));	// _data[2]
			} else {										// 0スコア
				_rank  = (i+1).ToString();					// 順位
				_name  = "-";								// _data[1]
				_score = "-";								// _data[2]を加工
			}
			lists[i].rank.Text  = "[#ffffff]" + _rank;
			lists[i].name.Text  = "[#ffffff]" + _name;
			lists[i].score.Text = "[#ffffff]" + _score;
		}
		myrank.rank.Text	= string.Empty;					// 自分の成績はクリア
		myrank.name.Text	= string.Empty;
		myrank.score.Text	= string.Empty;
	}
	
	// ボタンのタッチ時のアニメーション
	private IEnumerator PlayEvent() {
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 1);						// アニメーション
		yield return new WaitForSeconds(0.2f);						// 間引くイベント発生までの時間
		
		Transform 	tf   	= _input_touched_tf;
		float		_speed 	= GameInfo.menuDropSpeed;
		float		_z   	= 0f;
		float		max		= 0f;
		// Mode buttons refill the table right away, before the status switch below.
		switch(_input_touched) {
			case "BtnMainMenu":
				max = -10f;
				break;
			case "BtnLineUp":
				_preGameMode = GameInfo.gameMode;
				GameInfo.gameMode = GameInfo.GameModes.lineUp;
				LoadHiScoresData();
				break;
			case "BtnSwitchUp":
				_preGameMode = GameInfo.gameMode;
				GameInfo.gameMode = GameInfo.GameModes.switchUp;
				LoadHiScoresData();
				break;
			case "BtnDrawnUp":
				_preGameMode = GameInfo.gameMode;
				GameInfo.gameMode = GameInfo.GameModes.drawnUp;
				LoadHiScoresData();
				break;
		}
	
		// Only the main-menu button is dropped; the lock stays set for it so no further input is
		// taken.
		if(_input_touched=="BtnMainMenu") {
			while(true) {
				// 降る処理
				_z = tf.position.y - _speed;
				tf.position = new Vector3(tf.position.x, _z, tf.position.z);	// 座標にセット
				// 降りきったら抜ける
				if(_z < max) break;
				yield return true;
			}
		}
		
		switch(_input_touched) {
			case "BtnMainMenu":
				GameInfo.gameStatus = GameInfo.GameStatus.goMainMenu;	// メインメニュー
				break;
			case "BtnGameCenter" :
				if(GameInfo.gameCenter) {
					// Each press reverses the tab, based on _status, which GoUp and GoDown set
					// only after they finish.
					if(_status=="close") StartCoroutine("GoUp");	// タブを引き出す
					else StartCoroutine("GoDown");					// タブを押し戻す
				}
				break;
			case "BtnLeaderboard" :
				if(GameInfo.gameCenter) GameCenterBinding.showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope.AllTime, GameInfo.GetLeaderboardID());
				break;
			case "BtnAchievements" :
				if(GameInfo.gameCenter) GameCenterBinding.showAchievements();
				break;
		}
		// For every other button the lock is released, so the tabs can be pressed again.
		if(_input_touched!="BtnMainMenu") _input_touched = string.Empty;
	}
	
	// 自分のスコアを取得
	public void GetMyRank() {
		Debug.Log("GetMyRank " + GameInfo.playerScore.Count);
		// Shows the first playerScore entry in green as ME; an empty list shows dashes.
		if(GameInfo.playerScore.Count>0) {
			myrank.rank.Text	= "[#66ff00]" + GameInfo.playerScore[0].rank.ToString();
			myrank.name.Text	= "[#66ff00]ME";
			myrank.score.Text	= "[#66ff00]" + GameInfo.GetCurrencyNumber(GameInfo.playerScore[0].value);
		} else {
			myrank.rank.Text	= "[#66ff00]-";
			myrank.name.Text	= "[#66ff00]-";
			myrank.score.Text	= "[#66ff00]-";
		}
	}
	
	// GoDown
	private IEnumerator GoDown() {
		while(true) {
			// GoDown clamps y to _close_y, so the equality test ends it exactly on the stored
			// position.
			_y = _tf.position.y - _speed;							// 下に引っ込む
			if(_y < _close_y) _y = _close_y;
			_tf.position = new Vector3(_tf.position.x, _y, _tf.position.z);
			if(_y==_close_y) break;			// 収納位置まで下がったら終了
			yield return true;
		}
		// Hit boxes use cached positions, so they are refreshed after the tab has moved.
		ResetButtonInfo();											// ビュー変更時は必ず更新処理要
		_status = "close";
	}
	
	// GoUp
	private IEnumerator GoUp() {
		while(true) {
			// GoUp does not clamp and ends in the first frame above _open_y, so the tab may rest
			// up to one step higher.
			_y = _tf.position.y + _speed;							// 上に上がってくる
			_tf.position = new Vector3(_tf.position.x, _y, _tf.position.z);
			if(_y > _open_y) break;		// 表示位置まで上がったら終了
			yield return true;
		}
		ResetButtonInfo();											// ビュー変更時は必ず更新処理要
		_status = "open";
	}
	
	// ビュー変更時は必ずボタン座標の更新処理要
	private void ResetButtonInfo() {
		// Same caching as the other screens: x relative to this object, y in world units.
		float _orgX = transform.position.x;	// 自身(ゲームから見たroot))が子供を配置したときの左右位置を得る
		Vector3	_buf = Vector3.zero;		// 座標情報取得用
		for(int i=0; i<buttons.Length; i++) {
			_buf = buttons[i].obj.transform.position;									// ボタンの中心位置の取得
			buttons[i].pos = new Vector2(_buf.x - _orgX, _buf.y);	// ボタンの座標情報を格納
		}
	}
	
}
