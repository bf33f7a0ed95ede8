/*
 * Spins its object about z by twice GameInfo.menuSpinSpeed degrees per frame, from its current
 * angle, and stops once the angle passes 30.
 */
using UnityEngine;
using System.Collections;

public class Item_1_Effect : MonoBehaviour {

	Transform _tf;

	void Start () {
		
		_tf = gameObject.transform;
		
		StartCoroutine(PlayEvent());
	}
	
	IEnumerator PlayEvent () {
		
		float _speed = GameInfo.menuSpinSpeed * 2;
		float _z = 0;
		float max = 30;
		
		while(true)
		{
			_z = _tf.eulerAngles.z + _speed;
			
			_tf.eulerAngles = new Vector3(_tf.eulerAngles.x, _tf.eulerAngles.y, _z);
			
			if(_z > max )
				break;
			
			yield return true;
		}
	}
}
