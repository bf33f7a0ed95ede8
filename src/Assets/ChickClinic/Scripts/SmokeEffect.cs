using UnityEngine;

public class SmokeEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Plays sound 4 on this object's own AudioSource once, on spawn.
		GameInfo.gameEngine.AudioPlayer(audio, 4);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
