/*
 * Runs the board for a sliding egg-matching game. The board is a grid of egg objects with one
 * empty cell. A click on an egg in the empty cell's row or column slides the eggs between them
 * toward the gap. The board is then scanned for runs of three or more eggs, with golden eggs as
 * wildcards. If a run includes a moved egg, a coroutine pauses input, removes and scores the run,
 * drops eggs down to refill holes, and rescans for cascades until the board is stable. All shared
 * state lives in GameInfo, and cells are named by "row.col" strings that are compared as text.
 */
using UnityEngine;
using System.Collections;

public class GameLineUp : MonoBehaviour {
	// 參考 GameCommon
	GameCommon _gameCommon =null;
	/// <summary>
	/// Coordinates of the run currently being built during a scan, as "row.col" strings; flushed
	/// into GameInfo.matchEggData once it reaches three.
	/// </summary>
	ArrayList _matchEggTemp = new ArrayList ();
	/// <summary>
	/// Names of the eggs moved by the last slide, which equal their new "row.col" coordinates; used
	/// to decide whether a match was caused by the player.
	/// </summary>
	ArrayList _movedEggTemp = new ArrayList ();
	/// <summary>
	/// Per-model tally for one 3x3 hint window; the arrays hold at most 9 positions because a 3x3
	/// window has nine cells.
	/// </summary>
	[System.Serializable]
	public class egg_info
	{
		public int cnt = 0;
		public int[] row = new int[9];
		public int[] col = new int[9];
	}
	/// <summary>
	/// Indexed by egg model minus one, so models are expected to run from 1 to GameInfo.totalEggs.
	/// </summary>
	egg_info[] _hintEgg = new egg_info[GameInfo.totalEggs]; 

	void Start ()
	{
		// Must run before any click, because Update, UseItem and removal all call through
		// _gameCommon.
		_gameCommon = GetComponent (typeof(GameCommon)) as GameCommon;
	}
	void Update()
	{
		// A press is handled only once until release (mouseDown latch) and only while the game is
		// not paused by a running removal.
		if (Input.GetMouseButtonDown(0))
		{
			if(!GameInfo.mouseDown)
			{
				if( !GameInfo.pauseTime)
				{	
					if(!GameInfo.mouseDown)
					{
						switch(GameInfo.gameStatus) 
						{
						    case GameInfo.GameStatus.play:
								if( !GameInfo.pauseTime)
								{	
									// With no item selected, the click resets the combo counter
									// and tries a slide; otherwise the touched egg is handed to
									// the item logic.
									if(GameInfo.FindTouchedEgg())
									{
										if(GameInfo.useItem==0)
										{
											GameInfo.switchUpCombo = 0;
											FindBlinkShell();
										}else
										{
											_gameCommon.UseItem ();
										}
									}
								}
							break;
						}
					}
					
					// Any press, even a failed one, sets the latch and restarts the hint
					// countdown, so hints only appear after a full idle period.
					GameInfo.mouseDown = true;
					
					GameInfo.hintTimer = GameInfo.hintTimerMax;
				}
			}
		}else if(Input.GetMouseButtonUp(0))
		{
			// Releasing the button is the only place the latch is cleared.
			GameInfo.mouseDown = false;
		}
		switch(GameInfo.gameStatus) 
		{
		    case GameInfo.GameStatus.play:
				if (!GameInfo.pauseTime)
				{
					// When the countdown runs out, ShowHint itself resets the timer to half its
					// maximum, so idle hints then repeat at half the interval.
					if(GameInfo.hintTimer>0)
					{
						GameInfo.hintTimer-=Time.deltaTime;
					}else
					{
						ShowHint();
					}
				}
			break;
		}
	}
	/// <summary>
	/// Moves the grid entry from one cell to another, renames the object to its new "row.col" and
	/// animates it there. It does nothing if the source cell is empty.
	/// </summary>
	public void MoveEggPoint(int row1,int col1,int row2,int col2)
	{
		if(GameInfo.shellBox[row1,col1])
		{
			GameObject tempobj = GameInfo.shellBox[row1,col1].gameObject;
			// Screen position is derived from the cell: each row steps beginShell.y down by one
			// shell height, and each column steps beginShell.x down by one shell width.
			float y = GameInfo.beginShell.y-(GameInfo.shellInfo.height*row2);
			float x = GameInfo.beginShell.x-(GameInfo.shellInfo.width*col2);
			// The name must track the cell, because match lists and _movedEggTemp compare
			// coordinates through these strings.
			tempobj.name = row2+"."+col2;
			GameInfo.shellBox[row1,col1] = null;
			GameInfo.shellBox[row2,col2] = tempobj;
			StartCoroutine(GoToNewPoint(GameInfo.shellBox[row2,col2],y,x));
		}
	}
	/// <summary>
	/// Animates obj toward (x, y) over eggMovingSpeed frames in equal steps, then sets the exact
	/// target to remove rounding drift. The object is rechecked every frame because it may be
	/// destroyed mid-move.
	/// </summary>
	IEnumerator GoToNewPoint(GameObject obj, float y,float x)
	{
		if(obj)
		{	
			int maxCnt = GameInfo.eggMovingSpeed;
			float _x = obj.transform.position.x;
			float _y = obj.transform.position.y;
			// For example, moving 60 units with eggMovingSpeed 10 adds 6 units per frame.
			float _x1 = (x- _x)/maxCnt;
			float _y1 = (y- _y)/maxCnt;
			for(int i=0;i<maxCnt;i++)
			{
				if(obj)
				{
					 _x = obj.transform.position.x+_x1;
					 _y = obj.transform.position.y+_y1;
					obj.transform.position = new Vector3(_x ,_y ,1); 
				}
				yield return true;
			}
			if(obj)
			{
                obj.transform.position = new Vector3(x ,y ,1); 
			}
		}else
		{
			Debug.Log("ggggggg");
		}
	}

