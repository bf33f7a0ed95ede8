using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Each egg is named "row.col" after its grid cell; Smoke and FindNearingEggs parse that name.
/// </summary>
public class EggController : MonoBehaviour 
{
	public GameInfo.EggStatus status;
	//계란의 조각 번호
	public int model = 1;
	//애니메이션이 실행 될 때까지 기다리는 시간
	public float timer;
	
	//골든 에그 지속 시간 / 좀비 에그 대기 시간
	public float itemTimer;
	//동공 위치 변경 제어 타이머
	public float pupilsTimer;
	//졸기 제어 타이머
	public float yawnTimer;
	//졸기 주기
	private float _yawnTimeLength = 60f;
	//동공 자식
	public GameObject eggPupils;
	
	//얼굴 위치를 보며 움직일 유닛
	private Transform _tf;
	//동공 유닛
	private Transform _pupils;
	//동공 위치 보정값
	private float _pupilsYmargin = 0.5f;
	//계란 껍질 위에 표시되는 악세사리 부착물
	public GameObject eggAccessory;
	private Transform _accessory;
	//좀비균에 감염되었는지 판별하여 일회만 동작하고자 함
	private bool _zombieEatTime;
	
	//좀비 시간 체크를 위한 text유닛
	public GameObject zombieTimerPrefab;
	private Transform _zombieTimer;
	private SpriteText _zombieTimerText;
	
	//계란 얼굴 이미지
	private PackedSprite _face;
	
	/// <summary>
	/// Pupils, accessory and timer text become children at z offsets 0.1, 0.2 and 1.2; the pupils
	/// and accessory start hidden.
	/// </summary>
	void Start () 
	{
		_tf = gameObject.transform;//계란의 트랜스폼, 객체의 자식이 되는 눈동자의 상대 위치를 변경하는 데 사용된다.
		_face = gameObject.GetComponent(typeof(PackedSprite)) as PackedSprite;
		
		//동공을 생성한다.
		_pupils = (Instantiate(eggPupils) as GameObject).transform;
		//계란 위치 기준으로 y축 보정값을 곱해준다. 애니메이션 옵셋이 z축으로 다르게 적용되므로 눈동자를 z축으로 조금 보정하여 배치해야 한다.
		_pupils.position = new Vector3(_tf.position.x, _tf.position.y + _pupilsYmargin, _tf.position.z + 0.1f);
		_pupils.parent = _tf;//계란 개체의 하위 정보로 붙인다.
		
		ResetTimer();//계란 상태변화 이벤트의 시간값을 부여한다.
		//악세사리 개체를 추가한다.
		_accessory = (Instantiate(eggAccessory) as GameObject).transform;
		_accessory.position = new Vector3(_tf.position.x, _tf.position.y, _tf.position.z + 0.2f);
		_accessory.parent = _tf;//계란 객체의 하위정보로 붙인다.
		
		//한 번에 하나의 객체만 추가하도록 제어, 단순 확인 이미지들은 껌벅임 애니메이션이 시작되기 때문에 패스한다.
		if(model != 3 && model != 5)
		{
			//악세사리 이미지 객체의 애니메션 상태 '비 애니메이션' 중의 1번째 이미지 표시
			PackedSprite packedSprite = _accessory.GetComponent(typeof(PackedSprite)) as PackedSprite;
			// Models 3 and 5 skip this call; other models start accessory animation model-1.
			packedSprite.PlayAnim(model-1);
		}//end if(model != 3 && model != 5)
		
		//악세사리가 보여지지 않지만 실행되므로 딱획된 계란의 눈과 악세사리 개체는 배경화면의 스위치업 모드에서 숨겨진다.
		_accessory.gameObject.SetActiveRecursively(false);
		_pupils.gameObject.SetActiveRecursively(false);
		
		//좀비 에그 시간체크를 텍스트 객체로 표시, 좀비 에그 이외에는 숨겨져 있다.
		_zombieTimer = (Instantiate(zombieTimerPrefab) as GameObject).transform;
		_zombieTimer.position = new Vector3(_tf.position.x, _tf.position.y-0.5f, _tf.position.z + 1.2f);
		_zombieTimer.parent = _tf;//계란 객체의 하위정보로 연결
		_zombieTimerText = _zombieTimer.gameObject.GetComponent(typeof(SpriteText)) as SpriteText;
	
		//계란의 기본 타입에 따라 동작 모션 출력
		switch(status)
		{
			// An egg set to golden or zombie in the inspector goes through the "on" branch here,
			// which also changes the global egg counters.
			case GameInfo.EggStatus.golden:GoldenEgg("on");break;
			case GameInfo.EggStatus.zombie:ZombieEgg("on");break;
			case GameInfo.EggStatus.normal:PlayAnim(0);break;
		}//end switch(status)
	}//end void Start () {}
	
