/*
 * Moves one leaf sprite from a random x between 8 and 20 at y 14 down a small random step per
 * frame, swaying on a spring around that x, spinning and flipping its width, until it passes y -13
 * and is destroyed.
 */
using UnityEngine;

public class FallingLeaf : MonoBehaviour {
	
	Transform _tf;
	
	float _start_x_left = 20.0f;
	float _start_x_right 	= 8.0f;
	float _start_y = 14;
	
	float _x;
	float _y;
	float _z;
	float _acc_x;
	float _center;
	float _vel_x;
	float _vel_y;
	
	float _angle;
	float _sine;
	
	float _max = -13.0f;
	float _rotation;
	
	float _defaultScale;
	
	float _SPRING = 0.01f;
	
	PackedSprite _packedSprite;

	void Start () {
		_tf = gameObject.transform;
		
		_x = Random.Range(_start_x_right, _start_x_left);
		_y = _start_y;
		
		_tf.position = new Vector3(_x, _y, _z);
		
		_center = _tf.position.x;
		_vel_x = 0.05f + Random.Range(0f, 0.2f);
		_vel_y = Random.Range(0.05f, 0.1f);
		
		_angle = 0;
		
		_defaultScale = _tf.localScale.x;
	}
	
	void Update () {
		goDown();
	}
	
	void goDown () {
		// Spring pull toward the start x with no damping: one unit right of center gives -0.01 per
		// frame, so _vel_x keeps swinging and the leaf sways back and forth.
		_acc_x =  (_center - _tf.position.x) * _SPRING;
		
		_vel_x += _acc_x;

		_x = _tf.position.x + _vel_x;
		_y = _tf.position.y - _vel_y;
		_tf.position = new Vector3(_x, _y, _tf.position.z);

		_rotation += 1;
		_tf.eulerAngles = new Vector3(_tf.eulerAngles.x, _tf.eulerAngles.y, _rotation);
		
		_sine = Mathf.Sin(_angle) * _defaultScale;
		_tf.localScale = new Vector3(_sine, _tf.localScale.y, _tf.localScale.z);
		
		_angle += 0.1f;
		if(_y < _max)
			Destroy(gameObject);
	}
}