	/// <summary>
	/// Scans every row left to right and then every column top to bottom after a player slide, and
	/// collects all runs of three or more into matchEggData. Golden eggs match any model here.
	/// Removal starts only if a collected cell is one the slide moved.
	/// </summary>
	public void CheckBingo_Step1()
	{
		EggController egg =null;
		int preID = 0;
		int maxNum = 0;
		GameInfo.EggStatus prevStatus = GameInfo.EggStatus.normal;
		GameInfo.matchEggData.Clear();
		for(int row=0;row<GameInfo.maxShell.row;row++)
		{
			_matchEggTemp.Clear ();
			// A row that begins at the empty cell starts with an empty run; otherwise column 0
			// opens the run, and a golden egg leaves preID at 0, meaning "model not yet fixed".
			if(GameInfo.emptyShell.col==0&&GameInfo.emptyShell.row==row)
			{
				maxNum=0;
				prevStatus = GameInfo.EggStatus.normal;

			}else
			{
				_matchEggTemp.Add (row+".0");
				maxNum=1;
				prevStatus = GameInfo.EggStatus.normal;
				if(GameInfo.shellBox[row,0])
				{
					egg = GameInfo.shellBox[row,0].GetComponent(typeof(EggController)) as EggController;
					if(egg.status == GameInfo.EggStatus.golden)
					{
						preID =0;
					}else
					{
						preID = egg.model;	
					}
				}
			}
			for(int col=1;col<GameInfo.maxShell.col;col++)
			{
				// The empty cell breaks any run; preID -1 matches no model, so the next egg starts
				// a fresh run.
				if(GameInfo.emptyShell.col==col&&GameInfo.emptyShell.row==row)
				{
					maxNum=0;
					preID=-1;
					_matchEggTemp.Clear ();
					prevStatus = GameInfo.EggStatus.normal;
				}else
				{
					if(GameInfo.shellBox[row,col])
					{
						egg = GameInfo.shellBox[row,col].GetComponent(typeof(EggController)) as EggController;
						// A run opened by golden eggs adopts the model of the first non-golden egg
						// that follows; for example, golden, red, red gives preID red and a run of
						// 3.
						if(preID==0)
						{
                            if (!egg.status.Equals(GameInfo.EggStatus.golden))
                            {
                                preID = egg.model;
                            }
                        }
                        // An egg extends the run when the run's model is unfixed, when it has the
                        // same model, or when it is golden.
                        if (preID==0||preID==egg.model||egg.status == GameInfo.EggStatus.golden)
						{
							maxNum+=1;
							_matchEggTemp.Add (row+"."+col);
							
							
						}else
						{
							if(maxNum>2)
							{	
								PutInMatchEggs_Step1();
							}
							maxNum=1;
							preID = egg.model;
							_matchEggTemp.Clear();
							// A golden egg just before the breaking egg is shared with the new
							// run. For example, red, red, golden, blue, blue yields red-red-golden
							// and golden-blue-blue.
							if(prevStatus == GameInfo.EggStatus.golden)
							{
								maxNum=2;
								_matchEggTemp.Add (row+"."+(col-1));
							}
							_matchEggTemp.Add (row+"."+col);
						}
						prevStatus = egg.status;
					}
				}
				// The run is flushed at every step once it reaches three; the duplicate check in
				// PutInMatchEggs_Step1 keeps each cell listed once as the run keeps growing.
				if(maxNum>2)
				{
					PutInMatchEggs_Step1();
				}
			}
		}
		
		
		// Same rules applied vertically, with the golden carry-over using the cell one row up.
		for(int col=0;col<GameInfo.maxShell.col;col++)
		{
			_matchEggTemp.Clear ();
			if(GameInfo.emptyShell.col==col&&GameInfo.emptyShell.row==0)
			{
				maxNum=0;
				prevStatus = GameInfo.EggStatus.normal;
				
			}else
			{
				_matchEggTemp.Add ("0"+"."+col);
				maxNum=1;
				prevStatus = GameInfo.EggStatus.normal;
				if(GameInfo.shellBox[0,col])
				{
					egg = GameInfo.shellBox[0,col].GetComponent(typeof(EggController)) as EggController;
					if(egg.status == GameInfo.EggStatus.golden)
					{
						preID =0;
					}else
					{
						preID = egg.model;	
					}
				}
			}
			for(int row=1;row<GameInfo.maxShell.row;row++)
			{
				if(GameInfo.emptyShell.col==col&&GameInfo.emptyShell.row==row)
				{
					maxNum=0;
					preID=-1;
					_matchEggTemp.Clear ();
					prevStatus = GameInfo.EggStatus.normal;
				}else
				{
					if(GameInfo.shellBox[row,col])
					{
						egg = GameInfo.shellBox[row,col].GetComponent(typeof(EggController)) as EggController;
						if(preID==0)
						{
                            if (!egg.status.Equals(GameInfo.EggStatus.golden))
                            {
                                preID = egg.model;

                            }
                        }
                        if (preID==0||preID==egg.model||egg.status == GameInfo.EggStatus.golden)
						{
							maxNum+=1;
							_matchEggTemp.Add (row+"."+col);
							
							
						}else
						{
							if(maxNum>2)
							{	
								PutInMatchEggs_Step1();
							}
							maxNum=1;
							preID = egg.model;
							_matchEggTemp.Clear();
							if(prevStatus == GameInfo.EggStatus.golden)
							{
								maxNum=2;
								_matchEggTemp.Add ((row-1)+"."+col);
							}
							_matchEggTemp.Add (row+"."+col);
						}
						prevStatus = egg.status;
					}
				}
				if(maxNum>2)
				{
					PutInMatchEggs_Step1();
				}
			}
		}

		// A match that contains no moved egg is left on the board and does not pause the game.
		if(GameInfo.matchEggData.Count>0)
		{
			if(GameInfo.gameStatus==GameInfo.GameStatus.play)
			{
				bool r = false;
				for(int i=0;i<GameInfo.matchEggData.Count;i++)
				{	
					for(int j=0;j<_movedEggTemp.Count;j++)
					{
                        if (GameInfo.matchEggData[i].ToString()==_movedEggTemp[j].ToString())
                        {
							r = true;
							break;
						}
					}
				}
				if(r){
					StartCoroutine(RemoveMatchEggData());
				}
			}
		}

	}

