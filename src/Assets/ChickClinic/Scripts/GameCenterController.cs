/*
 * Clears GameInfo.gameCenter on wake, then destroys its own object.
 */
using UnityEngine;

public class GameCenterController : MonoBehaviour {

	void Awake () {
		
		GameInfo.gameCenter = false;
		
		// bye bye
		Destroy(gameObject);
	}
}
