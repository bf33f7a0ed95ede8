/*
 * Shows a coloured message beside the touched shell: it slides left to the shell's x, holds half a
 * second, then keeps sliding left past x -25 and destroys itself.
 */
using UnityEngine;

public class MsgViewer2 : MonoBehaviour {
	
	public SpriteText text;
	
	Transform _tf;
	float _x;
	
	float _speed;
	float _right = -25.0f;
	float _z;
	string _status = string.Empty;
	
	float _holding;
	
	Vector2 currentShell = new Vector2(0, 0);
	
	void Start () {
		
		_speed = GameInfo.messageViewerSpeed * 7;
		
	}
	
	public void OpenViewer (string txt, string color, int snd) {
		text.Text = "[#"+color+"]"+txt;
		_status = "left";
		_holding = 0.5f;
		_tf = gameObject.transform;
		_x = _tf.position.y;
		_z = _tf.position.z;
		
		// currentShell position
		currentShell.y = GameInfo.beginShell.y - (GameInfo.shellInfo.height * GameInfo.touchedShell.row);
		currentShell.x = GameInfo.beginShell.x - (GameInfo.shellInfo.width * GameInfo.touchedShell.col);
		
		// The stop x is kept within -4.2 to 4.2.
		if(currentShell.x > 4.2f)
			currentShell.x =  4.2f;
		else if(currentShell.x < -4.2f)
			currentShell.x = -4.2f;
		
		// GameInfo.currentMsgViewers counts open viewers: each one already open lifts the new one
		// by 3 and adds 1 to its z; the count drops when a viewer is destroyed.
		currentShell.y += GameInfo.currentMsgViewers * 3;
		
		_tf.position = new Vector3(_x, currentShell.y, _z + GameInfo.currentMsgViewers);
		
		GameInfo.currentMsgViewers++;
		
		if(snd > 0) GameInfo.gameEngine.AudioPlayer(audio, snd);
	}
	
	void Update () {
		
		switch (_status) {
		case "holding":
			_holding -= Time.deltaTime;
			
			if(_holding < 0)
			{
				_status = "right";
			}
			break;

		case "left":
			_x = _tf.position.x - _speed;
			_tf.position = new Vector3(_x, _tf.position.y, _z);

			if(_x < currentShell.x)
			{
				// go hold
				_status = "holding";
			}
			break;
		
		case "right":
			_x = _tf.position.x - _speed;
			_tf.position = new Vector3(_x, _tf.position.y, _z);

			if(_x < _right)
			{
				_status = "done";
			}
			break;
		
		case "done":
			GameInfo.currentMsgViewers--;
			Destroy(gameObject);
			break;
		}
	}
}
