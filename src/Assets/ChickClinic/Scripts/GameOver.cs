/*
 * Runs the game-over screen: shows score and wave, deletes the stored game save, and either
 * reports score and achievements to game center or ranks the score locally and slides a rank
 * banner down. Update hit-tests clicks against the buttons array and hands the touched button to
 * PlayEvent, which submits a name or slides the button away and sets GameInfo.gameStatus. The
 * object destroys itself once the status moves to a menu, select or play state, and leaves spawn
 * on a random timer throughout.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

	public GameInfo.button_info[] buttons;
	string _input_touched = string.Empty;
	Transform _input_touched_tf;
	
	public SpriteText btnSubmit;
	string _playerName;
	public UITextField input;
	
	public SpriteText wave;
	public SpriteText score;
	public SpriteText rankText;
	public  SpriteText myRankText;
	
	bool _submit;

	public	Transform		rankViewer;

	public GameObject		myRank;

	public	GameObject	fallingLeaf;

	float _fallingLeaf_interval	= 6.0f;
	float _fallingLeaf_Timer;

	void Awake () {
	
		// An instance named exactly GameOver destroys itself; copies made by Instantiate carry a
		// "(Clone)" suffix and stay.
		if(name == "GameOver")
			Destroy(gameObject);
	}
	
	// Use this for initialization
	void Start () {
		
		float _blockX = transform.position.x;
		
		Vector3 _pos = Vector3.zero;
		// Each button's hit point is its world x taken relative to this object's x, with world y
		// kept; GetTouchedObj compares these with GameInfo.inputPosition.
		for(int i = 0;i < buttons.Length; i++)
		{
			_pos = buttons[i].obj.transform.position;
			buttons[i].pos = new Vector2(_pos.x - _blockX, _pos.y);
		}

		GameInfo.InitEncryptedPlayerPrefs();
		EncryptedPlayerPrefs.GetMyGameData();
		EncryptedPlayerPrefs.DeleteGameSave();

		_playerName = GameInfo.playerName;
		input.Text = _playerName;		
		score.Text = "[#FFFFFF]" + GameInfo.GetCurrencyNumber(GameInfo.currentScore);
		wave.Text = "[#FFFFFF]" + GameInfo.currentWave;
		
		myRank.SetActiveRecursively(false);
		
		// With game center the name field is hidden and the score and achievements are reported at
		// once; otherwise the local rank animation runs.
		if(GameInfo.gameCenter)
		{
			input.gameObject.SetActiveRecursively(false);

			Submit_GC();
			ChkAchievements();
		}else
			StartCoroutine(ShowMyRank());
	}
	
	void Update () {
		if(GameInfo.gameStatus == GameInfo.GameStatus.gameOver)
		{
			if(Input.GetMouseButtonDown(0))
			{
				// Only the frame the button goes down starts a hit test, and only while no touched
				// button is pending; _input_touched stays set until PlayEvent clears it, so clicks
				// are ignored meanwhile.
				if(GameInfo.mouseDown == false && _input_touched == string.Empty)
					GetTouchedObj();
				GameInfo.mouseDown = true;
			}else if(Input.GetMouseButtonUp(0))
			{
				GameInfo.mouseDown = false;
			}
		}

		FallingLeaf ();
		
		// bye bye
		if(GameInfo.gameStatus == GameInfo.GameStatus.mainMenu
			|| GameInfo.gameStatus == GameInfo.GameStatus.gameSelect
			|| GameInfo.gameStatus == GameInfo.GameStatus.play
			|| GameInfo.gameStatus == GameInfo.GameStatus.goGameStart)
			Destroy(gameObject);
	}
	
	void GetTouchedObj () {
		
		GameInfo.GetInputPosition();
		
		for(int i = 0;i < buttons.Length; i++)
		{
			// scale.width and scale.height act as half-extents around the stored point: a button
			// at x 2 with width 1.5 is hit for x between 0.5 and 3.5; the first match wins.
			if(Mathf.Abs(buttons[i].pos.x - GameInfo.inputPosition.x) < buttons[i].scale.width
				&& Mathf.Abs(buttons[i].pos.y - GameInfo.inputPosition.y) < buttons[i].scale.height)
			{
				_input_touched = buttons[i].obj.name;
				_input_touched_tf = buttons[i].obj.transform;
				break;
			}
		}
		
		if(_input_touched != string.Empty)
			StartCoroutine(PlayEvent());
	}

	void FallingLeaf () {

		// The timer starts at zero, so the first frame spawns a leaf; after that each wait is a
		// random float from 1 to 6 seconds.
		_fallingLeaf_Timer -= Time.deltaTime;
		
		if(_fallingLeaf_Timer < 0 )
		{
			Instantiate(fallingLeaf);
			_fallingLeaf_Timer = Random.Range(1, _fallingLeaf_interval);
		}
	}

	IEnumerator ShowMyRank () {

		int myRank = EncryptedPlayerPrefs.GetMyRank();
		
		string txt = string.Empty;
		
		// Above 300 points, rank under 5 is Excellent, under 10 Good Job, under 20 Not Bad, else
		// the label is empty; 300 or less is Try It Again. Score 500 at rank 7 gives "Good Job!!"
		// and "Rank # 7".
		if(GameInfo.currentScore > 300)
		{
			if(myRank < 5)
			{
				txt = "Excellent!!";
			}else if(myRank < 10){
				txt = "Good Job!!";
			}else if(myRank < 20){
				txt = "Not Bad!!";
			}
		}else{
			txt = "Try It Again!!";
		}
		
		// A score of zero or less skips the banner and only hides the submit button and name
		// field.
		if(GameInfo.currentScore > 0)
		{
			txt = "[#fc6c03]" + txt + "\n Rank # " + myRank;
			rankText.Text = txt;
			
			// Only ranks 5 or better keep the submit button and name field.
			if(myRank > 5)
			{
				btnSubmit.gameObject.SetActiveRecursively(false);
				input.gameObject.SetActiveRecursively(false);
			}
			
			yield return new WaitForSeconds(1.0f);
			
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 10);
			
			float _speed = GameInfo.menuDropSpeed;
			float _y = 0;
			float max = 8.7f;
			
			// Moves rankViewer down by menuDropSpeed each frame until it passes y 8.7; zeroing the
			// leaf timer makes every frame of the slide spawn a leaf.
			while(true)
			{
				_y = rankViewer.position.y - _speed;
			
				rankViewer.position = new Vector3(rankViewer.position.x, _y, rankViewer.position.z);
				
				_fallingLeaf_Timer = 0;
				FallingLeaf ();
				
				if(_y < max)
					break;
				
				yield return true;
			}
		}else
		{
			btnSubmit.gameObject.SetActiveRecursively(false);
			input.gameObject.SetActiveRecursively(false);
		}
	}
	
	IEnumerator Submit_Local () {
		btnSubmit.Text = "[#000000]saving...";
		// The typed name must reach GameInfo.playerName before SetHiScoresData runs.
		GameInfo.playerName = _playerName = input.Text;
		
		EncryptedPlayerPrefs.SetHiScoresData ();
		
		yield return new WaitForSeconds(1.0f);
		
		btnSubmit.Text = "[#000000]saved";
	}
	
	void Submit_GC () {
		// The label is left at saving...; GetMyRank is the code here that sets it to saved.
		btnSubmit.Text = "[#000000]saving...";
		
		GameCenterBinding.reportScore(GameInfo.currentScore, GameInfo.GetLeaderboardID());
		
		EncryptedPlayerPrefs.SetHiScoresData ();
	}
	
	IEnumerator PlayEvent () {
		
		Debug.Log("PlayEvent " + _input_touched);
		
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 1);
		
		yield return new WaitForSeconds(0.2f);
		
		Transform tf = _input_touched_tf;
		float _speed = GameInfo.menuDropSpeed;
		float _z = 0;
		float max = 0;
		
		// BtnSubmit saves at most once (_submit), only without game center and while its button is
		// shown, then clears _input_touched so the slide and status change below are skipped and
		// clicks work again.
		switch (_input_touched) {
		case "BtnSubmit":

			// go submit
			if(!GameInfo.gameCenter && !_submit && btnSubmit.gameObject.active == true)
			{
				_submit = true;
				StartCoroutine(Submit_Local());
			}
            _input_touched = string.Empty;
			break;
			
		// The two navigation buttons slide down until below y -8; any other button name keeps max
		// 0 and slides below y 0 with no status change.
		case "BtnMainMenu":
			max = -8f;
			break;
			
		case "BtnPlayAgain":
			max = -8f;
			break;
		}

		if(_input_touched != string.Empty)
		{
			while(true)
			{
				_z = tf.position.y - _speed;
				
				tf.position = new Vector3(tf.position.x, _z, tf.position.z);
	
				if(_z < max)
					break;
				
				yield return true;
			}
		}
		
		switch (_input_touched) {
		case "BtnMainMenu":
			GameInfo.gameStatus = GameInfo.GameStatus.goGameSelect;
			break;
		case "BtnPlayAgain":
			GameInfo.gameStatus = GameInfo.GameStatus.goGame;
			break;
		}
	}
	
	/// <summary>
	/// Fills the rank panel from the first GameInfo.playerScore entry and runs the rank banner for
	/// ranks 100 or better; an empty list hides the panel.
	/// </summary>
	public void GetMyRank () {
		
		btnSubmit.Text = "[#000000]saved";
		
		if(GameInfo.playerScore.Count > 0)
		{
			myRank.SetActiveRecursively(true);
		
			myRankText.Text = GameInfo.playerScore[0].rank.ToString();
			
			if(GameInfo.playerScore[0].rank <= 100)
			{
				StartCoroutine(ShowMyRankGC());
			}
		}else{
			myRank.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Same banner as ShowMyRank, with the rank from GameInfo.playerScore and the label always
	/// Excellent!!.
	/// </summary>
	IEnumerator ShowMyRankGC () {

		int myRank = GameInfo.playerScore[0].rank;
		string txt = "Excellent!!";
		
		txt = "[#fc6c03]" + txt + "\n Rank # " + myRank;
		rankText.Text = txt;
		
		if(myRank > 5)
		{
			btnSubmit.gameObject.SetActiveRecursively(false);
			input.gameObject.SetActiveRecursively(false);
		}
		
		yield return new WaitForSeconds(1.0f);
		
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 10);
		
		float _speed = GameInfo.menuDropSpeed;
		
		float _y = 0;
		float max = 8.7f;
		
		while(true)
		{
			_y = rankViewer.position.y - _speed;
		
			rankViewer.position = new Vector3(rankViewer.position.x, _y, rankViewer.position.z);
			
			_fallingLeaf_Timer = 0;
			FallingLeaf ();
			
			if(_y < max)
				break;
			
			yield return true;
		}
	}
	
	void ChkAchievements () {
		
		Debug.Log("ChkAchievements : "+GameInfo.acquireGoldeneggCount+" , "+GameInfo.cureZombieCount+" , "+GameInfo.chickshatchedCount+" , "+GameInfo.lineUPFinalWave+" , "+GameInfo.switchUpFinalWave+" , "+GameInfo.drawnUPFinalWave);
		
		float _percent = 0.0f;
		
		// Count-based achievements report a percent: 40 of 100 eggs reports 40; once it reaches
		// 100 the flag is set and it is no longer reported.
		if(!GameInfo.acquireGoldeneggs)
		{
			_percent = (float)GameInfo.acquireGoldeneggCount / (float)GameInfo.acquireGoldeneggLimit * 100;
			
			Debug.Log("===Acquire100goldeneggs : "+_percent);
			
			GameCenterBinding.reportAchievement("Acquire100goldeneggs", _percent);
			
			if(_percent >= 100)
				GameInfo.acquireGoldeneggs = true;
		}
		
		if(!GameInfo.cureZombies)
		{
			_percent = (float)GameInfo.cureZombieCount / (float)GameInfo.cureZombieLimit * 100;
			
			Debug.Log("===Cure100zombies : "+_percent);
			
			GameCenterBinding.reportAchievement("Cure100zombies", _percent);
			
			if(_percent >= 100)
				GameInfo.cureZombies = true;
		}
		
		if(!GameInfo.chickshatched)
		{
			_percent = (float)GameInfo.chickshatchedCount / (float)GameInfo.chickshatchedLimit * 100;
			
			Debug.Log("===1000chickshatched : "+_percent);
			
			GameCenterBinding.reportAchievement("1000chickshatched", _percent);
			
			if(_percent >= 100)
				GameInfo.chickshatched = true;
		}
		
		// These need the final waves in all three modes to reach the limit and are reported once,
		// at 100.
		if(!GameInfo.prettygirl)
		{
			if(GameInfo.lineUPFinalWave >= GameInfo.prettygirlLimit
				&& GameInfo.switchUpFinalWave >= GameInfo.prettygirlLimit
				&& GameInfo.drawnUPFinalWave >= GameInfo.prettygirlLimit)
			{
				GameInfo.prettygirl = true;
				GameCenterBinding.reportAchievement("Prettygirl", 100);
			}
		}
		
		if(!GameInfo.hiphopboy)
		{
			if(GameInfo.lineUPFinalWave >= GameInfo.hiphopboyLimit
				&& GameInfo.switchUpFinalWave >= GameInfo.hiphopboyLimit
				&& GameInfo.drawnUPFinalWave >= GameInfo.hiphopboyLimit)
			{
				GameInfo.hiphopboy = true;
				GameCenterBinding.reportAchievement("Hiphopboy", 100);
			}
		}
		
		if(!GameInfo.cowboy)
		{
			if(GameInfo.lineUPFinalWave >= GameInfo.cowboyLimit
				&& GameInfo.switchUpFinalWave >= GameInfo.cowboyLimit
				&& GameInfo.drawnUPFinalWave >= GameInfo.cowboyLimit)
			{
				GameInfo.cowboy = true;
				GameCenterBinding.reportAchievement("Cowboy", 100);
			}
		}
		
		if(!GameInfo.einstein)
		{
			if(GameInfo.lineUPFinalWave >= GameInfo.einsteinLimit
				&& GameInfo.switchUpFinalWave >= GameInfo.einsteinLimit
				&& GameInfo.drawnUPFinalWave >= GameInfo.einsteinLimit)
			{
				GameInfo.einstein = true;
				GameCenterBinding.reportAchievement("Einstein", 100);
			}
		}
		
		EncryptedPlayerPrefs.SetAchievements ();
	}
}
