/*
 * Runs the title screen. Taps are hit-tested against the buttons array, and a hit starts a
 * coroutine that spins or drops the pressed button and then moves GameInfo.gameStatus toward the
 * chosen screen. A tap on the hen plays a flap animation with feathers. All input is skipped while
 * GameInfo.showExit is set, and the menu destroys itself once the status reaches states such as
 * options or play. A countdown fires a random idle hen clip every 15 to 30 seconds. _input_touched
 * is cleared only when HenAnimator finishes.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	public GameObject wantToExit;
	private GameObject instantiatedExit;
	public GameInfo.button_info[] buttons;

	public PackedSprite chicken;
	public PackedSprite chicken_flap;
	public GameObject featherEffect;
	private Transform _input_touched_tf;
	private string _input_touched = string.Empty;
	private bool _touched_Hen = false;
	private float _chickenTimer = 15f;
	private string _chickenStatus= "idle";

	// Use this for initialization
	void Start () {	
		// Stores each button centre with x taken relative to this menu's own x and y kept
		// absolute, which is the frame GetTouchedObj compares input against.
		float _x = this.transform.position.x;
		Vector3 _v3 = Vector3.zero;
		for (int n=0;n<buttons.Length;n++){
			_v3 = buttons[n].obj.transform.position;
			buttons[n].pos = new Vector2(_v3.x-_x,_v3.y);
		}
		// The flap sprite stays hidden until HenAnimator swaps it in for the idle hen.
		chicken_flap.gameObject.SetActiveRecursively(false);
	}

	// Update is called once per frame
	void Update () {
		if (!GameInfo.showExit){
			if (Input.GetKeyDown(KeyCode.Escape)) {
				instantiatedExit = Instantiate(wantToExit) as GameObject;
			}
	
			if (Input.GetMouseButtonDown(0)) {
				// Only the press edge of a fresh tap is hit-tested, and only when no earlier press
				// is still being handled; GameInfo.mouseDown is shared with other screens.
				if (!GameInfo.mouseDown && _input_touched == string.Empty) {
					GetTouchedObj();
				}
				GameInfo.mouseDown = true;
			} else if (Input.GetMouseButtonUp(0)) {
				GameInfo.mouseDown = false;
			}

			// Any of these states means another screen has taken over, so the menu removes itself.
			if (GameInfo.gameStatus == GameInfo.GameStatus.options || GameInfo.gameStatus == GameInfo.GameStatus.hiScores
				|| GameInfo.gameStatus == GameInfo.GameStatus.play || GameInfo.gameStatus == GameInfo.GameStatus.gameSelect || GameInfo.gameStatus == GameInfo.GameStatus.gameStart || GameInfo.gameStatus == GameInfo.GameStatus.moreGames) {
				Destroy(this.gameObject);
			}
			if (_chickenTimer>0f){
				_chickenTimer-=Time.deltaTime;
			}else{
				// ChickenPlayAnim resets the timer only when the hen is idle and untouched, so
				// while the hen flaps a coroutine starts each frame until HenAnimator resets the
				// timer.
				this.StartCoroutine(ChickenPlayAnim());
			}
		}
	}

	void GetTouchedObj () {
		GameInfo.GetInputPosition();

		for (int n=0;n<buttons.Length;n++){
			// scale holds half sizes. With pos (2, 3), width 1.5 and height 0.5, an input at (3,
			// 3.2) gives 1 < 1.5 and 0.2 < 0.5, which is a hit; the first matching button wins.
			if (Mathf.Abs(buttons[n].pos.x-GameInfo.inputPosition.x)<buttons[n].scale.width && Mathf.Abs(buttons[n].pos.y-GameInfo.inputPosition.y)<buttons[n].scale.height){
				_input_touched = buttons[n].obj.name;
				_input_touched_tf  = buttons[n].obj.transform;
				break;
			}
		}
		if (_input_touched != string.Empty){
			if (_input_touched != "Hen"){
				this.StartCoroutine(PlayEvent());
			}else{
				this.StartCoroutine(HenAnimator());
			}
		}
		Debug.Log("GetTouchedObj "+_input_touched+" , "+GameInfo.inputPosition);
	}

	IEnumerator PlayEvent () {
		if (_input_touched != "Chicken"){
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,0);
		}
		yield return new WaitForSeconds(0.2f);
		Transform tf = _input_touched_tf;
		float _speed = GameInfo.menuSpinSpeed;
		float _z = 0f;
		float max = 0f;
		// Sets the turn step and stop angle per button. The backward targets 341 and 342 work
		// because eulerAngles reports z within 0 to 360, so a step below 0 wraps near 360.
		switch (_input_touched) {
			case "BtnGameSelect":
				max = 23f;				
				break;

			case "BtnHighScore":
				_speed *= -1;
				max = 341;
				break;

			case "BtnOption":
				_speed *= -1;
				max = 342f;
				break;

			case "BtnMoreGames":
				_speed = GameInfo.menuDropSpeed;
				max = -10f;				
				break;
		}
		if (_input_touched == "Chicken"){
			this.StartCoroutine(HenAnimator());
		}else if (_input_touched != "BtnMoreGames"){
			this.StartCoroutine(HenAnimator());
			// Turns one step each frame until z lands within 2 degrees of max.
			while (true) {
				_z = tf.eulerAngles.z+_speed;
				tf.eulerAngles = new Vector3(tf.eulerAngles.x,tf.eulerAngles.y,_z);
				if (Mathf.Abs(_z-max)<=2f){break;}
				yield return true;
			}
		}else{
			// Drops the button by _speed each frame until it passes below y -10.
			while (true) {
				_z = tf.position.y-_speed;
				tf.position = new Vector3(tf.position.x,_z,tf.position.z);
				if (_z<max){break;}
				yield return true;
			}
		}
		yield return new WaitForSeconds(0.5f);
		// After a half-second pause the three navigation buttons hand off through PlayEvent2. More
		// Games instead opens its panel on top, and MoreGames later sets the status that destroys
		// this menu.
		switch (_input_touched) {
			case "BtnGameSelect":
				PlayEvent2();
				break;

			case "BtnHighScore":
				PlayEvent2();
				break;

			case "BtnOption":
				PlayEvent2();
				break;

			case "BtnMoreGames":
				Instantiate(GameInfo.gameEngine.moreGames);
				break;
		}
	}

	void PlayEvent2 () {
		switch (_input_touched) {
			case "BtnGameSelect":
				GameInfo.gameStatus = GameInfo.GameStatus.goGameSelect;
				break;

			case "BtnHighScore":
				GameInfo.gameStatus = GameInfo.GameStatus.goHiScores;
				break;

			case "BtnOption":
				GameInfo.gameStatus = GameInfo.GameStatus.goOptions;
				break;
		}
	}

	/// <summary>
	/// Picks one of two idle clips at random, the second with a sound, and sets the next wait to
	/// 15–30 seconds.
	/// </summary>
	IEnumerator ChickenPlayAnim () {
		if (_chickenStatus == "idle" && !_touched_Hen){
			_chickenTimer = Random.Range(15f,30f);
			int _r = Random.Range(0,2);
			if (_r == 0) {
				chicken.PlayAnim(1);
			}else {
				GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,15);
				chicken.PlayAnim(2);
			}
		}	
		yield return new WaitForSeconds(0.3f);
	}

	private IEnumerator HenAnimator () {
		// The flag keeps runs from overlapping. The sequence takes about 2.2 seconds (0.2 + 0.5 +
		// 1.5) before the hen, the selection and the timer are reset.
		if (!_touched_Hen) {
			_touched_Hen = true;
			yield return new WaitForSeconds(0.2f);
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker,3);
			chicken.gameObject.SetActiveRecursively(false);
			chicken_flap.gameObject.SetActiveRecursively(true);
			chicken_flap.PlayAnim(0);
            yield return new WaitForSeconds(0.5f);
			Instantiate(featherEffect);
			yield return new WaitForSeconds(1.5f);
			chicken.gameObject.SetActiveRecursively(true);
			chicken_flap.gameObject.SetActiveRecursively(false);
			chicken.PlayAnim(0);
			_touched_Hen = false;
			_input_touched = string.Empty;
			_chickenTimer = Random.Range(15f,30f);
		}
	}
}