	void Update () 
	{
		// All timers run only during play and while not paused.
		if(GameInfo.gameStatus == GameInfo.GameStatus.play)
		{
			if(!GameInfo.pauseTime)
			{
				if (status == GameInfo.EggStatus.normal) 
				{
					timer -= Time.deltaTime;
					yawnTimer -= Time.deltaTime;
					
					//동공 타이머가 작동 시간이라면 딱회할 시간을 기다린다.
					if(0 < pupilsTimer)
					{
						// -100 marks the pupils as idle. Once this countdown passes 0,
						// LookAtMe("off") runs once and sets it back to -100.
						pupilsTimer -= Time.deltaTime;
					}
					else  if(-100 < pupilsTimer)
					{
						//이외에는 악세사리와 눈동자 개체를 제어하자.
						LookAtMe("off", 0, 0);
					}
					
					//계란의 상태를 변경할 시간이다.
					if(timer < 0)
					{
						DoEvent();
					}
				}//end if (status == GameInfo.EggStatus.normal)
				else if (status == GameInfo.EggStatus.golden) //골든 에그 타이머
				{	
					if(0 < itemTimer)
					{
						itemTimer -= Time.deltaTime;
					}
					else
					{
						GoldenEgg("off");
					}
				}
				else if(status == GameInfo.EggStatus.zombie) 
				{
					//좀비 에그 타이머
					if(0 < itemTimer)
					{
						itemTimer -= Time.deltaTime;
					}
					
					// Below 10 seconds the countdown shows whole seconds; e.g. 7.8 shows 7.
					if(itemTimer < 10 && 0 < itemTimer)
					{
						if(!_zombieEatTime)
						{
							_zombieEatTime = true;
						}
						_zombieTimerText.Text = "[#000000]" + ((int)(itemTimer)).ToString();
						GameInfo.ZombieEatTime = true;
					}//10보다 적은 상태의 좀비 에그라면 감염된 상태로 보이도록 애니메이션 순환모드로 변경
					else if(itemTimer < 0 && -100 < itemTimer)
					{
						// Infection sets itemTimer to -100 at once, so this branch starts the
						// coroutine only once. From then on each frame drains zombieEatTime from
						// globalTimer, e.g. 0.02 per frame is 1.2 seconds per second at 60 fps.
						StartCoroutine(Infection());
					}//좀비 에그가 실제로 모든 계란을 좀비로 만드는 상태
					else if(itemTimer == -100)
					{
						//감염이 진행되는 동안 전체 시간이 줄어든다.
						GameInfo.globalTimer -= GameInfo.zombieEatTime;
					}//좀비 에그 타이머 
				}//좀비 에그 타이머
			}//end if(!GameInfo.pauseTime)
			else
			{
				//게임 클리어 메시지가 등장하면 계란들은 정지해 있는다.
				if(GameInfo.waveClear)
				{
					// Holding yawnTimer at 60 keeps eggs from yawning right after the wave-clear
					// pause.
					yawnTimer = _yawnTimeLength;
				}//end if(GameInfo.waveClear)
			}
		}//end if(GameInfo.gameStatus == GameInfo.GameStatus.play)
	}//end void Update () 
	
