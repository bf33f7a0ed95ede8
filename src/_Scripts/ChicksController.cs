using UnityEngine;

/// <summary>
/// Hop sequence: wait, fall below -9, bounce back to 1 unit above the last fall step, fall again,
/// then walk sideways and destroy itself at x ±10.
/// </summary>
public class ChicksController : MonoBehaviour 
{
	private Transform _tf;
	private float _x;
	private float _y;
	private float _z;
	private float _speed = 0.5f;
	private float _deadLine = 10.0f;
	private float _bottomLine = -9.0f;
	private int _status;
	private int _toggle;//0 or 1
	private float _timer;
	private PackedSprite _packedSprite;
	
	//스프링 점프에서 튀는 높이
	private float _bounceTop = 1.0f;
	
	void Start () 
	{
		_packedSprite = gameObject.GetComponent(typeof(PackedSprite)) as PackedSprite;
		_status = 0;
		_tf = gameObject.transform;
		_x = _tf.position.x;
		_z = _tf.position.z;
		_y = _tf.position.y;
		// Random.Range with ints excludes the max, so this gives 0 or 1; 1 mirrors the chick and
		// walks it left to -10.
		_toggle = Random.Range(0,2);
		if(_toggle == 1)
		{
			_tf.eulerAngles = new Vector3(0, 180, 0);
			_deadLine = _deadLine * -1;
		}
		_timer = 0.2f;
		
		//병아리 속도를 할당하자.
		_speed = GameInfo.chickenSpeed;
		
		//업적 진행 상황 체크
		if(GameInfo.gameCenter && !GameInfo.chickshatched) GameInfo.chickshatchedCount++;
	}//end void Start () 
	
	void Update () 
	{
		// Only case 0 sets a new wait, so later phases step every frame, each moving _speed units
		// without deltaTime scaling.
		if(0 < _timer)
		{
			_timer -= Time.deltaTime;
		}
		else
		{
			switch(_status)
			{
				case 0:
				{
					_packedSprite.PlayAnim(0);
					_status = 1;
					// The pause before falling lasts 0.4 to 0.8 seconds.
					_timer = Random.Range(0.1f, 0.5f);
					_timer += 0.3f;
					break;
				}//end case 0:
				
				case 1:
				{
					if(_tf.position.y < _bottomLine)
					{
						_status = 2;
					}
					else
					{
						_y -= _speed;
						_tf.position = new Vector3(_x, _y, _z);
						// Tracks the last position above the bottom line, so the bounce peaks 1
						// unit above it.
						_bounceTop = _tf.position.y + 1f;
					}
					break;
				}//end case 1:
				
				//바닥에 손이 닿으면 스프링처럼 튀자.
				case 2:
				{
					if(_y < _bounceTop)//튀는 정도.
					{
						_y += _speed;
						_tf.position = new Vector3(_x, _y, _z);
					}
					else
					{
						_status = 3;
					}
					break;
				}//end case 2:
				
				case 3:
				{
					if(_y < _bottomLine)
					{
						_status = 4;
					}
					else
					{
						_y -= _speed;
						_tf.position = new Vector3(_x, _y, _z);
					}
					break;
				}//end case 3:
				
				case 4:
				{
					if(_toggle == 1)
					{
						if(_deadLine < _x)
						{
							_x -= _speed;
						}
						else
						{
							Destroy(gameObject);
						}
					}
					else
					{
						if(_x < _deadLine)
						{
							_x += _speed;
						}
						else
						{
							Destroy(gameObject);
						}
					}
					
					_tf.position = new Vector3(_x, _y, _z);
					break;
				}//end case 4:
			}//end switch(_status)
		}//end if(0 < _timer)
	}//end void Update () 
}//end public class ChicksController : MonoBehaviour 
