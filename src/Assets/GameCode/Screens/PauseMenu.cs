/*
 * Drives the in-game pause overlay. It switches to the pause music on start, drops falling leaves
 * at random intervals, and maps taps on its buttons to continuing, saving and quitting to game
 * select, or toggling in-game sound. It keeps its own press flag rather than the shared one and
 * ignores taps while GameInfo.movingCamera is set. The overlay removes itself once the status
 * moves to play, ready, gameOver or gameSelect.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	public GameInfo.button_info[] buttons;
	public SpriteText btnContinue;
	public SpriteText btnQuit;
	public SpriteText btnSound;

	public GameObject fallingLeaf;
	private float _fallingLeaf_Timer = 0f;
	private float _fallingLeaf_interval = 6f;
	private bool _mouseDown = false;
	private string _input_touched = string.Empty;


	// Use this for initialization
	void Start () {	
		float _x = this.transform.position.x;
		Vector3 _v3 = Vector3.zero;
		for (int n=0;n<buttons.Length;n++){
			_v3 = buttons[n].obj.transform.position;
			buttons[n].pos = new Vector2(_v3.x-_x,_v3.y);
		}
		if (GameInfo.muteInGame){
			btnSound.Text = "[#000000]SOUND OFF";
		}else{
			btnSound.Text = "[#ffff00]SOUND ON";
		}	

		GameInfo.gameEngine.BgmPlayer("gameBgmPause",true);
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0)) {
			if (!_mouseDown && _input_touched == string.Empty && !GameInfo.movingCamera) {
				GetTouchedObj();
			}
			_mouseDown = true;
		} else if (Input.GetMouseButtonUp(0)) {
			_mouseDown = false;
		}

		this.FallingLeaf();

		if (GameInfo.gameStatus == GameInfo.GameStatus.gameSelect || GameInfo.gameStatus == GameInfo.GameStatus.gameOver || GameInfo.gameStatus == GameInfo.GameStatus.ready || GameInfo.gameStatus == GameInfo.GameStatus.gameOver || GameInfo.gameStatus == GameInfo.GameStatus.play) {
			Destroy(this.gameObject);
		}
	}

	void GetTouchedObj () {
		GameInfo.GetInputPosition();
		// Cleared first so a miss leaves nothing selected.
		_input_touched = string.Empty;
		for (int n=0;n<buttons.Length;n++){
			if (Mathf.Abs(buttons[n].pos.x-GameInfo.inputPosition.x)<buttons[n].scale.width && Mathf.Abs(buttons[n].pos.y-GameInfo.inputPosition.y)<buttons[n].scale.height){
				_input_touched = buttons[n].obj.name;
				break;
			}
		}
		if (_input_touched != string.Empty){
			PlayEvent();
		}
	}

	void FallingLeaf () {
		_fallingLeaf_Timer -=Time.deltaTime;
		// The timer starts at 0, so the first leaf falls on the first frame; later gaps are 1 to 6
		// seconds.
		if (_fallingLeaf_Timer< 0){
			Instantiate(fallingLeaf);
			_fallingLeaf_Timer = Random.Range(1f,_fallingLeaf_interval);
		}
	}

	void PlayEvent () {
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,1);
		switch (_input_touched) {
			case "BtnContinue":
				GameInfo.gameEngine.BgmPlayer("gameBgmStart",true);
				btnContinue.Text = "[#000000]CONTINUE";
				GameInfo.gameStatus = GameInfo.GameStatus.goGameContinue;
				break;

			case "BtnQuit":
				btnQuit.Text = "[#000000]SAVE & QUIT";
				EncryptedPlayerPrefs.SetGameSave();
				GameInfo.gameStatus = GameInfo.GameStatus.goGameSelect;
				break;

			case "BtnSound":
				// The label is chosen from muteInGame before the mute call, then the game save is
				// written.
				if (!GameInfo.muteInGame) {
					btnSound.Text = "[#000000]SOUND OFF";
					GameInfo.gameEngine.BgmPlayer("mute",true);
				}else{
					btnSound.Text = "[#ffff00]SOUND ON";
					GameInfo.gameEngine.BgmPlayer("mute",false);
				}
				EncryptedPlayerPrefs.SetGameSave();
				break;
		}
		// Only the sound toggle frees input again. Continue and quit keep the selection until the
		// overlay is destroyed.
		if (_input_touched == "BtnSound"){
			_input_touched = string.Empty;
		}
	}
}