    /// <summary>
    /// Rescans the whole board after refills, or during setup when the game is not in play. Golden
    /// eggs never extend a run here: a golden egg sets preID to 0, which no model equals, so it
    /// stands alone.
    /// </summary>
    public void CheckBingo()
    {
        EggController egg = null;
        int preID = 0;
        int maxNum = 0;
        GameInfo.matchEggData.Clear();
        for (int row = 0; row < GameInfo.maxShell.row; row++)
        {
            _matchEggTemp.Clear();
            if (GameInfo.emptyShell.col == 0 && GameInfo.emptyShell.row == row)
            {
                maxNum = 0;

            }
            else
            {
                maxNum = 1;
                _matchEggTemp.Add(row + ".0");
                if (GameInfo.shellBox[row, 0])
                {
                    egg = GameInfo.shellBox[row, 0].GetComponent(typeof(EggController)) as EggController;
                    if (egg.status.Equals(GameInfo.EggStatus.golden))
                    {
                        preID = 0;
                    }
                    else
                    {
                        preID = egg.model;
                    }
                }

            }
            for (int col = 1; col < GameInfo.maxShell.col; col++)
            {
                if (GameInfo.emptyShell.col == col && GameInfo.emptyShell.row == row)
                {
                    maxNum = 0;
                    preID = 0;
                    _matchEggTemp.Clear();
                }
                else
                {
                    if (GameInfo.shellBox[row, col])
                    {
                        egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;
                        // A run grows only with an equal, non-golden model; any other egg flushes
                        // a run of three or more and starts a new run of one.
                        if (preID.Equals(egg.model) && !egg.status.Equals(GameInfo.EggStatus.golden))
                        {
                            maxNum += 1;
                            _matchEggTemp.Add(row + "." + col);


                        }
                        else
                        {
                            if (maxNum > 2)
                            {
                                PutInMatchEggs();

                            }
                            maxNum = 1;
                            if (egg.status.Equals(GameInfo.EggStatus.golden))
                            {
                                preID = 0;
                            }
                            else
                            {
                                preID = egg.model;
                            }
                            _matchEggTemp.Clear();
                            _matchEggTemp.Add(row + "." + col);
                        }
                    }

                }
                if (maxNum > 2)
                {
                    PutInMatchEggs();
                }
            }
        }

        for (int col = 0; col < GameInfo.maxShell.col; col++)
        {
            _matchEggTemp.Clear();
            if (GameInfo.emptyShell.col == col && GameInfo.emptyShell.row == 0)
            {
                maxNum = 0;

            }
            else
            {
                _matchEggTemp.Add("0" + "." + col);
                maxNum = 1;
                if (GameInfo.shellBox[0, col])
                {
                    egg = GameInfo.shellBox[0, col].GetComponent(typeof(EggController)) as EggController;
                    if (egg.status.Equals(GameInfo.EggStatus.golden))
                    {
                        preID = 0;
                    }
                    else
                    {
                        preID = egg.model;
                    }
                }

            }
            for (int row = 1; row < GameInfo.maxShell.row; row++)
            {
                if (GameInfo.emptyShell.col == col && GameInfo.emptyShell.row == row)
                {
                    maxNum = 0;
                    preID = 0;
                    _matchEggTemp.Clear();
                }
                else
                {
                    if (GameInfo.shellBox[row, col])
                    {
                        egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;

                        if (preID.Equals(egg.model) && !egg.status.Equals(GameInfo.EggStatus.golden))
                        {
                            maxNum += 1;
                            _matchEggTemp.Add(row + "." + col);


                        }
                        else
                        {
                            if (maxNum > 2)
                            {
                                PutInMatchEggs();

                            }
                            maxNum = 1;
                            if (egg.status.Equals(GameInfo.EggStatus.golden))
                            {
                                preID = 0;
                            }
                            else
                            {
                                preID = egg.model;
                            }
                            _matchEggTemp.Clear();
                            _matchEggTemp.Add(row + "." + col);
                        }
                    }

                }
                if (maxNum > 2)
                {
                    PutInMatchEggs();
                }
            }
        }
        // During play, matches are scored and animated; in any other status they are silently
        // replaced via RemoveMatchEggsReady.
        if (GameInfo.matchEggData.Count > 0)
        {
            if (GameInfo.gameStatus == GameInfo.GameStatus.play)
            {
                StartCoroutine(RemoveMatchEggData());
            }
            else
            {
                RemoveMatchEggsReady();
            }

        }
    }
    /// <summary>
    /// Appends each cell of the current run to matchEggData unless an equal "row.col" string is
    /// already there, so overlapping row and column runs list shared cells once.
    /// </summary>
    void PutInMatchEggs_Step1()
	{
		bool foundMatchCoord = false;
		for(int i=0;i<_matchEggTemp.Count;i++)
		{
			foundMatchCoord= false;
			for(int j = 0 ;j <GameInfo.matchEggData.Count;j++)
			{
				if(_matchEggTemp[i].ToString()==GameInfo.matchEggData[j].ToString())
				{
					foundMatchCoord=true;
					break;
				}
			}
			if(foundMatchCoord == false){
             GameInfo.matchEggData.Add(_matchEggTemp[i]);
            }
		}
	}
	/// <summary>
	/// Same duplicate-free append, used by the cascade scan CheckBingo.
	/// </summary>
	void PutInMatchEggs()
	{
		bool foundMatchCoord = false;
		for(int i=0;i<_matchEggTemp.Count;i++)
		{
		    foundMatchCoord= false;
			for(int j = 0 ;j <GameInfo.matchEggData.Count;j++)
			{
				if(_matchEggTemp[i].ToString()==GameInfo.matchEggData[j].ToString())
				{
				  foundMatchCoord=true;
				  break;
				}
			}
		    if(foundMatchCoord == false)
            {
               GameInfo.matchEggData.Add (_matchEggTemp[i]);

            }
		}
	}

	

