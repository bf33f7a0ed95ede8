/*
 * Selection marker that destroys itself when switchUpStatus drops below its id or reaches 3, or
 * outside play screens.
 */
using UnityEngine;

public class GameSwitchUp_Mark : MonoBehaviour {
	[HideInInspector]
	public int id;

	void Update( ) {
		if ( id > GameInfo.switchUpStatus ||
		     GameInfo.switchUpStatus == 3 ) {
			Destroy( gameObject );
		}
		
		if ( GameInfo.gameStatus == GameInfo.GameStatus.gameSelect ||
			 GameInfo.gameStatus == GameInfo.GameStatus.gameOver ) {
			Destroy( gameObject );
		}
	}
}