	//상태가 변하는 이벤트
	void DoEvent()
	{
		
		//무작위로 계란의 이벤트가 발생된다.
		int rand = UnityEngine.Random.Range(0, 3);
		// rand is 0, 1 or 2.
		switch (rand) 
		{
			case 0: //스트래칭, 간헐적 발생
				if(!_face.IsAnimating() && yawnTimer < 0)
				{
					// Yawns happen 1 time in 5, but yawnTimer resets either way, so the next try
					// waits 60 seconds.
					if(UnityEngine.Random.Range(0, 5) == 0)
					{
						//계란이 하품하는 음악을 연주
						GameInfo.gameEngine.AudioPlayer(audio, 15);
						PlayAnim(2);
					}//end if(Random.Range(0, 5) == 0)
					yawnTimer = _yawnTimeLength;
				}
				break;
			case 1://골든 에그 1
				//체크 조건은 웨이브, 골든 에그의 개수, 생산 제한개수를 고려한다.
				if(UnityEngine.Random.Range(0, GameInfo.currentWave) == 0 && GameInfo.currentGoldenEggs == 0 && GameInfo.itemCount < GameInfo.limitItems)
				{
					// The chance is 1 in currentWave (always at wave 1, 25% at wave 4), only with
					// no golden egg on the board and itemCount below limitItems.
					GoldenEgg("on");
				}
				break;
			
			case 2://좀비.
				if(UnityEngine.Random.Range(0, GameInfo.ZombieEggFrequency) == 0 && 0 < GameInfo.ZombieEggCount && GameInfo.currentZombieEggs < GameInfo.ZombieEggMax)
				{
					// The chance is 1 in ZombieEggFrequency (20% at 5), and needs stock left and
					// fewer zombies than ZombieEggMax.
					ZombieEgg("on");
				}
				break;
		}//end switch (rand) 
		
		//계란의 상태는 변화가 없다고 해도 다음 동작에 걸린 시간을 초기화하지 않으면 값이 0 이하를 유지하여 실시간 부하를 유발한다.
		ResetTimer();
	}//end void DoEvent()
	//이벤트가 발생하면 계란 상태를 변경할 시간을 랜덤으로 변경해주어야 한다.
	void ResetTimer()
	{
		// Waits 1 to 3 seconds until the next DoEvent.
		timer = UnityEngine.Random.Range(1f, 3f);
	}
	//눈 깜박이는 모션의 경우 이벤트에 따른 모션 전환이 가능하도록 메서드화
	public void PlayAnim(int id)
	{
		// Golden and zombie eggs ignore this call and keep their face.
		if (status == GameInfo.EggStatus.normal) 
		{
			_face.PlayAnim(id);
			PupilSwitcher("off");
			//껌벅이는 상태에서 다른 모션으로 변경하면 하품 단계까지 도달하는 시간이 있으므로 그까지 기다려야 하는데, 
			//그렇지 않을 것이므로 다시 하품할 수 있도록 초기화해준다.
			//애니메이션 동작 중이 아니면서 졸기 타이머가 지났다면 다시 하품하도록 해준다.
			yawnTimer = _yawnTimeLength;
		}//end if (status == GameInfo.EggStatus.normal) 
	}
	
