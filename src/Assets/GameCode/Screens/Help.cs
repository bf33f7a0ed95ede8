/*
 * Drives the help panel. It opens by spinning its z angle down each frame, snaps to 358 and holds,
 * and on close spins on until z is 270 or less before destroying itself. Button positions are
 * cached only when the opening ends, so touches during the spin hit nothing. BtnClose starts the
 * close and Help_checkbox toggles the "don't show again" mark. When the panel was opened with
 * status help, closing saves that mark and sets goGame. Every close clears GameInfo.openHelp.
 */
using UnityEngine;
using System.Collections;

// ヘルプ画面のアクション
public class Help : MonoBehaviour {
	
	public GameInfo.button_info[] 	buttons;					// ボタンの座標情報
	public GameObject				btnClose;					// クローズボタン
	public GameObject				btnShow;					// 次回から表示しないボタン
	public GameObject				btnX;						// 次回から表示しないチェックボックス
	private Transform				_tf;
	private float					_z;
	private float					_speed;
	private string					_flag;						// ノーマル open or close
	/// <summary>
	/// Added to this object's x before button positions are made relative, unlike the other
	/// screens.
	/// </summary>
	private float					_marginX = 9f;				// 呼ばれる画面を置く場所のX補正値
	private string 					_input_touched = string.Empty;
	/// <summary>
	/// Press state kept locally, not in the shared GameInfo.mouseDown.
	/// </summary>
	private bool					_mouseDown;
	private SpriteText				_btnCloseText;				// Close表示

	private void Start () {
		_tf    = gameObject.transform;							// 自身のtransform
		_z     = _tf.eulerAngles.z;								// オフセット加算済みの場合取得しなければならない
		// The panel spins at twice the menu spin speed.
		_speed = GameInfo.menuSpinSpeed * 2;
		_flag   = "open";										// open状態で作る
		_btnCloseText = btnClose.GetComponent(typeof(SpriteText)) as SpriteText;
		// From the gameStart screen btnShow is hidden; opened any other way, the close button
		// reads START instead.
		if(GameInfo.gameStatus==GameInfo.GameStatus.gameStart) {
			btnShow.SetActiveRecursively(false);				// ゲーム中以外は不要
		} else {
			_btnCloseText.Text = "START";
		}
		btnX.SetActiveRecursively(false);						// ゲーム中以外は不要
		GameInfo.gameEngine.AudioPlayer(audio, 20);				// 皿と皿のSEでヘルプ起動中を表現
	}

	private void Update () {
		// タッチ系処理
		if(Input.GetMouseButtonDown(0)) {
			if((!_mouseDown)&&(_input_touched==string.Empty))	GetTouchedObj();
			_mouseDown = true;
		} else if(Input.GetMouseButtonUp(0)) {			// マウスボタンを「押し上げ」たら
			_mouseDown = false;
		}
		// まず処理決定
		switch(_flag) {
			case "open" :
				// eulerAngles reports z in 0 to 360, so each frame subtracts speed until the
				// result is 0 or less, then snaps to 358, e.g. speed 4 at z 3 gives -1, so z
				// becomes 358 and the panel holds.
				_z = _tf.eulerAngles.z - _speed;
				if(_z>0) {
					_tf.eulerAngles = new Vector3(_tf.eulerAngles.x, _tf.eulerAngles.y, _z);
				} else {
					_z = 358f;										// ちょっと戻してから
					_tf.eulerAngles = new Vector3(_tf.eulerAngles.x, _tf.eulerAngles.y, _z);
					_flag = "hold";
					// ヘルプを開いたらボタンリスト更新
					float _orgX = transform.position.x + _marginX;	// ヘルプはxが-9.5の位置に置かれている
					Vector3	_buf = Vector3.zero;					// 座標情報取得用
					// Positions are cached only now, when the spin has ended, so the hit boxes
					// match where the buttons rest.
					for(int i=0; i<buttons.Length; i++) {
						_buf = buttons[i].obj.transform.position;									// ボタンの中心位置の取得
						buttons[i].pos = new Vector2(_buf.x - _orgX, _buf.y);	// ボタンの座標情報を格納
					}
				}
				break;
			case "close" :
				// Closing spins on from 358 while z is above 270, e.g. speed 4 reaches 270 after
				// 22 frames, and the next frame destroys the panel.
				if((_tf.eulerAngles.z>270)) {						// 270が以前の値
					_z = _tf.eulerAngles.z - _speed;
					_tf.eulerAngles = new Vector3(_tf.eulerAngles.x, _tf.eulerAngles.y, _z);
				} else {
					// Clearing openHelp lets GameStart accept input again.
					GameInfo.openHelp = false;						// 複数Open防止用
					if(GameInfo.gameStatus==GameInfo.GameStatus.help) {
						SaveSetting();								// ヘルプを開いてからの状態
						// Status help is set by GameStart's new or continue path, so only then is
						// the checkbox saved and the game started.
						GameInfo.gameStatus = GameInfo.GameStatus.goGame;
					}																
					Destroy(gameObject);
				}
				break;
		}
	}
	
