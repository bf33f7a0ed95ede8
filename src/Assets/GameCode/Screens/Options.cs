/*
 * Runs the options screen. Taps are hit-tested against the buttons array; the music and sound
 * buttons switch their setting through the game engine and relabel themselves. The main-menu
 * button saves preferences, slides away and sets the status to goMainMenu. Escape acts as a press
 * of the third entry in buttons. The screen destroys itself once GameInfo.gameStatus reads
 * mainMenu.
 */
using UnityEngine;
using System.Collections;

public class Options : MonoBehaviour {
	public GameInfo.button_info[] buttons;
	private Transform _input_touched_tf;
	private string _input_touched = string.Empty;
	public SpriteText btnMusic;
	public SpriteText btnSounds;

	// Use this for initialization
	void Start () {	
		float _x = this.transform.position.x;
		Vector3 _v3 = Vector3.zero;
		for (int n=0;n<buttons.Length;n++){
			_v3 = buttons[n].obj.transform.position;
			buttons[n].pos = new Vector2(_v3.x-_x,_v3.y);
		}
		// Saved settings are loaded and shown only when the screen opens from a status other than
		// mainMenu.
		if (GameInfo.gameStatus != GameInfo.GameStatus.mainMenu){
			EncryptedPlayerPrefs.GetMyGameData();
			ResetOptions();
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && _input_touched == string.Empty) {
			_input_touched = buttons[2].obj.name;
			_input_touched_tf = buttons[2].obj.transform;
			this.StartCoroutine(PlayEvent());
		}

		if (Input.GetMouseButtonDown(0)) {
			// GameInfo.mouseDown is shared across screens, so one held press cannot trigger twice.
			if (!GameInfo.mouseDown && _input_touched == string.Empty) {
				GetTouchedObj();
			}
			GameInfo.mouseDown = true;
		} else if (Input.GetMouseButtonUp(0)) {
			GameInfo.mouseDown = false;
		}

		if (GameInfo.gameStatus == GameInfo.GameStatus.mainMenu) {
			Destroy(this.gameObject);
		}
	}

	void GetTouchedObj () {
		GameInfo.GetInputPosition();

		for (int n=0;n<buttons.Length;n++){
			if (Mathf.Abs(buttons[n].pos.x-GameInfo.inputPosition.x)<buttons[n].scale.width && Mathf.Abs(buttons[n].pos.y-GameInfo.inputPosition.y)<buttons[n].scale.height){
				_input_touched = buttons[n].obj.name;
				_input_touched_tf  = buttons[n].obj.transform;
				break;
			}
		}
		if (_input_touched != string.Empty){
			this.StartCoroutine(PlayEvent());
		}
		Debug.Log("GetTouchedObj "+_input_touched+" , "+GameInfo.inputPosition);
	}

	void ResetOptions () {
		// Labels follow the GameInfo flags as they stand when called, which after a toggle is
		// after the BgmPlayer call.
		if (!GameInfo.soundsOn) {
			btnSounds.Text = "[#2b0202]Off";
		}else{
			btnSounds.Text = "[#fc6c03]On";
		}
		if (!GameInfo.musicOn) {
			btnMusic.Text = "[#2b0202]Off";
		}else{
			btnMusic.Text = "[#fc6c03]On";
		}
	}

		IEnumerator PlayEvent () {
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,1);
		yield return new WaitForSeconds(0.2f);
		Transform tf = _input_touched_tf;
		float _speed = 0.3f;
		float _z = 0f;
		float max = 0f;
		switch (_input_touched) {
			case "BtnMusic":
				if (GameInfo.musicOn) {
					GameInfo.gameEngine.BgmPlayer("music",false);
				}else{
					GameInfo.gameEngine.BgmPlayer("music",true);
				}
				ResetOptions();
				break;

			case "BtnSounds":
				if (GameInfo.soundsOn) {
					GameInfo.gameEngine.BgmPlayer("sounds",false);
				}else{
					GameInfo.gameEngine.BgmPlayer("sounds",true);
				}
				ResetOptions();
				break;

			// Preferences are written before the slide, so the saved state is in place when the
			// status changes.
			case "BtnMainMenu":
				EncryptedPlayerPrefs.SetMyGameData();
				max = -10f;	
				break;
		}
		if (_input_touched == "BtnMainMenu"){
			// Moves the button down 0.3 per frame until y falls below -10.
			while (true) {
				_z = tf.position.y-_speed;
				tf.position = new Vector3(tf.position.x,_z,tf.position.z);
				if (_z<max){break;}
				yield return true;
			}
			switch (_input_touched) {
				case "BtnMainMenu":
					GameInfo.gameStatus = GameInfo.GameStatus.goMainMenu;
					break;
			}
		}

		// Toggles clear the selection for the next tap. The main-menu press keeps it set, so no
		// further input is taken.
		if (_input_touched != "BtnMainMenu"){
			_input_touched = string.Empty;
		}
	}
}