	//악세사리의 눈동자 표시
	void PupilSwitcher(string flag)
	{
		if(flag == "on")
		{
			_accessory.gameObject.SetActiveRecursively(true);
			_pupils.gameObject.SetActiveRecursively(true);
		}
		else
		{
			_accessory.gameObject.SetActiveRecursively(false);
			_pupils.gameObject.SetActiveRecursively(false);
		}
	}
	//골든 에그 상태 제어
	private void GoldenEgg(string flag)
	{
		if(flag == "on")
		{
			//계란을 골든 에그 상태로 변경하자.
			status = GameInfo.EggStatus.golden;
			GameInfo.goldenEggCount --; //생산 가능한 골든 에그의 수가 제한된다. 
			GameInfo.currentGoldenEggs ++; //현재 그리드에 골든 에그 현황, 웨이브 당 최대 골든 에그의 개수 제한
			
			//이펙트 출력
			if(GameInfo.gameStatus == GameInfo.GameStatus.play) 
			{
				Smoke(0);
			}
			
			//동공을 닫은 채로 얼굴 이미지 변경
			pupilsTimer = -100;//무적 타이머
			// Only an egg with itemTimer 0 gets a new duration; any other value is kept.
			if (itemTimer == 0) 
			{
				//계란 유지 시간 초기값
				//웨이브가 갈수록 계란의 유지 시간이 줄어든다.
				itemTimer = GameInfo.goldenEggTime - GameInfo.goldenEggTime * ((GameInfo.currentWave-1)*0.01f);
				if(itemTimer < GameInfo.goldenEggTime/3)
				{
					itemTimer = GameInfo.goldenEggTime / 3;
				}
			}
			_face.PlayAnim(5);
			
			//카운트되지 않은 악세사리는 비활성화한다.
			_accessory.gameObject.SetActiveRecursively(false);
			_pupils.gameObject.SetActiveRecursively(false);
		}//end if(flag == "on")
		else if(flag == "off")
		{
			//골든 에그는 보통 상태가 된다.
			status = GameInfo.EggStatus.normal;
			//계란이 애니메이션을 실행하기 까지의 시간을 초기화한다.
			itemTimer = GameInfo.nextEventWaitTime;
			
			//이펙트 출력: 폭삭 터진다.
			if(GameInfo.gameStatus == GameInfo.GameStatus.play) 
			{
				Smoke(2);
			}
			_face.PlayAnim(0);
			GameInfo.currentGoldenEggs --;
		}//end if(flag == "on") else if(flag == "off")
	}//end private void GoldenEgg(string flag)
	
