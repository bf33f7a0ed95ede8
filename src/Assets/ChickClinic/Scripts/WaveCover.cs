/*
 * Runs the wave banner, picking a mode from GameInfo.gameStatus at start: ready or prosessing
 * shows ready then the wave number, play drops a wave banner with the timer paused, finish drops
 * game over. Each mode drops the panel with GoDown, waits in HoldingSign and leaves with GoUp,
 * except game over, which sets goGameOver and destroys itself. WaveStart resets the wave timers at
 * the moment the wave is announced.
 */
using UnityEngine;
using System.Collections;

public class WaveCover : MonoBehaviour {
	
	public GameObject panel;
	public SpriteText text;
	
	Transform _tf;
	
	float _y;
	float _speed = 0.15f;
	float _max = 13.0f;
	float _min = 2.0f;
	string _status = string.Empty;
	
	void Start () {
		
		_tf = panel.transform;
		// The panel's starting y is where GoUp lifts it back to.
		_max = _tf.position.y;
		_speed = GameInfo.messageViewerSpeed * 3;
		
		if(GameInfo.gameStatus == GameInfo.GameStatus.ready
			|| GameInfo.gameStatus == GameInfo.GameStatus.prosessing)
			_status = "start";
		else if(GameInfo.gameStatus == GameInfo.GameStatus.finish)
			_status = "gameOver";
		else if(GameInfo.gameStatus == GameInfo.GameStatus.play)
			_status = "waveComplete";
		else
			Destroy(gameObject);
		
		if(_status == "start")
		{
			text.Text = "[#ffffff]ready";
			StartCoroutine(HoldingSign());
		}else if(_status == "waveComplete") {
			text.Text = "[#ffffff]wave "+GameInfo.currentWave;
			// Stops the Timer from counting while the banner is shown; GoUp clears both flags.
			GameInfo.pauseTime = true;
			GameInfo.waveClear = true;
			StartCoroutine(GoDown());
		}else if(_status == "gameOver"){
			
			text.Text = "[#ffffff]game over";
			StartCoroutine(GoDown());
		}
	}
	
	IEnumerator HoldingSign () {
		_tf.position = new Vector3(_tf.position.x, _min, _tf.position.z);
		
		if(_status == "start")
		{
			// The two waits give 3 seconds of ready before the wave number and sound.
			yield return new WaitForSeconds(1.5f);
			
			yield return new WaitForSeconds(1.5f);
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 8);
			text.Text = "[#ffffff]wave "+GameInfo.currentWave;
			WaveStart();
			yield return new WaitForSeconds(1.5f);
			StartCoroutine(GoUp());
		}else if(_status == "waveComplete") {
			
			yield return new WaitForSeconds(1.5f);
			WaveStart();
			yield return new WaitForSeconds(1.5f);
			StartCoroutine(GoUp());
		}else if(_status == "gameOver"){
			GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 5);
			
			yield return new WaitForSeconds(2.0f);
			// Status becomes goGameOver two seconds in; the banner is destroyed 1.5 seconds later
			// without rising.
			GameInfo.gameStatus = GameInfo.GameStatus.goGameOver;
			
			yield return new WaitForSeconds(1.5f);
			Destroy(gameObject);
		}
	}
	
	IEnumerator GoDown () {
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 10);
		
		while(true)
		{
			_y = _tf.position.y - _speed;
			
			// Clamping to _min lets the exact comparison end the loop.
			if(_y < _min)
				_y = _min;
			
			_tf.position = new Vector3(_tf.position.x, _y, _tf.position.z);

			if(_y == _min)
				break;

			yield return true;
		}
		
		StartCoroutine(HoldingSign());
	}
	
	IEnumerator GoUp () {
		GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 10);
		
		while(true)
		{
			_y = _tf.position.y + _speed;
			
			_tf.position = new Vector3(_tf.position.x, _y, _tf.position.z);

			if(_y > _max)
				break;
			
			yield return true;
		}
		
		if(_status == "start")
		{
			GameInfo.gameStatus = GameInfo.GameStatus.gameBgmStart;
		}else if(_status == "waveComplete") {
			
			GameInfo.pauseTime = false;
			GameInfo.waveClear = false;
			
		}else if(_status == "gameOver"){
			
		}
		
		Destroy(gameObject);
	}
	
	void WaveStart () {
		// Only after a completed wave are clearCount and the timer refilled; the first start
		// resets just the hint timer.
		if(_status == "waveComplete")
		{
			GameInfo.clearCount = 0;
			GameInfo.globalTimer = GameInfo.waveTimer;
		}
		GameInfo.hintTimer = GameInfo.hintTimerMax;
	}
}
