/*
 * Flies a collected golden egg to GameInfo.itemWayPoint at 1.5 times chicken speed, shrinking it
 * near the end, adds an item on arrival and destroys it when its sound stops; with game center it
 * also counts eggs for the achievement.
 */
using UnityEngine;

public class GoldenEggController : MonoBehaviour {
	
	float _speed;
	Transform _tf;
	Vector2 _v2 = Vector2.zero;
	Vector2 _wayPoint;
	float _distance;
	float _defaultDistance;
	float _z;
	float _defaultScale;
	float _scale;
	
	float _timer;
	
	bool _Audioplaying;

	void Start () {
		GameInfo.gameEngine.AudioPlayer(audio, 6);		
		_tf = gameObject.transform;
		_z = _tf.position.z;
		_timer = 0;
		
		// super speed
		_speed = GameInfo.chickenSpeed * 1.5f;
		_v2 = new Vector2(_tf.position.x, _tf.position.y);
		_wayPoint = GameInfo.itemWayPoint;
		
		_defaultDistance = 3.0f;
		_defaultScale = _tf.localScale.x;
		
		// count acquire gold eggs, for gc achivments
		if(GameInfo.gameCenter && !GameInfo.acquireGoldeneggs)
			GameInfo.acquireGoldeneggCount++;
	}
	
	void Update () {
		if(_Audioplaying == false)
		{
			if(_timer > 0)
			{
				_timer -= Time.deltaTime;
			}else{
				_v2 = new Vector2(_tf.position.x, _tf.position.y);
				
				_distance = Vector2.Distance(_v2, _wayPoint);
				
				// t = speed / distance moves the egg exactly _speed units per frame; once distance
				// is at most _speed, Lerp clamps t to 1 and the egg lands on the waypoint.
				_v2 = Vector2.Lerp(_v2, _wayPoint, _speed / _distance);
			
				_tf.position = new Vector3(_v2.x, _v2.y, _z);
				
				if(_distance < _defaultDistance)
				{
					// Within 3 units the scale shrinks linearly by up to 0.3: at distance 1.5 it
					// is the default minus 0.15.
					_scale = _defaultScale - (0.3f - (0.3f * (_distance / _defaultDistance)));
					_tf.localScale = new Vector3(_scale, _scale, 1);
				}
				
				if(_distance == 0)
				{
					if(GameInfo.itemCount < GameInfo.maxItems)
						GameInfo.itemCount++;
					_Audioplaying = true;
					_tf.position = new Vector3(_v2.x, _v2.y, -10.0f);
				}
			}
		}else if(audio.isPlaying == false)
			Destroy(gameObject);
	}
}
