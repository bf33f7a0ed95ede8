/*
 * Slides the camera along x to the target given by Move, keeping its z.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {

	Transform _tf;
	Vector2 _v2 = Vector2.zero;
	Vector2 _v2New = Vector2.zero;
	
	float _distance;
	float _speed;
	
	bool _canMove;
	
	void Start () {
		_tf = gameObject.transform;
		_v2 = new Vector2(_tf.position.x, _tf.position.y);
		_speed = GameInfo.cameraSpeed;
	}
	
	void Update () {
		if(_canMove)
		{
			_distance = Vector2.Distance(_v2, _v2New);
			// Dividing by the remaining distance makes the camera move cameraSpeed units per
			// second; Lerp clamps t so it settles on the target.
			_v2 = Vector2.Lerp(_v2, _v2New, Time.deltaTime * _speed / _distance);
			_tf.position = new Vector3(_v2.x, _v2.y, _tf.position.z);
		}
	}
	
	public void Move (float new_x) {
		_v2New = new Vector2(new_x, _tf.position.y);
		_canMove = true;
	}
}
