/*
 * Runs the game-mode selection screen. Start caches each button's position, and Update turns a
 * click, a touch or the Escape key into a chosen button name. The PlayEvent coroutine then drops
 * that button down the screen and writes the chosen mode and next status into the shared GameInfo.
 * _input_touched works as a lock: once it holds a name, further presses are ignored, and nothing
 * in this class clears it, so each instance acts on one choice. The object destroys itself when
 * GameInfo.gameStatus reaches one of the states listed in Update.
 */
using UnityEngine;
using System.Collections;

// ゲームモード選択画面のアクション
// 表示されるボタンは、この画面を呼び出す祖先（MainMenu）の子供として存在する（兄弟ではない）
// アクションは、ボタンが降ってくるアニメーション、画面を解除する
public class GameSelect : MonoBehaviour {
	
	/// <summary>
	/// Each entry pairs a scene object with its hit-box half-size (scale) and a cached pos; Start
	/// fills pos and GetTouchedObj reads it.
	/// </summary>
	public GameInfo.button_info[] 	buttons;					// ボタンの座標情報
	/// <summary>
	/// Name of the chosen button; empty means no choice yet, and while it is non-empty input is
	/// ignored.
	/// </summary>
	private string 					_input_touched = string.Empty;
	private Transform				_input_touched_tf;
	
	void Start () {
		// Only x is made relative to this object; y stays in world units, e.g. this object at x 10
		// and a button at (12, 3) gives pos (2, 3).
		float _orgX = transform.position.x;	// 自身(ゲームから見たroot))が子供を配置したときの左右位置を得る
		Vector3	_buf = Vector3.zero;		// 座標情報取得用
		for(int i=0; i<buttons.Length; i++) {
			_buf = buttons[i].obj.transform.position;									// ボタンの中心位置の取得
			buttons[i].pos = new Vector2(_buf.x - _orgX, _buf.y);	// ボタンの座標情報を格納
		}
	}

	void Update () {
		// for Android back key
		if(Input.GetKeyDown(KeyCode.Escape)&&(_input_touched==string.Empty)) {
			// Escape acts as a press on buttons[2], so the order of the buttons array decides
			// which button Back triggers.
			_input_touched = buttons[2].obj.name;				// タッチ同様、「到着後にブロック」解除
			_input_touched_tf = buttons[2].obj.transform;		// 着弾場所を知るための座標
			StartCoroutine("PlayEvent");
		}
		if(Input.GetMouseButtonDown(0)) {				// と言うか、タッチパネルのタッチ処理があるのでそちら優先
			// GameInfo.mouseDown is shared with the other screens and stops a held press from
			// re-running the hit test every frame; only the first frame of a press counts.
			if((!GameInfo.mouseDown)&&(_input_touched==string.Empty))	GetTouchedObj();
			GameInfo.mouseDown = true;
		} else if(Input.GetMouseButtonUp(0)) {			// マウスボタンを「押し上げ」たら
			GameInfo.mouseDown = false;
		}
		// The go* states that PlayEvent sets are not in this list, so the screen stays until the
		// status moves on to one of these.
		if(
			( (GameInfo.gameStatus==GameInfo.GameStatus.mainMenu)  ||	// ゲームスタンバイ
			  (GameInfo.gameStatus==GameInfo.GameStatus.gameStart) ||	// ゲームスタンバイ
			  (GameInfo.gameStatus==GameInfo.GameStatus.hiScores) ||	// ハイスコア
			  (GameInfo.gameStatus==GameInfo.GameStatus.options) ||	// オプション
			  (GameInfo.gameStatus==GameInfo.GameStatus.play) )				// ゲームスタート
		) Destroy(gameObject);
	}
	
	// タッチされた画面のピクセル位置を取得
	// _inputPositionを更新する
	private void GetTouchedObj() {
		GameInfo.GetInputPosition();			// タッチされた画面のピクセル位置取得
		// A button is hit when the input lies within scale.width horizontally and scale.height
		// vertically of pos, so scale holds half-sizes, e.g. pos.x 2 and width 1.5 accept x
		// strictly between 0.5 and 3.5; the first match in array order wins.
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
		if(_input_touched!=string.Empty) StartCoroutine("PlayEvent");
	}
	
	// Line-Up、Switch-Up、Drawn-Up
	private IEnumerator PlayEvent() {
		yield return new WaitForSeconds(0.2f);

		Transform 	tf   	= _input_touched_tf;
		float		_speed 	= GameInfo.menuDropSpeed;
		float		_z   	= 0f;
		float		max		= 0f;
		// max is the y the pressed button must fall below; the sound index is 1 for the main-menu
		// button and 0 for a mode, and an unlisted name leaves max at 0 and plays nothing.
		switch(_input_touched) {
			case "BtnMainMenu":
				max = -10f;
				GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 1);
				break;
			case "BtnLineUp" :
				max = -10f;
				GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 0);
				break;
			case "BtnSwitchUp" :
				max = -8f;
				GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 0);
				break;
			case "BtnDrawnUp" :
				max = -7f;
				GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 0);
				break;
		}
		// Each frame lowers the button by menuDropSpeed and stops in the frame y drops below max,
		// so it may end up to one step past it, e.g. speed 1 from y 2 with max -7 stops at -8
		// after 10 frames.
		while(true) {
			// 降る処理
			_z = tf.position.y - _speed;
			tf.position = new Vector3(tf.position.x, _z, tf.position.z);	// 座標にセット
			// 降りきったら抜ける
			if(_z < max) break;
			yield return true;
		}
		
		// Mode and status are written only after the drop finishes, so the screen change waits for
		// the animation.
		switch(_input_touched) {
			case "BtnMainMenu":
				GameInfo.gameStatus = GameInfo.GameStatus.goMainMenu;	// 画面遷移:メインメニュー
				break;
			case "BtnLineUp" :				
				// Line-Up
				GameInfo.gameMode = GameInfo.GameModes.lineUp;
				GameInfo.gameStatus = GameInfo.GameStatus.goGameStart;	// 画面遷移:新規 or 継続選択
				break;
			case "BtnSwitchUp" :
				GameInfo.gameMode = GameInfo.GameModes.switchUp;
				GameInfo.gameStatus = GameInfo.GameStatus.goGameStart;	// 画面遷移:新規 or 継続選択
				break;
			case "BtnDrawnUp" :
				GameInfo.gameMode = GameInfo.GameModes.drawnUp;
				GameInfo.gameStatus = GameInfo.GameStatus.goGameStart;	// 画面遷移:新規 or 継続選択
				break;
		}
		
		if(GameInfo.gameCenter) {
			switch(_input_touched) {
				case "BtnLineUp" :
					break;
				case "BtnSwitchUp" :
					break;
				case "BtnDrawnUp" :
					break;
			}
		}
	}
}
