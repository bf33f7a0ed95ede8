/*
 * Shows an exit confirmation panel that slides down, then quits the application on yes or slides
 * back up on no or Escape. Setting GameInfo.showExit in Awake stops MainMenu from handling input
 * or opening another copy while the panel is up. GoUp clears that flag just before destroying the
 * object. _status lets GoUp stop a GoDown still in progress.
 */
using UnityEngine;
using System.Collections;

public class WantToExitControl : MonoBehaviour {
	public GameObject panel;
	private Transform _tf;
	private float _y; 
	private float _speed = 0.15f; 
	private float _max = 13f; 
	private float _min = 2f;
	private string _status = string.Empty;
	public GameInfo.button_info[] buttons;
	private Transform _input_touched_tf;
	private string _input_touched = string.Empty;

	void Awake () {
		GameInfo.showExit = true;
	}

	// Use this for initialization
	void Start () {	
		_tf = panel.transform;
		// The panel's starting height is where GoUp stops; _min is the resting height it slides
		// down to.
		_max = _tf.position.y;
		_speed = GameInfo.messageViewerSpeed*3f;
		float _x = this.transform.position.x;
		Vector3 _v3 = Vector3.zero;
		for (int n=0;n<buttons.Length;n++){
			_v3 = buttons[n].obj.transform.position;
			buttons[n].pos = new Vector2(_v3.x-_x,_v3.y);
		}
		this.StartCoroutine(GoDown());
	}

	IEnumerator GoDown () {
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,10);
		// The loop ends at _min or as soon as GoUp sets _status, so the two slides never fight
		// over the panel.
		while (_status == string.Empty) {
			_y = _tf.position.y-_speed;
			if (_y<_min){	
				_y = _min;
			}
			_tf.position = new Vector3(_tf.position.x,_y,_tf.position.z);
			if (_y == _min){break;}
			yield return true;
		}
	}
	
	IEnumerator GoUp () {
		_status = "up";
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,10);
		while (true) {
			_y = _tf.position.y+_speed;
			_tf.position = new Vector3(_tf.position.x,_y,_tf.position.z);
			if (_y>_max){break;}
			yield return true;
		}
		GameInfo.showExit = false;
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
		// Button centres are recomputed each frame, relative to this object's x, so hit tests
		// follow the panel while it moves.
		float _x = this.transform.position.x;
		Vector3 _v3 = Vector3.zero;
		for (int n=0;n<buttons.Length;n++){
			_v3 = buttons[n].obj.transform.position;
			buttons[n].pos = new Vector2(_v3.x-_x,_v3.y);
		}
		if (Input.GetKeyDown(KeyCode.Escape) && GameInfo.showExit) {
			this.StartCoroutine(GoUp());
		}

		if (Input.GetMouseButtonDown(0)) {
			// A miss leaves _input_touched empty so another tap can try. Once a button is hit,
			// further taps are ignored.
			if (!GameInfo.mouseDown && _input_touched == string.Empty) {
				GetTouchedObj();
			}
			GameInfo.mouseDown = true;
		} else if (Input.GetMouseButtonUp(0)) {
			GameInfo.mouseDown = false;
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
			PlayEvent();
		}
	}

	void PlayEvent () {
		switch (_input_touched) {
			case "WantToExitYes":
				Application.Quit();
				break;

			case "WantToExitNo":
				this.StartCoroutine(GoUp());
				break;
		}
	}
}