	//zombie 에그
	public void ZombieEgg(string flag)
	{
		if(flag == "on")
		{
			//계란을 잠식계란상태로 변경하자.
			status = GameInfo.EggStatus.zombie;
			GameInfo.ZombieEggCount --; //생산 가능한 잠식계란의 수가 제한된다. 
			GameInfo.currentZombieEggs ++; //현재 그리드에 잠식계란이 현황, 최대 개수 제한
			
			//동공을 닫은 채로 얼굴 이미지 변경
			pupilsTimer = -100;//무적 타이머
			if (itemTimer == 0) 
			{
				//잠식계란 유지 시간 초기값
				itemTimer = GameInfo.ZombieEggTime;
			}
			// -100 means infection was already running, so the coroutine restarts instead of
			// showing the still face.
			if(itemTimer == -100)
			{//잠식계란의 행방을 안다면 마구마구 넓혀지고 있으므로 애니메이션이 필요없다.
				StartCoroutine(Infection());
			}
			else
			{
				_face.PlayAnim(6);
			}
			
			//카운트되지 않은 악세사리는 비활성화한다.
			_accessory.gameObject.SetActiveRecursively(false);
			_pupils.gameObject.SetActiveRecursively(false);
			//이펙트 출력
			if(GameInfo.gameStatus == GameInfo.GameStatus.play) 
			{
				Smoke(1);
				GameInfo.gameEngine.AudioPlayer(audio, 11);
			}
		}//end if(flag == "on")
		else if(flag == "off")
		{
			//계란은 보통상태로 되돌아간다.
			status = GameInfo.EggStatus.normal;
			//계란이 애니메이션을 실행하기 까지의 시간을 초기화한다.
			itemTimer = GameInfo.nextEventWaitTime;
			
			//이펙트 출력: 폭삭 터진다.
			if(GameInfo.gameStatus == GameInfo.GameStatus.play) 
			{
				Smoke(2);
			}
			_face.PlayAnim(0);
			_zombieTimerText.Text = string.Empty;
			GameInfo.currentZombieEggs --;
			audio.Stop();
		}//end if(flag == "on") else if(flag == "off")
	}//end public void ZombieEgg(string flag)
	
	
	//계란의 상태변화 이벤트 표시
	private void Smoke(int flag)
	{
		//우선 계란의 위치를 파악하자.
		string[] temp = name.Split("."[0]);//계란 껍질의 행열 정보를 이용하여
		int current_row = int.Parse(temp[0]);
		int current_col = int.Parse(temp[1]);
		
		Vector2 pos = new Vector2(0,0);//넘 겨 받을 계란의 단순 행렬 값을 활용하여 계란의 위치를 추출해내자.
		// Same cell-centre formula as GameInfo.FindTouchedEgg.
		pos.y =  GameInfo.beginShell.y - GameInfo.shellInfo.height*current_row;
		pos.x =  GameInfo.beginShell.x - GameInfo.shellInfo.width*current_col;
		// flag indexes smokeEffect: 0 for golden on, 1 for zombie on, 2 for back to normal.
		Transform smoke = null;//계란 이벤트 표시 이펙트
		//폭삭 터지는 이펙트 사용
		smoke = (Instantiate(GameInfo.gameEngine.smokeEffect[flag]) as GameObject).transform;
		//이펙트 시작 위치
		smoke.position = new Vector3(pos.x, pos.y + 0.5f, 4);
		
		//실제 게임 상태라면
		if(GameInfo.gameStatus == GameInfo.GameStatus.play)
		{
			//현재 껍질을 중심으로 계란을 비롯해 빈 껍질 정보를 받아온다.
			GameInfo.FindNearingEggs(name);//현재 껍질을 기준으로 주변 계란을 찾아오자.
			// Each normal neighbour turns its pupils toward this egg.
			if(0 < GameInfo.candidateEggs.Count)//주변에 계란이 1개 이상 있다면
			{
				EggController eggController = null;
				for (int i=0; i<GameInfo.candidateEggs.Count; i++) 
				{
					temp = GameInfo.candidateEggs[i].ToString().Split("."[0]);
					current_row = int.Parse(temp[0]);
					current_col = int.Parse(temp[1]);
					//보통의 계란에게 골든 에그의 이벤트 정보를 보낸다.
					eggController = GameInfo.shellBox[current_row,current_col].GetComponent(typeof(EggController)) as EggController;
					eggController.LookAtMe("on", pos.x, pos.y);
				}
			}//end if(0 < GameInfo.candidateEggs.Count)
		}//end if(GameInfo.gameStatus == GameInfo.GameStatus.play)
	}
	//타겟의 주변 계란 감염
	IEnumerator Infection()
	{
		// Set first so Update stops starting this coroutine and begins draining globalTimer.
		itemTimer = -100;
		_zombieTimerText.Text = string.Empty;
		// The loop ends once ZombieEgg("off") sets status to normal. The face alternates every
		// second, and the sound plays only when switching to 7.
		while (status == GameInfo.EggStatus.zombie) 
		{
			//게임 진행 중일 때만 감염 애니메이션을 번갈아 재생한다.
			if(GameInfo.gameStatus == GameInfo.GameStatus.play)
			{
				//계란 에니메이션이 식질하는 상태가 되고 있다면 
				if(_face.CurAnimIndex == 6)
				{
					_face.PlayAnim(7);
					GameInfo.gameEngine.AudioPlayer(audio, 12);
				}
				else
				{
					_face.PlayAnim(6);
				}
			}
			else
			{
				_face.PlayAnim(6);
			}
			yield return new WaitForSeconds(1f);//1초
		}//end while (status == GameInfo.EggStatus.zombie) 
	}
	
	//동공 호출
	void LookAtMe(string flag, float _x, float _y)
	{
		if(flag == "on")
		{
			Vector3 targetDir = new Vector3(_x, _y, _tf.position.z) - _tf.position;
			// The pupil offset is at most 0.12 units toward the target.
			targetDir = Vector3.ClampMagnitude(targetDir, 0.12f);//시계방향과 비슷하게 계산된다. 0.145
			Vector3 referencePoint = _tf.position + targetDir;
			_pupils.transform.position = new Vector3(referencePoint.x, referencePoint.y + _pupilsYmargin, _pupils.transform.position.z);
			// Update turns the pupils off again after 2 to 3.5 seconds.
			pupilsTimer = UnityEngine.Random.Range(2f, 3.5f);
			_face.PlayAnim(4);
			PupilSwitcher("on");
		}
		else
		{
			_pupils.transform.position = new Vector3(_tf.position.x, _tf.position.y + _pupilsYmargin, _pupils.transform.position.z);
			pupilsTimer = -100;
			_face.PlayAnim(0);
			PupilSwitcher("off");
		}
	}//end void LookAtMe(string flag, float _x, float _y)
}//end public class EggController : MonoBehaviour 