	// タッチされた画面のピクセル位置を取得
	// _inputPositionを更新する
	private void GetTouchedObj() {
		GameInfo.GetInputPosition();			// タッチされた画面のピクセル位置取得
		for(int i=0; i<buttons.Length; i++) {	// 画面に登場するボタンのすべてを当たり判定
			// 入力位置とボタンの座標の差を比較し、メニュー範囲内にあるか調べる
			if( (Mathf.Abs(buttons[i].pos.x - GameInfo.inputPosition.x) < (buttons[i].scale.width))
				&&
				(Mathf.Abs(buttons[i].pos.y - GameInfo.inputPosition.y) < (buttons[i].scale.height))
			) {															// タッチしたものがボタンだったので
				// Unlike the other screens, no transform is kept, since nothing here is dropped.
				_input_touched    = buttons[i].obj.name;				// タッチした、サポート機能名取得
				break;
			}
		}
		// ボタン上のみをタッチしたとき
		if(_input_touched!=string.Empty) StartCoroutine("PlayEvent");
	}
	
	// ボタンイベント
	private IEnumerator PlayEvent() {
		GameInfo.gameEngine.AudioPlayer(audio, 0);
		yield return new WaitForSeconds(0.2f);

		switch(_input_touched) {
			case "BtnClose" :
				// The black tag is prepended to the current label, and the lock stays set, so the
				// close starts only once.
				_btnCloseText.Text = "[#000000]" + _btnCloseText.Text;
				yield return new WaitForSeconds(0.5f);
				_flag = "close";									// 隠す動作へ変更				
				GameInfo.gameEngine.AudioPlayer(audio, 20);
				break;
			case "Help_checkbox" :
				// Toggling btnX's active state is the stored choice that SaveSetting reads; the
				// lock is cleared so the box can be toggled again.
				if(btnX.active) btnX.SetActiveRecursively(false);	// チェックボックス切り替え
				else btnX.SetActiveRecursively(true);
				_input_touched = string.Empty;
				break;
		}
	}
	
	// ヘルプを開いてからの状態
	private void SaveSetting() {
		// Only a ticked box does anything: it turns off the current mode's help flag and saves; an
		// unticked box leaves the flags as they were.
		bool _chk = btnX.active;							// 選択データ取得
		if(_chk) {											// 隠すの☑があれば
			switch(GameInfo.gameMode) {
				case GameInfo.GameModes.lineUp :			// Line-Up
					GameInfo.showHelpLineUp = !_chk;		// 表示無効処理にして
					break;
				case GameInfo.GameModes.switchUp :			// Switch-Up
					GameInfo.showHelpSwitchUp = !_chk;		// 表示無効処理にして
					break;
				case GameInfo.GameModes.drawnUp :			// Drawn-Up
					GameInfo.showHelpDrawnUp = !_chk;		// 表示無効処理にして
					break;
			}
			EncryptedPlayerPrefs.SetMyGameData();
		}
	}
}
