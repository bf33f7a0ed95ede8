using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameInfo : MonoBehaviour
{
	//게임의 상태임
	public enum GameStatus { none, intro, skip, goGame, ready, play, finish, goGameStart, gameStart, goGameOver, goGameContinue, gameOver, prosessing, 
		goPause, pause, goMainMenu, mainMenu, goOptions, options, goHiScores, hiScores, goGameSelect, gameSelect, help, 
		gameBgmStart, moreGames };
	/// <summary>
	/// Shared static state read and written directly by every script; only InitGameInfo and
	/// InitGameMode reset it.
	/// </summary>
	public static GameStatus gameStatus = GameStatus.none;
	//계란의 상태
	public enum EggStatus { normal = 0, golden = 1, zombie = 2 };
	public static bool gameCenter = false;//게임센터 로그인
	public static string playerId = string.Empty;//게임센터 플레이어ID
	//게임센터 점수판
	public static List<GameCenterLeaderboard> leaderboards;
	//게임센터 점수 목록
	public static List<GameCenterScore> scores;
	//플레이어 점수
	public static List<GameCenterScore> playerScore;
	//게임 엔진
	public static GameEngine gameEngine;
	//메인 스피커
	public static AudioSource mainSpeaker;
	public static AudioSource mainSpeaker2;
	public static AudioSource mainSpeaker3;
	//현재 웨이브
	public static int currentWave;
	//현재 점수
	public static int currentScore;
	//클리어 횟수
	public static int clearCount;
	//전체 시간
	public static float globalTimer;
	//웨이브 시간
	public static float waveTimer;
	//최고 점수 목록
	public static string[] hiScores;
	//미션 달성 데이터 길이
	public static int achievementsDataLength = 6;
	//좀비 치료 개수
	public static int cureZombieCount = 0;
	//골든 에그 획득 개수
	public static int acquireGoldeneggCount = 0;
	//병아리 부화 수
	public static int chickshatchedCount = 0;
	//좀비 치료 목표 개수
	public static int cureZombieLimit = 100;
	//골든 에그 획득 목표 개수
	public static int acquireGoldeneggLimit = 100;
	//병아리 부화 목표 수
	public static int chickshatchedLimit = 1000;
	//라인업 클리어 웨이브
	public static int lineUPFinalWave = 0;
	//스와치업 클리어 웨이브
	public static int switchUpFinalWave = 0;
	//드로우드 클리어 웨이브
	public static int drawnUPFinalWave = 0;
	//미인의 증표 목표
	public static int prettygirlLimit = 5;
	//개성의 상징 목표
	public static int hiphopboyLimit = 10;
	//전설의 영웅 목표
	public static int cowboyLimit = 20;
	//광인의 증표 목표
	public static int einsteinLimit = 30;
	//좀비 치료
	public static bool cureZombies = false;
	//골든 에그 획득 
	public static bool acquireGoldeneggs = false;
	//병아리 부화
	public static bool chickshatched = false;
	//미인의 증표
	public static bool prettygirl = false;
	//개성의 상징
	public static bool hiphopboy = false;
	//전설의 영웅
	public static bool cowboy = false;
	//광인의 증표 
	public static bool einstein = false;
	
	//게임의 모드
	public enum GameModes { none = 0, lineUp = 1, switchUp = 2, drawnUp = 3 };
	/// <summary>
	/// InitGameInfo overwrites this default with drawnUp.
	/// </summary>
	public static GameModes gameMode = GameModes.lineUp;
	//시작을 누르면 설명을 볼지 여부
	public static bool newGame = true;
	
	//객체의 좌표를 중심으로 이동위치를 구하기 위해 화면 전체의 위치와 객체1개의 크기를 이용한다.
	public static float input_startX = 8f;
	/// <summary>
	/// The screen maps onto these world bounds: x runs from 8 at the left edge to -8 at the right,
	/// and y from -11.6 at the bottom to 12.47 at the top (see GetInputPosition).
	/// </summary>
	public static float input_startY = 11.6f;//shifter 이벤트의 핵심이 되는 위치
	public static float input_endX = -8f;
	public static float input_endY = -12.47f;
	/// <summary>
	/// InitGameInfo sets these to half a shell's width and height, so a touch counts for a shell
	/// only within half a shell of its centre on both axes.
	/// </summary>
	public static float input_marginW = 0f;//이 범위안에서 터치가 잡힌다.
	public static float input_marginH = 0f;
	public static float input_marginW2 = 1.1f;
	public static float input_marginH2 = 1.1f;
	/// <summary>
	/// Pixels per world unit, computed in InitGameInfo; both stay 0 until it runs.
	/// </summary>
	public static float input_splitX = 0f;//오브젝트 간 간격
	public static float input_splitY = 0f;
	
	public static Vector2 inputPosition = new Vector2(0f, 0f);
	public static float input_tempX = 0f;//임시변수
	public static float input_tempY = 0f;
	public static Vector2 objPos = new Vector2(0f, 0f);//오브젝트 위치임시변수
	public static bool mouseDown = false;//마우스 누름 여부
	public static bool pauseTime = false;//일시 정지 여부
	public static bool waveClear = false;//wave clear 여부
	public static bool movingCamera = false;
	//게임데이터 길이
	public static int myGameDataLength = 6;
	//유저의 게임진행 상태 저장 데이터 길이
	public static int gameSaveLength = 8;
	//플레이어 이름
	public static string playerName = string.Empty;
	//사운드 여부
	public static bool soundsOn = true;
	public static bool musicOn = true;
	//게임 내에서 배경 배경음
	public static bool muteInGame = false;
	//플레이어 이름 최대, 최소 길이
	public static int nameMax = 12;
	public static int nameMin = 1;
	//설명, 팝업 이미지들이 창 열기 버튼을 누르고 경과된 시간
	public static float hintTimer = 0f;
	//설명, 팝업 이미지들이 창 열기 버튼을 누르고 사라지는 시간
	public static float hintTimerMax = 6f;
	//도움말이 열려 있는지 여부
	public static bool openHelp = false;
	//히든 이미지들을 보여줄지 여부
	public static bool showHelpLineUp = true;
	public static bool showHelpSwitchUp = true;
	public static bool showHelpDrawnUp = true;
	//카메라 이동 속도
	public static float cameraSpeed;
	//메인 메뉴 드랍 속도
	public static float menuDropSpeed;
	public static float menuSpinSpeed;
	//메시지 뷰어 이동 속도
	public static float messageViewerSpeed;
	//게임 완료 속도
	public static float gameFinishSpeed;
	//스위치업 에그 이동 속도
	public static int eggMovingSpeed;
	//병아리 이동 속도
	public static float chickenSpeed;
	//스스로 지울 팝업 이미지들이 카운트
	public static int currentMsgViewers;
	//껍질 정보
	[System.Serializable]
	public class shell_info
	{
		public float width = 2.6f;
		public float height = 2.7f;
	}
	
	public static shell_info shellInfo = new shell_info();
	//마우스 커서가 있는 껍질 행렬값
	[System.Serializable]
	public class line_info
	{
		/// <summary>
		/// -1 in row and col means no shell; FindTouchedEgg resets touchedShell to this before it
		/// searches.
		/// </summary>
		public int row = -1;
		public int col = -1;
	}
	
	public static line_info touchedShell = new line_info();
	//비어 있는 껍질 행렬값
	public static line_info emptyShell = new line_info();
	//주변 계란을 찾을 때 이전 껍질 행렬값
	public static line_info maxShell = new line_info();
	public static Vector2 beginShell;//껍질의 시작 위치
	/// <summary>
	/// Indexed [row, col] and sized from maxShell in InitGameInfo; a null or destroyed entry means
	/// the cell holds nothing.
	/// </summary>
	public static GameObject[,] shellBox;//껍질이 있는 곳에 껍질, 계란의 참조
	public static GameObject[,] nests;//껍질이 있는 곳에 둥지
	//껍질 행렬값을 이용하여 움직여야 할 껍질이 있다면 물어둔다.
	[System.Serializable]
	public class button_info
	{
		public GameObject obj;
		public Vector2 pos;
		public shell_info scale;
	}
	
	//게임별 수치
	//총 계란의 개수
	public static int totalEggs = 6;
	//획득한 계란 이력
	public static string[,] saveEggData;
	//좀비 계란이 뼈 속까지 파먹어 들어가야 하는지 여부
	public static bool ZombieEatTime = false;
	//마우스 포인트
	public static Vector2 mousePosition = new Vector2(0, 0);
	//웨이브 변경시 클리어 메시지 표시 시간
	public static float clearTime;
	//웨이브 달성시 획득 점수
	public static int clearPoint;
	//골든 에그를 획득했을 때의 점수
	public static int goldenEggPoint;
	//좀비 에그를 획득했을 때의 점수
	public static int zombieEggPoint;
	//웨이브 마다 증가하는 계란 생산 한계점
	//최종적으로 획득한 계란 수
	public static int waveCutline;
	public static int waveCutlineDefault;//한계점 기본값
	//라인업 기본 계란 개수
	public static int eggCutline;
	//좀비 계란의 최대 개수
	public static int ZombieEggCutline;
	//기본 계란의 개수
	public static int defaultEggs;
	//계란의 최대치
	public static int maxEgg;
	//좀비 계란의 최대치
	public static int ZombieEggMax;
	//생산할 수 있는 골든 에그의 수
	public static int goldenEggCount;
	public static int ZombieEggCount;
	//골든 에그가 머무르는 시간
	public static float goldenEggTime;
	public static float ZombieEggTime;
	//계란 상태변화 이벤트가 시작하기 전까지 기다리는 시간
	public static float nextEventWaitTime;
	//골든 에그가 나오는 주기
	public static int goldenEggFrequency;
	public static int ZombieEggFrequency;
	//골든 에그가 뿌려지기 시작하는 한계점
	public static int goldenEggCutline;
	//한 번에 뿌려질 골든 에그의 최대 개수
	public static int goldenEggCutline2;
	//현재 생성된 골든 에그 케이스
	public static int currentGoldenEggs;
	public static int currentZombieEggs;
	//좀비균의 퍼짐 속도
	public static float zombieEatTime;
	
	//게임 내에서 사용하는 아이템들
	public static int itemCount;
	public static int limitItems;//사용 제한
	public static int maxItems;
	public static Vector2 itemWayPoint = new Vector2(6, 9);//똥이 추락하는 지점
	public static ArrayList candidateEggs = new ArrayList();
	
	//아이템들의 비용
	public static int item_1_Cost;
	public static int item_2_Cost;
	public static int item_3_Cost;
	public static int item_4_Cost;
	
	//swtich up 모드에서 골든 에그나 좀비 에그가있을 경우의 계란 이동 방식 설정 기준
	public static int switchUpCombo;
	public static int useItem = 0;
	public static bool itemEffect = false;
	
	//switch up 모드에서 계란 이동방식 설정을 위한 체크
	public static int switchUpStatus = 0;
	//switchUpCombo에 의해 두 개의 영역이 확보된다.
	public static line_info mark1Shell = new line_info();//우측상단 시작점
	public static line_info mark2Shell = new line_info();//좌측하단 시작점
	
	//drawn up
	//일치할 수 있는 계란을 물어둔다.
	public static ArrayList matchEggData = new ArrayList();
	public static int drawnUpCount = 0;
	//게임이 종료되면 Exit 팝업을 띄운다.
	public static bool showExit = false;

	/// <summary>
	/// Must run before FindTouchedEgg, FindNearingEggs or EggController.Smoke, because it sets the
	/// grid size, the arrays, the shell width and the input scale they use. shellBox and nests come
	/// back as empty 6x6 arrays.
	/// </summary>
	public static void InitGameInfo()
	{
		//기본 설정, 대표게임과 Status를 하드웨어에게 알린다.
		gameMode = GameModes.drawnUp;
		gameStatus = GameStatus.mainMenu;
		
		//일반 움직임
		
		//카메라 이동
		cameraSpeed = 0.5f;
		//메인 메뉴 떨어짐
		menuDropSpeed = 0.8f;
		//메인 메뉴 회전
		menuSpinSpeed = 2f;
		//메시지 뷰어 이동
		messageViewerSpeed = 0.3f;
		//게임 완료시 이동
		gameFinishSpeed = 0.5f;
		//스위치업 모드에서 계란이 움직이는 시간
		eggMovingSpeed = 10;
		//병아리 속도
		chickenSpeed = 0.5f;
		
		//iPhone4s, ipad2는 느림
		cameraSpeed *= 3f;
		
		// With the multipliers applied: camera 1.5, menu drop 1.6, menu spin 4, message viewer
		// 0.9, game finish 1 and chicken 1.
		menuDropSpeed *= 2f;
		menuSpinSpeed *= 2f;
		
		messageViewerSpeed *= 3f;
		
		gameFinishSpeed *= 2f;
		
		// This is integer division, so 10 / 2 gives 5; an odd value would lose its half.
		eggMovingSpeed /= 2;
		
		chickenSpeed *= 2f;
		
		//디바이스 별 각 오브젝트의 가로 간격과 시작 위치
		switch(GameEngine.screenType)
		{
		// Only the shell width and start x change per screen type; height stays 2.7 and start y
		// stays 5.2. A screenType outside 0–7 keeps the previous width and beginShell.
		case 0:
			shellInfo.width = 2.5f;
			beginShell = new Vector2(6.2f, 5.2f);
			break;
		case 1:
			shellInfo.width = 2.3f;
			beginShell = new Vector2(5.8f, 5.2f);
			break;
		case 2:
			shellInfo.width = 2.4f;
			beginShell = new Vector2(6f, 5.2f);
			break;
		case 3:
			shellInfo.width = 2.4f;
			beginShell = new Vector2(6f, 5.2f);
			break;
		case 4:
			shellInfo.width = 2.3f;
			beginShell = new Vector2(5.8f, 5.2f);
			break;
		case 5:
			shellInfo.width = 2.6f;
			beginShell = new Vector2(6.5f, 5.2f);
			break;
		case 6:
			shellInfo.width = 2.5f;
			beginShell = new Vector2(6.3f, 5.2f);
			break;
		case 7:
			shellInfo.width = 2.6f;
			beginShell = new Vector2(6.5f, 5.2f);
			break;
		}
		//디바이스 별 구간 분할
		//행렬값으로 각 오브젝트의 위치를 알기 위해.
		input_splitX = Screen.width / (Mathf.Abs(input_startX) + Mathf.Abs(input_endX));
		input_splitY = Screen.height / (Mathf.Abs(input_startY) + Mathf.Abs(input_endY));
		
		//선택된 오브젝트로 받아들일 수 있는 범위, 이 범위내에서는 클릭됨
		input_marginW = shellInfo.width * 0.5f;
		input_marginH = shellInfo.height * 0.5f;
		
		//메인 게임 선택 그림 최대치 초기화
		maxShell.row = 6;
		maxShell.col = 6;
		//게임 판에 있는 껍질 정보
		shellBox = new GameObject[maxShell.row, maxShell.col];
		//껍질이 있는 곳에 추가할 둥지
		nests = new GameObject[maxShell.row, maxShell.col];
		//인게임 상태에서 음량을 제어하자.
		muteInGame = false;
		
		//encryptedPlayerPrefs 암호키 초기화
		InitEncryptedPlayerPrefs();
	}
	//==========================================
	//encryptedPlayerPrefs 암호 키 초기화
	public static void InitEncryptedPlayerPrefs()
	{
		//배열 생성
		EncryptedPlayerPrefs.keys = new string[5];
		
		// The array is rebuilt on every call with exactly five entries.
		EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_1";
		EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_2";
		EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_3";
		EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_4";
		EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_5";
	}
	//게임모드별로 
	public static void InitGameMode()
	{
		//저장된 게임데이터를 불러오자.
		EncryptedPlayerPrefs.GetMyGameData();
		//도전과제 데이터 로드
		EncryptedPlayerPrefs.GetAchievements();
		
		//스스로 지우는 메시지뷰어 갯수
		currentMsgViewers = 0;
		//계란 점수 카운트 변수
		currentScore = 0;
		// Per-run counters start fresh. Wave 1 also makes the first golden-egg roll in
		// EggController.DoEvent always pass.
		currentWave = 1;
		clearCount = 0;
		waveCutline = 0;
		//인게임 컨트롤 변수
		mouseDown = false;
		pauseTime = false;
		waveClear = false;
		currentGoldenEggs = 0;
		currentZombieEggs = 0;
		//골든계란 생산량 초기화
		goldenEggCount = 0;
		// ZombieEggCount and ZombieEggMax both start at 0. DoEvent needs 0 < ZombieEggCount and
		// currentZombieEggs < ZombieEggMax, so no egg turns zombie until both are raised.
		ZombieEggCount = 0;
		ZombieEggMax = 0;
		itemCount = 0;
		item_1_Cost = 1;
		item_2_Cost = 3;
		item_3_Cost = 4;
		item_4_Cost = 5;
		maxItems = 50;
		// GameModes.none matches no case and keeps the previous mode's values.
		switch (gameMode) 
		{
		case GameModes.lineUp:
			
			goldenEggPoint = 50; // 골든 에그 획득 포인트.
			zombieEggPoint = 50; // 좀비 에그 획득 포인트.
			clearPoint = 100; // 웨이브 클리어 포인트.
			goldenEggTime = 5f; // 골든 에그 유지 시간.
			ZombieEggTime = 15f;
			nextEventWaitTime = 1f;
			goldenEggFrequency = 10; // 값이 클수록 발생 확률 ↓.
			ZombieEggFrequency = 5;
			defaultEggs = 5;
			waveCutlineDefault = 10; // 웨이브 증가 기준값.
			eggCutline = 10;
			ZombieEggCutline = 3;
			clearTime = 0.7f;
			goldenEggCutline = 6; //한 라인을 이루는 계란 수
			goldenEggCutline2 = 5; //터질 수 있는 개수
			goldenEggCount = 0;
			// Chained assignment: both timers start at 60.
			globalTimer = waveTimer = 60;
			limitItems = 1;
			zombieEatTime =0.02f;
			
			break;
		case GameModes.switchUp:
			goldenEggPoint = 50; // 골든 에그 획득 포인트.
			zombieEggPoint = 50; // 좀비 에그 획득 포인트.
			clearPoint = 100; // 웨이브 클리어 포인트.
			goldenEggTime = 5f; // 골든 에그 유지 시간.
			ZombieEggTime = 15;
			nextEventWaitTime = 1f;
			goldenEggFrequency = 10; // 값이 클수록 발생 확률 ↓.
			ZombieEggFrequency = 5;
			defaultEggs = 5;
			waveCutlineDefault = 10; // 웨이브 증가 기준값.
			eggCutline = 10;
			ZombieEggCutline = 3;
			clearTime = 0.7f;
			goldenEggCutline = 7;
			goldenEggCutline2 = 4;
			goldenEggCount = 0;
			globalTimer = waveTimer = 60;
			limitItems = 1;
			zombieEatTime =0.015f;
			break;
		case GameModes.drawnUp:
			goldenEggPoint = 50; // 골든 에그 획득 포인트.
			zombieEggPoint = 50; // 좀비 에그 획득 포인트.
			clearPoint = 100; // 웨이브 클리어 포인트.
			goldenEggTime = 5f; // 골든 에그 머무르는 시간.
			ZombieEggTime = 15;
			nextEventWaitTime = 1f;
			goldenEggFrequency = 10; // 값이 클수록 발생 확률 ↓.
			ZombieEggFrequency = 5;
			defaultEggs = 4;
			waveCutlineDefault = 10; // 웨이브 증가 기준값.
			eggCutline = 10;
			ZombieEggCutline = 3;
			clearTime = 0.7f;
			goldenEggCutline = 5;
			goldenEggCount = 0;
			globalTimer = waveTimer = 60;
			limitItems = 1;
			zombieEatTime =0.015f;
			break;
			
		}
	}
	//각 게임별 리더보드 이름을 리턴해준다.
	public static string GetLeaderboardID()
	{
		// Returns an empty string for GameModes.none.
		string leaderboardID = string.Empty;
		
		switch (gameMode) 
		{
		case GameModes.lineUp:
			leaderboardID = "LineUpHiScore";
			break;
		case GameModes.switchUp:
			leaderboardID = "SwitchUpHiScore";
			break;	
		case GameModes.drawnUp:
			leaderboardID = "DrawnUpHiScore";
			break;
		}
		
		return leaderboardID;
	}
	//화폐단위 - 서버기능으로 처리해도 무방
	public static string GetCurrencyNumber(int num)
	{
		// The "n" format still prints two decimals for an int. For example, 1234567 becomes
		// "1,234,567.00" under a culture with comma groups and a point decimal, and dropping the
		// last three characters leaves "1,234,567".
		string _num = string.Format("{0:n}", num);
		_num = _num.Substring(0, _num.Length - 3);
		
		return _num;
		
	}
	
	//터치 위치(좌표값)
	public static void GetInputPosition()
	{
		//입력값으로 오브젝트의 위치값을 뽑아오자.
		input_tempX = input_startX - Input.mousePosition.x / input_splitX;
		// x falls from 8 at the left edge to -8 at the right, and y rises from -11.6 at the bottom
		// to 12.47 at the top. For example, on a 640-high screen a mouse y of 320 gives about
		// 0.43, which becomes -0.07 after the shift below.
		input_tempY = (input_startY - Input.mousePosition.y / input_splitY) * -1;
		input_tempY -= 0.5f;//그림의 중앙을 클릭할 수 있다.
		inputPosition = new Vector2(input_tempX, input_tempY);//각종 변수
	}
	//클릭된 오브젝트[그림, 계란]을 찾아낸다.
	public static bool FindTouchedEgg()
	{
		// Returns true with touchedShell set to the first hit in row-major order; otherwise
		// returns false with touchedShell at -1,-1.
		bool flag = false;
		//입력된 좌표를 얻어오자.
		GetInputPosition();
		//클릭된 계란 행렬값을 초기화
		touchedShell.row = -1;
		touchedShell.col = -1;
		//계산을 줄이기 위해 실제 오브젝트가 배치된 높이 위로만 체크하면 된다.
		if (inputPosition.y < beginShell.y + 2.0f) 
		{
			// The check above rejects touches more than 2 units above the top row. The centre of
			// cell (i, j) is beginShell minus (width*j, height*i), so columns step toward smaller
			// x and rows toward smaller y.
			for (int i=0; i<maxShell.row; i++) 
			{
				for (int j=0; j<maxShell.col; j++) 
				{
					//객체의 위치를 얻자.
					objPos.y = beginShell.y - shellInfo.height * i;
					objPos.x = beginShell.x - shellInfo.width * j;
					//객체의 위치는 객체의 시작점에서 y방향으로 한 칸 아래에 껍질이 있다.
					//객체의 중앙 위치만 표준화 되어 있다.
					
					//절대 값으로 검사
					if (Mathf.Abs(objPos.x - inputPosition.x) < input_marginW && Mathf.Abs(objPos.y - inputPosition.y) < input_marginH) 
					{
						//비어 있는 껍질이라면 이 껍질은 스킵해야 한다.
						if (emptyShell.row == i &&	emptyShell.col == j)  
						{
							// The empty shell cannot be picked; the search moves on to the next
							// column instead.
							continue;
						}
						flag = true;//껍질이 클릭되었다.
						touchedShell.row = i;
						touchedShell.col = j;
						// This break only leaves the column loop; the flag check below ends the
						// row loop.
						break;
					}
				}//end for(int j=0; j<maxShell.col; j++)
				
				if (flag) 
				{
					break;
				}
			}//end for (int i=0; i<maxShell.row; i++)
		}//end if(
		return flag;
	}
	//현재 껍질을 중심으로 인근에 애니메이션으로 파급될 계란의 껍질 행렬값을 획득
	public static void FindNearingEggs(string id)
	{
		//초기화
		candidateEggs.Clear();
		// id must be "row.col"; "."[0] is the char '.', and int.Parse throws if either part is not
		// a number.
		string[] temp = id.Split("."[0]);//id에 저장된 껍질 정보
		int current_row = int.Parse(temp[0]);
		int current_col = int.Parse(temp[1]);
		//주변 껍질 범주
		int row_1 = current_row + 1;
		int row_2 = current_row - 1;
		int col_1 = current_col + 1;
		int col_2 = current_col - 1;
		string candidate = string.Empty;//잠정 후보 껍질 행렬값
		EggController eggController = null;
		//껍질의 행열 한계값 범위를 벗어나지 않도록 범주 값을 제한
		if( row_1 > maxShell.row-1) row_1 = maxShell.row-1;
		if( row_2 < 0 ) row_2 = 0;
		if( col_1 > maxShell.col-1) col_1 = maxShell.col-1;
		if( col_2 < 0 ) col_2 = 0;
		
		// Scans up to 8 neighbours. The shared candidateEggs list is cleared first, so each call
		// replaces the previous caller's results.
		for (int i=row_2; i<=row_1; i++) 
		{
			for (int j=col_2; j<=col_1; j++)  
			{
				//현재의 껍질
				if (i == current_row && j == current_col) continue;
				//비어 있는 껍질
				if (i == emptyShell.row && j == emptyShell.col) continue;
				//객체 유무
				if (shellBox[i,j]) 
				{
					//객체는 계란이다.
					eggController = shellBox[i,j].GetComponent(typeof(EggController)) as EggController;
					//보통 계란이라면
					if( eggController.status == GameInfo.EggStatus.normal  ) 
					{
						// Only normal eggs are listed, as "i.j" strings in the same format Smoke
						// parses back. Every occupied cell is expected to carry an EggController.
						candidate = i.ToString() + "." + j.ToString();
						candidateEggs.Add(candidate);
					}//end if( eggController.status == GameInfo.EggStatus.normal )
				}
			}//end  for(int j=col_2;j<=col_1;j++)
		}//end for (int i=row_2; i<=row_1; i++) 
	}
}
