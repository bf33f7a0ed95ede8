/*
 * Shows a coloured message: OpenViewer sets the text and places the banner at y 2.44, Update holds
 * it one second, then raises it each frame until above y 13 and destroys it.
 */
using UnityEngine;

public class MsgViewer : MonoBehaviour {
	
	public SpriteText text;
	
	Transform _tf;
	float _y;
	
	float _speed = 0.45f;
	float _max = 13.0f;
	float _min = 2.44f;
	float _z;
	string _status = string.Empty;
	
	float _holding;
	
	
	void Start () {
		
		_speed = GameInfo.messageViewerSpeed * 3;
		
	}
	
	public void OpenViewer (string txt, string color) {
		text.Text = "[#"+color+"]"+txt;
		_status = "holding";
		_holding = 1.0f;
		_tf = gameObject.transform;
		_y = _tf.position.y;
		_z = _tf.position.z;
		_tf.position = new Vector3(_tf.position.x, _min, _z);
	}
	
	void Update () {
		
		// Update does nothing until OpenViewer has set a status and the transform.
		switch (_status) {
		case "holding":
			_holding -= Time.deltaTime;
			
			// After the hold, z moves one unit lower before rising.
			if(_holding < 0)
			{
				// go up
				_z = _tf.position.z - 1.0f;
				_status = "up";
			}
			break;

		case "down":
			_y = _tf.position.y - _speed;
			_tf.position = new Vector3(_tf.position.x, _y, _z);

			if(_y < _min)
			{
				// go hold
				_status = "holding";
			}
			break;
		
		case "up":
			_y = _tf.position.y + _speed;
			_tf.position = new Vector3(_tf.position.x, _y, _z);

			if(_y > _max)
			{
				_status = "done";
			}
			break;
		
		case "done":
			Destroy(gameObject);
			break;
		}
	}
}
