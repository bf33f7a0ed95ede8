/*
 * Runs the wave countdown: during play it subtracts frame time from GameInfo.globalTimer unless
 * the wave is cleared or time is paused, eases the slider toward the remaining fraction, and ends
 * the wave at zero; while prosessing it shows the fraction directly.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour {

	public UISlider timerBar;
	public GameObject warningBar;
	
	float _timeValue;
	bool _showWarningBar;
	float _warningPoint = 0.5f;
	
	void Start () {
		timerBar.defaultValue = GameInfo.globalTimer / GameInfo.waveTimer;
		warningBar.SetActiveRecursively(false);
	}
	
	void Update () {
		switch (GameInfo.gameStatus) {
		case GameInfo.GameStatus.play:
		
			TimerEvent();
			break;
			
		case GameInfo.GameStatus.prosessing:
			timerBar.Value = GameInfo.globalTimer / GameInfo.waveTimer;
			break;
		}
	}
	
	void TimerEvent () {
		if(!GameInfo.waveClear && !GameInfo.pauseTime)
		{
			
			if(GameInfo.gameMode == GameInfo.GameModes.switchUp)
				_timeValue = Time.deltaTime;
			else
				_timeValue = Time.deltaTime;
			
			GameInfo.globalTimer -= _timeValue;
			
			// warning
			if(GameInfo.globalTimer < GameInfo.waveTimer / 3 && !_showWarningBar)
			{
				StartCoroutine(WarningBar());
				GameInfo.gameEngine.AudioPlayer(audio, 9);
			}
			
			if(GameInfo.globalTimer <= 0)
			{
				// Ending sets status finish and spawns the wave cover, which then shows game over.
				GameInfo.gameStatus = GameInfo.GameStatus.finish;
				timerBar.Value = 0;
				Instantiate(GameInfo.gameEngine.waveCover);
			}
		}
		// Moves the bar 10% of the way to the real fraction each frame.
		timerBar.Value = Mathf.Lerp(timerBar.Value, GameInfo.globalTimer / GameInfo.waveTimer, 0.1f);
	}
	
	IEnumerator WarningBar () {
		// Blinks every half second until the bar is above 0.5, or status is finish or pause;
		// resetting the flag lets it start again.
		_showWarningBar = true;
		while(_showWarningBar == true)
		{
			if(warningBar.active == false)
				warningBar.SetActiveRecursively(true);
			else
				warningBar.SetActiveRecursively(false);
			
			// 終了条件
			if(timerBar.Value > _warningPoint
				|| GameInfo.gameStatus == GameInfo.GameStatus.finish
				|| GameInfo.gameStatus == GameInfo.GameStatus.pause)
				break;
			
			yield return new WaitForSeconds(0.5f);
		}
		_showWarningBar = false;
		warningBar.SetActiveRecursively(false);
		audio.Stop();
	}	
}
