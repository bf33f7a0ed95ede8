/*
 * Slides an info panel down over the title screen and maps taps to bands of screen height. A tap
 * either opens an external link or, on close or Escape, restores the main menu and slides the
 * panel away. Reaching the bottom sets GameInfo.gameStatus to moreGames, which makes MainMenu
 * remove itself. _input_touched gates input: link taps clear it after opening, while close leaves
 * it set until the panel is destroyed.
 */
using UnityEngine;
using System.Collections;

public class MoreGames : MonoBehaviour {
	public SpriteText btnClose;
	private Transform _tf;
	private float _y; 
	private float _speed = 0.15f; 
	private float _max = 13f; private float _min;
	private bool _mouseDown = false;
	private string _input_touched = string.Empty;

	// Use this for initialization
	void Start () {	
		_tf = this.gameObject.transform;
		// The starting height becomes the point GoUp must pass before the panel is destroyed. The
		// step is applied per frame and is not scaled by time.
		_max = _tf.position.y;
		_speed = GameInfo.messageViewerSpeed*5f;
		this.StartCoroutine(GoDown());
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && _input_touched == string.Empty) {
			_input_touched = "close";
			this.StartCoroutine(PlayEvent());
		}
		if (Input.GetMouseButtonDown(0)) {
			if (!_mouseDown && _input_touched == string.Empty) {
				GetTouchedObj();
			}
			_mouseDown = true;
		} else if (Input.GetMouseButtonUp(0)) {
			_mouseDown = false;
		}
	}

	void GetTouchedObj () {
		GameInfo.GetInputPosition();
		// Bands are split on y alone. An input exactly on a boundary such as 6.7 matches none,
		// leaves _input_touched empty and starts nothing.
		if (GameInfo.inputPosition.y>6.7f){
			_input_touched = "homepage";
		}else if (GameInfo.inputPosition.y<6.7f && GameInfo.inputPosition.y>2.8f){
			_input_touched = "polyhd";
		}else if (GameInfo.inputPosition.y<2.8f && GameInfo.inputPosition.y>-1.1f){
			_input_touched = "hoprace";
		}else if (GameInfo.inputPosition.y<-1.1f && GameInfo.inputPosition.y>-5.2f){
			_input_touched = "tapcoon";
		}else if (GameInfo.inputPosition.y<-5.2f && GameInfo.inputPosition.y>-9.2f){
			_input_touched = "hungryseal";
		}else if (GameInfo.inputPosition.y<-9.2f){
			_input_touched = "close";
		}
		if (_input_touched != string.Empty){
			this.StartCoroutine(PlayEvent());
		}
	}
	
	IEnumerator PlayEvent () {
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,0);
		switch (_input_touched) {
		// Close brings up a fresh main menu at once, before the half-second wait and the slide
		// away.
		case "close":
			GameInfo.gameStatus = GameInfo.GameStatus.mainMenu;
			btnClose.Text = "[#000000]Close";
			Instantiate(GameInfo.gameEngine.mainMenu);
			break;
		}
		yield return new WaitForSeconds(0.5f);
		string _url = string.Empty;
		switch (_input_touched) {
		case "close":
			StartCoroutine(GoUp());
			break;

		case "homepage":
			_url = "http://www.lanbetoware.com";
			break;
			
		case "polyhd":
			_url = "https://market.android.com/details?id=com.lanbeto.polyhd&feature=search_result#?t=W251bGwsMSwyLDEsImNvbS5yYW5hc29mdC5wb2x5aGQiXQ..";
			break;
			
		case "hoprace":
			_url = "http://itunes.apple.com/us/app/hop-race/id390524604?mt=8/";
			break;
			
		case "tapcoon":
			_url = "http://itunes.apple.com/us/app/tapcoon/id402190880?mt=8/";
			break;
			
		case "hungryseal":
			_url = "http://itunes.apple.com/us/app/hungryseal/id403506990?mt=8/";
			break;
		}
		// Link choices clear the selection after opening, so another band can be tapped. Close
		// keeps it set, so nothing else is accepted while the panel leaves.
		if (_input_touched != "close"){
			Application.OpenURL(_url);
			_input_touched = string.Empty;
		}		
	}
	
	IEnumerator GoDown () {
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,10);
		while (true) {
			_y = _tf.position.y-_speed;
			// Clamping to _min lets the equality check below end the loop exactly at the bottom.
			if (_y<_min){	
				_y = _min;
			}
			_tf.position = new Vector3(_tf.position.x,_y,_tf.position.z);
			if (_y == _min){break;}
			yield return true;
		}
		GameInfo.gameStatus = GameInfo.GameStatus.moreGames;
	}
	
	IEnumerator GoUp () {
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,10);
		while (true) {
			_y = _tf.position.y+_speed;
			_tf.position = new Vector3(_tf.position.x,_y,_tf.position.z);
			if (_y>_max){break;}
			yield return true;
		}
		Destroy(this.gameObject);
	}
}
