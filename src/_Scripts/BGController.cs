/*
 * Slides this object along x in step with the object named MainCamera, keeping its starting y and
 * z; Start caches the references and the range, and Update moves it only when the camera's x has
 * changed.
 */
using UnityEngine;

public class BGController : MonoBehaviour 
{
	public enum Rules { bg, grass };
	public Rules rule;

	public float maxLeft;
	public float maxRight;
	
	private Transform _tf;
	private Transform _camera;
	private float _x;
	private float _y;
	private float _z;
	private float _defaultX;
	private float _speed;
	private float _preX;
	private float _width;

	private float cameraLeft = 64.0f;
	
	void Start() 
	{
		_tf = gameObject.transform;
		_camera	= GameObject.Find("MainCamera").transform;
		_defaultX = maxRight;
		_y = _tf.position.y;
		_z = _tf.position.z;
		_preX = -100.0f;//임의의 수치.
		_width = maxLeft-maxRight;
	}
	
	void Update () 
	{
		//카메라 위치가 변경되면
		if (_preX != _camera.position.x) 
		{
			// Camera x divided by 64 picks the point in the range: at camera x 32, _x is maxRight
			// plus half of (maxLeft minus maxRight).
			_speed = _camera.position.x/cameraLeft;
			_x = _defaultX+(_width*_speed);
			_tf.position = new Vector3(_x, _y, _z);
			
			//전에 변경된 값을 갱신
			_preX = _camera.position.x;
		}
	}
}