	/// <summary>
	/// Destroys each matched egg and installs a new one in its cell without scoring, then rescans.
	/// It keeps recursing through CheckBingo while matches remain outside play.
	/// </summary>
	void RemoveMatchEggsReady()
	{
		string[] findEggData = null;
		int row =0;
		int col =0;
		for(int i=0;i<GameInfo.matchEggData.Count ;i++)
		{
			findEggData = GameInfo.matchEggData[i].ToString().Split('.');
			row = int.Parse( findEggData[0]);
			col = int.Parse( findEggData[1]);
			Destroy(GameInfo.shellBox[row,col].gameObject);
			_gameCommon.InstallEgg(row,col);	
		}
		CheckBingo();
	}
	// 消除
	public IEnumerator RemoveMatchEggData()
	{
		// Input stays blocked by pauseTime for the whole removal and every cascade that follows;
		// it is released only when a rescan finds nothing.
		GameInfo.pauseTime = true;
		GameInfo.switchUpCombo++;
		GameInfo.gameEngine.AudioPlayer (GameInfo.mainSpeaker,8);// play chick play
		GameInfo.gameEngine.AudioPlayer (GameInfo.mainSpeaker2,2);// play chick play	
		//吃蛋
		string[] findEggData = null;
		int row =0;
		int col =0;
		for(int i=0;i<GameInfo.matchEggData.Count ;i++)
		{
			findEggData = GameInfo.matchEggData[i].ToString().Split('.');
			row = int.Parse( findEggData[0]);
			col = int.Parse( findEggData[1]);
			_gameCommon.ShowChicken(row,col);
			_gameCommon.RemoveEgg(row,col);
		}
		_gameCommon.CalculatingGameScore ();//計算分數
		// Gives the removal effects time to play before eggs start falling.
		yield return new WaitForSeconds (0.8f);
		bool seeking = true;
		// Each pass walks rows bottom-up and treats every null cell, other than the empty slot, as
		// a hole. A pass repeats until one finds no holes, with 0.2 s between passes so the fall
		// animations can be seen.
		while(true)
		{
			seeking = false;
			//填蛋
			for(int i=GameInfo.maxShell.row-1;i>=0;i--)
			{
				for(int j=0;j<GameInfo.maxShell.col;j++)
				{
					if(GameInfo.shellBox[i,j]==null)
					{	//empty
						// The designated empty cell is the one null cell that is never filled.
						if( GameInfo.emptyShell.col == j && GameInfo.emptyShell.row== i) continue;
						else
						{
							// A hole in the top row is filled with a newly installed egg.
							if(i==0)
							{
								_gameCommon.InstallEgg(i,j);
							}else
							{
								int target_row = i-1;
								// If the empty slot sits directly above a hole, the slot itself
								// moves down, and its old cell becomes a normal hole for a later
								// pass to fill.
								if( GameInfo.emptyShell.col == j && GameInfo.emptyShell.row== target_row)
								{
									GameInfo.emptyShell.row = i;
								}else
								{
									// Pulling the egg above down leaves a hole at target_row that
									// this same pass reaches next, so a whole column shifts down
									// one row per pass.
									if(GameInfo.shellBox[target_row,j]!=null)
									{	//尋找有蛋的位置
										MoveEggPoint(target_row,j,i,j);
									}
								}
							}
							seeking = true;
						}
					}
				}
			}
			// A pass that found a hole, even one it could not fill yet, forces another pass.
			if(seeking==false)
			{
				break;
			}else
			{
				yield return new WaitForSeconds (0.2f);
			}
		}
		yield return new WaitForSeconds (0.4f);
		// Cascade check: new matches start another RemoveMatchEggData with pauseTime still set and
		// the combo counter increased again. Otherwise the wave check runs and input is released.
		CheckBingo ();
		if(GameInfo.matchEggData.Count>0)
		{
		}else
		{
		_gameCommon.CheckingWaveUp();
		GameInfo.pauseTime = false;
		GameInfo.switchUpStatus = 0;
		}
	}
	// 找到滑動中 上下左右 蛋
	public void FindNearingEggs2()
	{
		// Adds the touched cell and its up-to-eight neighbours to matchEggData, skipping the empty
		// cell. There is no duplicate check.
		int row = GameInfo.touchedShell.row;
		int col = GameInfo.touchedShell.col;
		int nextRow = (row+1);
		int lastRow = (row-1);
		int nextCol = (col+1);
		int lastCol = (col-1);
		string dataPath = string.Empty;
		// Window bounds are clamped to the grid, so a corner cell yields a 2x2 block.
		if(nextRow>GameInfo.maxShell.row-1) nextRow = GameInfo.maxShell.row-1;
		if(lastRow<0) lastRow = 0;		
		if(nextCol>GameInfo.maxShell.col-1) nextCol = GameInfo.maxShell.col-1;
		if(lastCol<0) lastCol = 0;
		for(int i =lastRow;i<=nextRow;i++)
		{
			for(int j =lastCol;j<=nextCol;j++)
			{
				if(i==GameInfo.emptyShell.row&&j==GameInfo.emptyShell.col)
				{
				}else
				{
					dataPath = i.ToString()+"."+j.ToString();
					GameInfo.matchEggData.Add(dataPath);
				}
			}
		}
	}
	//提示
	void ShowHint()
	{
		// Resetting the timer first means the next hint comes after half the normal idle time.
		GameInfo.hintTimer = GameInfo.hintTimerMax*0.5f;
		EggController egg =null;
		bool showEggData = false;
		int num =3;
		int row =0;
		int col =0;
		// Every 3x3 window whose top-left lies at least two cells from the bottom and right edges
		// is checked, so the windows overlap.
		for( row=0;row<GameInfo.maxShell.row-2;row++)
		{
			for(col=0;col<GameInfo.maxShell.col-2;col++)
			{
				for(int i=0;i<_hintEgg.Length;i++)
				{
					_hintEgg[i] = new egg_info();	
				}
				for(int i=row;i<row+3;i++)
				{
					for(int j=col;j<col+3;j++)
					{
						// The per-model counts are rebuilt for each window; the empty cell and
						// golden eggs are not counted.
						if(i!=GameInfo.emptyShell.row||j!=GameInfo.emptyShell.col)
							{
								if(GameInfo.shellBox[i,j])
								{
									egg = GameInfo.shellBox[i,j].GetComponent(typeof(EggController)) as EggController;
									if(egg.status.Equals(GameInfo.EggStatus.golden))
									{
										
										
									}else
									{
										// Each egg's position is stored under its model slot, and
										// cnt gives the next free index, which never exceeds 9
										// within one window.
										_hintEgg[egg.model-1].row[_hintEgg[egg.model-1].cnt] = i;
										_hintEgg[egg.model-1].col[_hintEgg[egg.model-1].cnt] = j;
										_hintEgg[egg.model-1].cnt++;	
									}
									
								}
							}
					}
				}
				for(int n=0;n<_hintEgg.Length;n++)
				{
					// Three eggs of one model anywhere in the window are flagged, not only three
					// in a line, and all of them play animation 3.
					if(_hintEgg[n].cnt>=num)
					{
						showEggData = true;
						for(int m=0;m<_hintEgg[n].cnt;m++)
						{
							if(GameInfo.shellBox[_hintEgg[n].row[m],_hintEgg[n].col[m]])
							{
								egg = GameInfo.shellBox[_hintEgg[n].row[m],_hintEgg[n].col[m]].GetComponent(typeof(EggController)) as EggController;
								egg.PlayAnim(3);
							}
						}
					}
				}
			}
		}
		// The hint sound plays once per hint, however many windows were flagged.
		if(showEggData)
		{
			GameInfo.gameEngine.AudioPlayer (GameInfo.mainSpeaker,17);// play chick play
		}
	}
	/// <summary>
	/// Decides the slide direction from the touched cell's position relative to the empty cell.
	/// Touching the empty cell itself counts as "right" and then moves nothing. A cell in neither
	/// line plays animation 1 and sound 14.
	/// </summary>
	void FindBlinkShell()
	{
		bool check = false;
		string moveCheck = string.Empty;
		int row = GameInfo.touchedShell.row;
		int col =GameInfo.touchedShell.col;
		if(row==GameInfo.emptyShell.row)
		{
			check = true;
			if(col<GameInfo.emptyShell.col)
			{
				moveCheck = "left";
			}else
			{
				moveCheck = "right";
			}
		}else if(col==GameInfo.emptyShell.col)
		{
			check = true;
			if(row<GameInfo.emptyShell.row)
			{
				moveCheck = "up";
			}else
			{
				moveCheck = "down";
			}
		}else
		{
			check = false;
		}
		if(check)
		{
			MoveEgg(row,col,moveCheck);
		}else
		{ //錯誤檢查
			if(GameInfo.shellBox[row,col])
			{
				EggController egg = GameInfo.shellBox[row,col].GetComponent(typeof(EggController)) as EggController;
				egg.PlayAnim(1);
				GameInfo.gameEngine.AudioPlayer (GameInfo.mainSpeaker,14);// play chick play
			}
		}
	}
	// 找到上下左右 移動
	void MoveEgg(int row,int col,string flag)
	{
		// Clears the moved list, then slides each egg between the empty cell and the touched cell
		// into the gap, nearest first, and finishes with the match scan.
		int lastData = 0;
		int myRow = GameInfo.emptyShell.row;
		int myCol = GameInfo.emptyShell.col;
		_movedEggTemp.Clear ();
		// Nearest first keeps the gap next to each egg being moved. For example, empty (4,2) and
		// touched (1,2) with "up" moves (3,2), then (2,2), then (1,2), which leaves the empty cell
		// at (1,2).
		switch(flag)
		{
		    case "up":
			  lastData = myRow-1;
			  for(int i = lastData;i>=row;i--)
			  {
				MoveEgg2(i,col);
			  }
			  break;
		    case "down":
				lastData = myRow+1;
				for(int i = lastData;i<=row;i++)
				{
					MoveEgg2(i,col);
				}
			  break;
		    case "left":
				lastData = myCol-1;
				for(int i = lastData;i>=col;i--)
				{
					MoveEgg2(row,i);
				}
			  break;
		    case "right":
				lastData = myCol+1;
				for(int i = lastData;i<=col;i++)
				{
					MoveEgg2(row,i);
				}
			  break;
		}
		// Runs after every slide, including one that moved nothing, in which case no match can
		// trigger removal.
		CheckBingo_Step1 ();
	}
	/// <summary>
	/// Places one egg into the empty cell at once, with no tween, and makes the egg's old cell the
	/// new empty cell. An empty source cell leaves the gap where it was.
	/// </summary>
	void MoveEgg2(int row1,int col1)
	{
		if(GameInfo.shellBox[row1,col1])
		{
			GameObject obj = GameInfo.shellBox[row1,col1];
			obj.name = GameInfo.emptyShell.row+"."+GameInfo.emptyShell.col;
			Vector2 startPos = new Vector2(0,0);
			startPos.y =GameInfo.beginShell.y-(GameInfo.shellInfo.height*GameInfo.emptyShell.row);
			startPos.x =GameInfo.beginShell.x-(GameInfo.shellInfo.width*GameInfo.emptyShell.col);
			GameInfo.gameEngine.AudioPlayer (obj.audio,21);// play chick play 
			// The position is set directly, so slides appear instant while falls during refill are
			// animated.
			obj.transform.position = new Vector3(startPos.x ,startPos.y ,1); 
			//N星星特技
			EggController egg = obj.GetComponent(typeof(EggController)) as EggController;
			egg.PlayAnim(3);
			
			GameInfo.shellBox[row1,col1] = null;
			GameInfo.shellBox[GameInfo.emptyShell.row,GameInfo.emptyShell.col] = obj;
			// Updating emptyShell right away is what lets the next call in MoveEgg's loop take the
			// next egg along.
			GameInfo.emptyShell.row = row1;
			GameInfo.emptyShell.col = col1;
			// The new name equals the new coordinates, so CheckBingo_Step1 can match it against
			// the "row.col" strings in matchEggData.
			_movedEggTemp.Add (obj.name);
		}
	}
}
