/*
 * Turns mouse presses on the egg grid into swaps of two neighbouring eggs, then finds runs of
 * three or more matching eggs, clears them, drops and refills the columns, and repeats until the
 * board settles. Update drives a state shared through GameInfo.switchUpStatus: 0 means nothing is
 * chosen, 1 means the first egg is marked, 2 means an adjacent second egg is marked, and 3 means
 * the swap is being checked. CheckEgg swaps the pair, and CheckBingo_Step1 keeps only runs that
 * touch the swapped cells. RemoveMatchEggData removes those runs, applies gravity and calls
 * CheckBingo, which starts another removal while runs remain. Cells travel as "row.col" strings in
 * GameInfo.matchEggData, and GameInfo.pauseTime blocks input and the hint timer while this runs.
 */
using UnityEngine;
using System.Collections;

public class GameSwitchUp : MonoBehaviour {
	/// <summary>
	/// Prefab cloned above each selected egg; its GameSwitchUp_Mark receives the selection step as
	/// id, so it removes itself when that step is undone.
	/// </summary>
	public GameObject     selectMark;
	
	private GameCommon _gameCommon;	
	
	/// <summary>
	/// Last cell handled while the button is held, so staying on the same cell does not feed it to
	/// SwitchEgg again; it is cleared on release.
	/// </summary>
	private GameInfo.line_info _previousEgg = new GameInfo.line_info();
	/// <summary>
	/// Scratch list of "row.col" strings for the run being scanned, refilled for every row and
	/// column by both bingo checks.
	/// </summary>
	private ArrayList _matchEggTemp = new ArrayList();
	
	// Use this for initialization
	void Start () {
		// GameCommon is looked up on the same GameObject; it installs, removes and scores eggs for
		// this class.
		_gameCommon = GetComponent( typeof(GameCommon) ) as GameCommon;
	}
	
	// Update is called once per frame
	void Update () {
		if ( Input.GetMouseButtonDown( 0 ) ) {
			// Only the first press is counted, and only while unpaused; it restarts the combo
			// count and the idle hint countdown.
			if ( !GameInfo.mouseDown ) {
				if ( !GameInfo.pauseTime ) {
					GameInfo.mouseDown         = true;
					GameInfo.switchUpCombo     = 0;
										
					// 計算提示時間
					GameInfo.hintTimer         = GameInfo.hintTimerMax;
				}	
			}
		} else if ( Input.GetMouseButtonUp( 0 ) ) {
			if ( GameInfo.mouseDown ) {
				if ( !GameInfo.pauseTime ) {
					// Releasing forgets the last handled cell, so the next press may pick the same
					// egg again.
					_previousEgg = new GameInfo.line_info();
				}
			}
			
			// Cleared even while paused, so a release during a cascade still ends the hold.
			GameInfo.mouseDown = false;
		}
		
		// 判斷雞蛋是否交換
		if ( GameInfo.mouseDown && GameInfo.gameStatus == GameInfo.GameStatus.play ) {
			if ( !GameInfo.pauseTime ) {
				if ( GameInfo.FindTouchedEgg() ) {
					if ( GameInfo.useItem == 0 ) {
						// SwitchEgg runs once per newly entered cell: press an egg to mark it,
						// then click or drag onto a neighbour to mark the second.
						if ( GameInfo.touchedShell.row != _previousEgg.row ||
						     GameInfo.touchedShell.col != _previousEgg.col ) {
							_previousEgg.row = GameInfo.touchedShell.row;
							_previousEgg.col = GameInfo.touchedShell.col;
							SwitchEgg( );
						}
					} else {
						// With an item active the touch goes to GameCommon.UseItem instead, on
						// every frame the touch finds an egg.
						_gameCommon.UseItem( );
					}
				}
			}
		}
		
		// Status 2 is set by SwitchEgg once two adjacent eggs are marked; moving it to 3 here
		// starts exactly one CheckEgg and makes both markers destroy themselves.
		if ( GameInfo.switchUpStatus == 2 ) {
			GameInfo.switchUpStatus = 3;
			StartCoroutine( CheckEgg( ) );
		}
		
		switch ( GameInfo.gameStatus ) {
		case GameInfo.GameStatus.play:
			if ( !GameInfo.pauseTime ) {
				// Counts down only during unpaused play; at zero ShowHint runs and sets the timer
				// to half the maximum, so later hints come twice as often until the next press
				// resets it.
				if ( GameInfo.hintTimer > 0 ) {
					GameInfo.hintTimer -= Time.deltaTime;
				} else {
					ShowHint( );
				}					
			}
			break;
		}
	}
	
	/// <summary>
	/// Advances the selection state for the touched cell; a cell whose shellBox entry is null is
	/// ignored.
	/// </summary>
	void SwitchEgg( ) {
		int row = GameInfo.touchedShell.row;
		int col = GameInfo.touchedShell.col;
		
		if ( GameInfo.shellBox[ row, col ] ) {
			float  y = GameInfo.shellBox[ row, col ].transform.position.y;
			float  x = GameInfo.shellBox[ row, col ].transform.position.x;
			
			GameObject obj = null;
			GameSwitchUp_Mark markObj = null;
			switch ( GameInfo.switchUpStatus ) {
			// First pick: remember the cell and place a marker with id 1 just above the egg.
			case 0:
				GameInfo.switchUpStatus    = 1;
				
				GameInfo.mark1Shell.row = row;
				GameInfo.mark1Shell.col = col;
				
				obj = Instantiate( selectMark ) as GameObject;
				obj.transform.position = new Vector3( x, y + 0.25f, 1.5f );
				
				markObj = obj.GetComponent( typeof(GameSwitchUp_Mark) ) as GameSwitchUp_Mark;
				markObj.id = GameInfo.switchUpStatus;
				break;
			case 1:
				// Picking the first egg again cancels the selection, and the id 1 marker then
				// removes itself.
				if ( row == GameInfo.mark1Shell.row && col == GameInfo.mark1Shell.col ) {
					GameInfo.switchUpStatus    = 0;
				} else {
					bool canSwitch = false;
					
					// Adjacency is tested on "row.col" text, e.g. first mark (2,3) and touch (3,3)
					// gives "2.3" from row-1, equal to lineSt; only the four edge neighbours pass,
					// never diagonals.
					string lineSt  = GameInfo.mark1Shell.row.ToString() + "." + GameInfo.mark1Shell.col.ToString();
					
					if ( (row-1).ToString() + "." + col.ToString() == lineSt ) {
						canSwitch = true;
					} else if ( (row+1).ToString() + "." + col.ToString() == lineSt ) {
						canSwitch = true;
					} else if ( row.ToString() + "." + (col-1).ToString() == lineSt ) {
						canSwitch = true;
					} else if ( row.ToString() + "." + (col+1).ToString() == lineSt ) {
						canSwitch = true;
					}
					
					if ( canSwitch ) {
						// Status 2 makes Update start CheckEgg on the next frame.
						GameInfo.switchUpStatus    = 2;
						
						GameInfo.mark2Shell.row = row;
						GameInfo.mark2Shell.col = col;
						
						obj = Instantiate( selectMark ) as GameObject;
						obj.transform.position = new Vector3( x, y + 0.25f, 1.5f );
						
						markObj = obj.GetComponent( typeof(GameSwitchUp_Mark) ) as GameSwitchUp_Mark;
						markObj.id = GameInfo.switchUpStatus;
					} else {
						// A non-adjacent second touch drops the whole selection instead of moving
						// the first mark.
						GameInfo.switchUpStatus    = 0;
					}
				}
				break;
			// A touch while the swap is being checked moves the status from 3 to 4.
			case 3:
				GameInfo.switchUpStatus = 4;
				break;					
			}
		}
	}
	
	/// <summary>
	/// Performs the marked swap, waits, and then either leaves the follow-up to RemoveMatchEggData
	/// or swaps the pair back.
	/// </summary>
	IEnumerator CheckEgg( ) {
		// pauseTime freezes input and the hint timer until the swap is undone or the cascade ends.
		GameInfo.pauseTime = true;
		
		int row1 = GameInfo.mark1Shell.row;
		int col1 = GameInfo.mark1Shell.col;
		int row2 = GameInfo.mark2Shell.row;
		int col2 = GameInfo.mark2Shell.col;
		
		SwitchEggPoint( row1, col1, row2, col2 );

		// Gives the slide time to run before matching.
		yield return new WaitForSeconds( 0.3f );
	
		// Looks only at runs through the two swapped cells; if any exist it has already started
		// RemoveMatchEggData, which unpauses and resets the status when the board settles.
		CheckBingo_Step1( );
		
		// No run: swapping the same pair again restores the board, then input reopens and both
		// eggs play animation 1 with sound 14.
		if ( GameInfo.matchEggData.Count == 0 ) {
			SwitchEggPoint( row1, col1, row2, col2 );		

			yield return new WaitForSeconds( 0.5f );
			
			GameInfo.switchUpStatus = 0;
			GameInfo.pauseTime      = false;
			
			if ( GameInfo.shellBox[ row1, col1 ] ) {
				EggController egg = GameInfo.shellBox[ row1, col1 ].GetComponent( typeof( EggController ) ) as EggController;
				egg.PlayAnim( 1 );
			
				egg = GameInfo.shellBox[ row2, col2 ].GetComponent( typeof( EggController ) ) as EggController;
				egg.PlayAnim( 1 );
			
				GameInfo.gameEngine.AudioPlayer( GameInfo.mainSpeaker, 14 );
			}
		}
	}
	
	/// <summary>
	/// Exchanges two eggs in shellBox and in their "row.col" names, then slides each to the other's
	/// old position; nothing happens unless both cells hold an egg, and a second call with the same
	/// cells undoes the first.
	/// </summary>
	void SwitchEggPoint( int row1, int col1, int row2, int col2 ) {
		if ( GameInfo.shellBox[ row1, col1 ] && GameInfo.shellBox[ row2, col2 ] ) {
			GameObject obj1 = GameInfo.shellBox[ row1, col1 ].gameObject;
			GameObject obj2 = GameInfo.shellBox[ row2, col2 ].gameObject;
			
			float  y1 = obj1.transform.position.y;
			float  x1 = obj1.transform.position.x;
	
			float  y2 = obj2.transform.position.y;
			float  x2 = obj2.transform.position.x;
			
			// Each egg is renamed to the cell it moves into, so names keep matching the shellBox
			// index.
			obj1.name = row2.ToString() + "." + col2.ToString();
			obj2.name = row1.ToString() + "." + col1.ToString();
			
			GameInfo.shellBox[ row1, col1 ] = obj2;
			GameInfo.shellBox[ row2, col2 ] = obj1;
			StartCoroutine( GoToNewPoint( GameInfo.shellBox[ row1, col1 ], y1, x1 ) );
			StartCoroutine( GoToNewPoint( GameInfo.shellBox[ row2, col2 ], y2, x2 ) );
		}
	}
	
	/// <summary>
	/// Moves one egg into another cell and leaves the source null; the target comes from the grid
	/// origin, e.g. beginShell (2, 3), cell size 0.5 and target (4, 1) give x = 2 - 0.5 = 1.5 and y
	/// = 3 - 2 = 1, so higher columns sit toward negative x.
	/// </summary>
	public void MoveEggPoint( int row1, int col1, int row2, int col2 ) {
		if ( GameInfo.shellBox[ row1, col1 ] ) {
			GameObject obj1 = GameInfo.shellBox[ row1, col1 ].gameObject;
			
			float  y = GameInfo.beginShell.y - ( GameInfo.shellInfo.height * row2 );
			float  x = GameInfo.beginShell.x - ( GameInfo.shellInfo.width * col2 );
	
			obj1.name = row2.ToString() + "." + col2.ToString();
			
			GameInfo.shellBox[ row1, col1 ] = null;
			GameInfo.shellBox[ row2, col2 ] = obj1;
			StartCoroutine( GoToNewPoint( GameInfo.shellBox[ row2, col2 ], y, x ) );
		}
	}
	
	/// <summary>
	/// Slides obj in a straight line to (x, y) over GameInfo.eggMovingSpeed frames at z 1. The step
	/// is fixed from the start, e.g. x 0 to 1 over 5 frames adds 0.2 per frame, and the final line
	/// snaps to the exact target to remove float drift. Each frame re-checks obj, so an egg
	/// destroyed mid-slide simply stops being moved.
	/// </summary>
	IEnumerator GoToNewPoint( GameObject obj, float y, float x ) {
		if ( obj ) {
			int    maxCnt = GameInfo.eggMovingSpeed;
			
			float  _x = obj.transform.position.x;
			float  _y = obj.transform.position.y;
			
			// With eggMovingSpeed 0 the float division throws nothing, the loop is skipped, and
			// the egg jumps straight to the target.
			float _x1 = ( x - _x ) / maxCnt;
			float _y1 = ( y - _y ) / maxCnt;
			
			for ( int i=0; i<maxCnt; i++ ) {
				if ( obj ) {
					_x = obj.transform.position.x + _x1;
					_y = obj.transform.position.y + _y1;
					
					obj.transform.position = new Vector3( _x, _y, 1.0f );
				}
				// Yielding any value waits one frame.
				yield return true;
			}
			if ( obj ) {
				obj.transform.position = new Vector3( x, y, 1.0f );
			}
		} else {
			Debug.Log( "ggggggg" );
		}
	}
	
	/// <summary>
	/// Scans every row, then every column, for runs of three or more eggs of one model, treating
	/// golden eggs as wildcards, and keeps only runs that include a marked cell. model 0 means the
	/// run's model is not fixed yet, as when it starts with a golden egg; the first non-golden egg
	/// fixes it. Empty cells are skipped and do not break a run.
	/// </summary>
	public void CheckBingo_Step1( ) {
		EggController  egg;
		int            model         = 0;
		int            scaleCnt      = 0;
		
		GameInfo.EggStatus statusTemp = GameInfo.EggStatus.normal;
		
		GameInfo.matchEggData.Clear( );
		
		for ( int row=0; row<GameInfo.maxShell.row; row++ ) {
			_matchEggTemp.Clear( );
			_matchEggTemp.Add( row.ToString() + ".0" );
			
			scaleCnt  = 1;
			statusTemp = GameInfo.EggStatus.normal;
			
			// If the first cell of a row is empty, that row adds nothing.
			if ( GameInfo.shellBox[ row, 0 ] ) {
				egg = GameInfo.shellBox[ row, 0 ].GetComponent( typeof( EggController ) ) as EggController;
				
				if ( egg.status == GameInfo.EggStatus.golden ) {
					model = 0;
				} else {
					model = egg.model;
				}
				
				for ( int col=1; col<GameInfo.maxShell.col; col++ ) {
					if ( GameInfo.shellBox[ row, col ] ) {
						egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
						
						if ( model == 0 && egg.status != GameInfo.EggStatus.golden ) { 
							model = egg.model;
						}
						
						if ( model == 0 || model == egg.model || egg.status == GameInfo.EggStatus.golden ) {
							scaleCnt++;
							_matchEggTemp.Add( row.ToString() + "." + col.ToString() );
						} else {
							if ( scaleCnt > 2 ) {
								PutInMatchEggs_Step1( );
							}
							scaleCnt = 1;
							model    = egg.model;
							
							_matchEggTemp.Clear( );
							
							// A golden egg that ended the broken run also starts the new one, so
							// it can count twice: for models A, golden, B, B the run A plus golden
							// stops at B with count 2, restarts as golden, B with count 2, and the
							// last B makes 3.
							if ( statusTemp == GameInfo.EggStatus.golden ) { 
								scaleCnt = 2;
								_matchEggTemp.Add( row.ToString() + "." + (col-1).ToString() );
							}
							_matchEggTemp.Add( row.ToString() + "." + col.ToString() );
						}
						// Remembers whether this egg was golden for the next break.
						statusTemp = egg.status;
					}
				}
			}
			
			// A run reaching the end of the row is checked here, since the loop only checks on a
			// mismatch.
			if ( scaleCnt > 2 ) {
				PutInMatchEggs_Step1( );
			}			
		}
	
		// Same scan down each column, with rows and columns exchanged.
		for ( int col=0; col<GameInfo.maxShell.col; col++ ) {
			_matchEggTemp.Clear( );
			_matchEggTemp.Add( "0." + col.ToString() );
			
			scaleCnt  = 1;
			statusTemp = GameInfo.EggStatus.normal;
			
			if ( GameInfo.shellBox[ 0, col ] ) {
				egg = GameInfo.shellBox[ 0, col ].GetComponent( typeof( EggController ) ) as EggController;
				
				if ( egg.status == GameInfo.EggStatus.golden ) {
					model = 0;
				} else {			
					model = egg.model;
				}
				
				for ( int row=1; row<GameInfo.maxShell.row; row++ ) {
					if ( GameInfo.shellBox[ row, col ] ) {
						egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;

						if ( model == 0 && egg.status != GameInfo.EggStatus.golden ) { 
							model = egg.model;
						}
						
						if ( model == 0 || model == egg.model || egg.status == GameInfo.EggStatus.golden ) {
							scaleCnt++;
							_matchEggTemp.Add( row.ToString() + "." + col.ToString() );
						} else {
							if ( scaleCnt > 2 ) {
								PutInMatchEggs_Step1( );
							}
							scaleCnt = 1;
							model    = egg.model;

							_matchEggTemp.Clear( );
							
							if ( statusTemp == GameInfo.EggStatus.golden ) { 
								scaleCnt = 2;
								_matchEggTemp.Add( (row-1).ToString() + "." + col.ToString() );
							}
							_matchEggTemp.Add( row.ToString() + "." + col.ToString() );
						}
						statusTemp = egg.status;
					}
				}
			}
			
			if ( scaleCnt > 2 ) {
				PutInMatchEggs_Step1( );
			}			
		}
		
		// Removal starts only during play.
		if ( GameInfo.matchEggData.Count > 0 && GameInfo.gameStatus == GameInfo.GameStatus.play ) {
			StartCoroutine( RemoveMatchEggData( ) );
		}
	}
	
	/// <summary>
	/// Merges the current run into matchEggData only if one of its cells is mark1Shell or
	/// mark2Shell, so runs elsewhere on the board are ignored after a swap.
	/// </summary>
	void PutInMatchEggs_Step1( ) {
		string st1 = GameInfo.mark1Shell.row.ToString() + "." + GameInfo.mark1Shell.col.ToString();
		string st2 = GameInfo.mark2Shell.row.ToString() + "." + GameInfo.mark2Shell.col.ToString();

		
		bool foundTheEgg = false;
		for ( int i=0; i<_matchEggTemp.Count; i++ ) {
			if ( _matchEggTemp[ i ].ToString() == st1 || _matchEggTemp[ i ].ToString() == st2 ) {
				foundTheEgg = true;
				break;
			}
		}
		
		if ( foundTheEgg ) {
			PutInMatchEggs( );
		}
	}
	
	/// <summary>
	/// Full-board check used after each cascade wave: any run of three or more counts, but golden
	/// eggs are no wildcard here. The extend test requires a non-golden egg, so a golden egg never
	/// lengthens a run and always ends the one in progress.
	/// </summary>
	public void CheckBingo( ) {
		EggController  egg;
		int            model         = 0;
		int            scaleCnt      = 0;
		
		GameInfo.matchEggData.Clear( );
		
		for ( int row=0; row<GameInfo.maxShell.row; row++ ) {
			_matchEggTemp.Clear( );
			_matchEggTemp.Add( row.ToString() + ".0" );
			
			scaleCnt     = 1;
			if ( GameInfo.shellBox[ row, 0 ] ) {
				egg = GameInfo.shellBox[ row, 0 ].GetComponent( typeof( EggController ) ) as EggController;
				
				if ( egg.status == GameInfo.EggStatus.golden ) {
					model = 0;
				} else {
					model = egg.model;
				}

				for ( int col=1; col<GameInfo.maxShell.col; col++ ) {
					if ( GameInfo.shellBox[ row, col ] ) {	
						egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
						if ( model == egg.model && egg.status != GameInfo.EggStatus.golden ) {
							scaleCnt++;
							_matchEggTemp.Add( row.ToString() + "." + col.ToString() );
						} else {
							if ( scaleCnt > 2 ) {
								PutInMatchEggs( );
							}
							scaleCnt = 1;
							
							if ( egg.status == GameInfo.EggStatus.golden ) {
								model = 0;
							} else {
								model = egg.model;
							}
							
							_matchEggTemp.Clear( );
							_matchEggTemp.Add( row.ToString() + "." + col.ToString() );
						}
					}
				}
			}
			
			if ( scaleCnt > 2 ) {
				PutInMatchEggs( );
			}			
		}
		
		for ( int col=0; col<GameInfo.maxShell.col; col++ ) {
			_matchEggTemp.Clear( );
			_matchEggTemp.Add( "0." + col.ToString() );
			
			scaleCnt     = 1;
			if ( GameInfo.shellBox[ 0, col ] ) {
				egg = GameInfo.shellBox[ 0, col ].GetComponent( typeof( EggController ) ) as EggController;
				
				if ( egg.status == GameInfo.EggStatus.golden ) {
					model = 0;
				} else {			
					model = egg.model;
				}
				
				for ( int row=1; row<GameInfo.maxShell.row; row++ ) {
					if ( GameInfo.shellBox[ row, col ] ) {
						egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;

						if ( model == egg.model && egg.status != GameInfo.EggStatus.golden ) {
							scaleCnt++;
							_matchEggTemp.Add( row.ToString() + "." + col.ToString() );
						} else {
							if ( scaleCnt > 2 ) {
								PutInMatchEggs( );
							}
							scaleCnt = 1;
							
							if ( egg.status == GameInfo.EggStatus.golden ) {
								model = 0;
							} else {
								model = egg.model;
							}

							_matchEggTemp.Clear( );
							_matchEggTemp.Add( row.ToString() + "." + col.ToString() );
						}
					}
				}
			}
			
			if ( scaleCnt > 2 ) {
				PutInMatchEggs( );
			}			
		}		
		
		// 判斷是否有雞蛋要消除
		if ( GameInfo.matchEggData.Count > 0 ) {
			// In play the matches are removed with animation and gravity; otherwise
			// RemoveMatchEggsReady replaces them at once.
			if ( GameInfo.gameStatus == GameInfo.GameStatus.play ) {
				StartCoroutine( RemoveMatchEggData( ) );
			} else {
				RemoveMatchEggsReady( );
			}
		}
	}
	
	/// <summary>
	/// Appends the run's cells to matchEggData, skipping any already listed, so a cell in both a
	/// row run and a column run appears once.
	/// </summary>
	void PutInMatchEggs( ) {
		bool foundMatchCoord = false;
		
		for ( int i=0; i<_matchEggTemp.Count; i++ ) {
			foundMatchCoord = false;
			
			for ( int j=0; j<GameInfo.matchEggData.Count; j++ ) {
				if ( _matchEggTemp[ i ].ToString() == GameInfo.matchEggData[ j ].ToString() ) {
					foundMatchCoord = true;
					break;
				}
			}
			
			if ( !foundMatchCoord ) {
				GameInfo.matchEggData.Add( _matchEggTemp[ i ] );
			}
		}
	}
	
	/// <summary>
	/// Destroys each matched egg and installs a fresh one in its cell without animation, then calls
	/// CheckBingo; the two call each other until the new eggs form no run.
	/// </summary>
	void RemoveMatchEggsReady( ) {
		string[] data = null;
		int      row  = 0;
		int      col  = 0;

		for ( int i=0; i<GameInfo.matchEggData.Count; i++ ) {
			// "."[0] is the '.' char, so "3.5" splits into row 3 and col 5.
			data = GameInfo.matchEggData[ i ].ToString( ).Split( "."[0] );
			row  = int.Parse( data[ 0 ] );
			col  = int.Parse( data[ 1 ] );

			Destroy( GameInfo.shellBox[ row, col ].gameObject );
			_gameCommon.InstallEgg( row, col );	
		}
		
		CheckBingo( );
	}
	
	/// <summary>
	/// Clears one wave of matches and refills the board; each wave raises switchUpCombo, which
	/// Update resets on the next press.
	/// </summary>
	public IEnumerator RemoveMatchEggData( ) {
		GameInfo.pauseTime = true;
		GameInfo.switchUpCombo++;
		GameInfo.gameEngine.AudioPlayer( GameInfo.mainSpeaker,  8 );
		GameInfo.gameEngine.AudioPlayer( GameInfo.mainSpeaker2, 2 );
		
		string[] data = null;
		int      row  = 0;
		int      col  = 0;
		
		for ( int i=0; i<GameInfo.matchEggData.Count; i++ ) {
			data = GameInfo.matchEggData[ i ].ToString( ).Split( "."[0] );
			row  = int.Parse( data[ 0 ] );
			col  = int.Parse( data[ 1 ] );

			_gameCommon.ShowChicken( row, col );
			_gameCommon.RemoveEgg( row, col );
		}
		
		_gameCommon.CalculatingGameScore( );
		
		
		// Waits 0.8 s before the refill starts.
		yield return new WaitForSeconds( 0.8f );
		
		bool seeking = true;
		// Gravity: each pass scans from the bottom row up, and an empty cell takes the egg above
		// it, or a new egg if it is in row 0. Because the scan climbs, the cell a moved egg
		// vacates is filled later in the same pass, so a column shifts down one row per pass. A
		// gap of three rows needs three passes 0.2 s apart, and the loop ends on the first pass
		// that finds no null cell.
		while ( true ) {
			seeking = false;
			for ( int row2=GameInfo.maxShell.row-1; row2>=0; row2-- ) {
				for ( int col2=0; col2<GameInfo.maxShell.col; col2++ ) {
					if ( GameInfo.shellBox[ row2, col2 ] == null ) {
						if ( row2 == 0 ) {
							_gameCommon.InstallEgg( row2, col2 );
						} else {
							if ( GameInfo.shellBox[ row2-1, col2 ] != null ) {
								MoveEggPoint( row2-1, col2, row2, col2 );
							}
						}

						// Set for any null cell, even one whose upper neighbour is also empty, so
						// another pass follows.
						seeking = true;
					}
				}
			}
			if ( !seeking ) {
				break;
			}
			yield return new WaitForSeconds( 0.2f );
		}
		yield return new WaitForSeconds( 0.4f );
	
		// Fresh full-board check: new runs start another RemoveMatchEggData, which chains the
		// cascade, and input reopens only when none remain.
		CheckBingo( );
		
		if ( GameInfo.matchEggData.Count == 0 ) {
			_gameCommon.CheckingWaveUp( );

			GameInfo.pauseTime      = false;
			GameInfo.switchUpStatus = 0;
		}
	}
	
	/// <summary>
	/// Adds every cell of the 3x3 block around touchedShell, clipped to the grid and skipping
	/// emptyShell, to matchEggData without clearing or de-duplicating it; a touch at (0,0) clips to
	/// rows 0 to 1 and columns 0 to 1, giving 4 cells.
	/// </summary>
	public void FindNearingEggs2( ) {
		int row = GameInfo.touchedShell.row;
		int col = GameInfo.touchedShell.col;
		
		int row1 = row + 1;
		int row2 = row - 1;
		int col1 = col + 1;
		int col2 = col - 1;
		
		string eggdata = string.Empty;
		
		if ( row1 > GameInfo.maxShell.row-1 ) { row1 = GameInfo.maxShell.row - 1; }
		if ( row2 < 0 ) { row2 = 0; }
		if ( col1 > GameInfo.maxShell.col-1 ) { col1 = GameInfo.maxShell.col - 1; }
		if ( col2 < 0 ) { col2 = 0; }
		
		for ( int row3=row2; row3<=row1; row3++ ) {
			for ( int col3=col2; col3<=col1; col3++ ) {
				if ( row3 == GameInfo.emptyShell.row && col3 == GameInfo.emptyShell.col ) {
					continue;
				}
				eggdata = row3.ToString() + "." + col3.ToString();
				
				GameInfo.matchEggData.Add( eggdata );
			}
		}
	}
	
	/// <summary>
	/// Marks every non-golden egg that one move would complete into a run of three by playing
	/// animation 3 on it, then plays sound 17 once if any were found. For each egg the patterns are
	/// tried in order until one hits.
	/// </summary>
	void ShowHint( ) {
		GameInfo.hintTimer = GameInfo.hintTimerMax * 0.5f;
		
		EggController    egg;
		bool           foundMatched  = false;
		
		int            model         = 0;
		bool           foundTheHint  = false;
		
		int            row = 0;
		int            col = 0;			
		
		for ( int row1=0; row1<GameInfo.maxShell.row; row1++ ) {
			for ( int col1=0; col1<GameInfo.maxShell.col; col1++ ) {
				// 找到可以相消的雞蛋
				if ( GameInfo.shellBox[ row1, col1 ] ) {
					egg = GameInfo.shellBox[ row1, col1 ].GetComponent( typeof( EggController ) ) as EggController;
					
					if ( egg.status != GameInfo.EggStatus.golden ) {
						// 找鄰近的雞蛋
						model = egg.model;
	
						// Both diagonal neighbours in the row above match, so moving this egg up
						// makes a row of three.
						if ( row1 > 0 && col1 > 0 && col1 < GameInfo.maxShell.col-1 ) {
							row = row1 - 1;
							col = col1 - 1;
							if ( GameInfo.shellBox[ row, col ] ) {
								egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
								if ( model == egg.model ) {
									if ( col < GameInfo.maxShell.col-1 ) {
										col = col1 + 1;
										egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
										if ( model == egg.model ) {
											foundTheHint = true;
										}
									}
								}
							}
						}
						
						if ( !foundTheHint ) {
							// Same test with both diagonals in the row below.
							if ( row1 < GameInfo.maxShell.row-1 && col1 > 0 && col1 < GameInfo.maxShell.col-1 ) {
								row = row1 + 1;
								col = col1 - 1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model == egg.model ) {
										if ( col < GameInfo.maxShell.col-1 ) {
											col = col1 + 1;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												foundTheHint = true;
											}
										}
									}
								}
							}
						}					
						
						if ( !foundTheHint ) {
							// Both diagonals in the column to the left match, so moving left makes
							// a column of three.
							if ( col1 > 0 && row1 > 0 && row1 < GameInfo.maxShell.row-1 ) {
								row = row1 - 1;
								col = col1 - 1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model == egg.model ) {
										if ( row < GameInfo.maxShell.row-1 ) {
											row = row1 + 1;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												foundTheHint = true;
											}
										}
									}
								}
							}	
						}						
						
						if ( !foundTheHint ) {
							// Same test with the column to the right.
							if ( col1 < GameInfo.maxShell.col-1 && row1 > 0 && row1 < GameInfo.maxShell.row-1 ) {
								row = row1 - 1;
								col = col1 + 1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model == egg.model ) {
										if ( row < GameInfo.maxShell.row-1 ) {
											row = row1 + 1;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												foundTheHint = true;
											}
										}
									}
								}
							}					
						}						
							
						if ( !foundTheHint ) {
							// The upper-left diagonal matches, and either the egg above it does
							// (moving left completes a column) or the egg left of it does (moving
							// up completes a row).
							if ( row1 > 0 && col1 > 0 ) {
								row = row1 - 1;
								col = col1 - 1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model == egg.model ) {
										if ( row > 0 ) {
											row--;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												foundTheHint = true;
											}										
										}
										if ( col > 0 ) {
											row = row1 - 1;
											col--;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;		
											if ( model == egg.model ) {
												foundTheHint = true;
											}								
										}
									}
								}
							}
						}
						
						if ( !foundTheHint ) {
							// Mirror test on the upper-right diagonal.
							if ( row1 > 0 && col1 < GameInfo.maxShell.col-1 ) {
								row = row1 - 1;
								col = col1 + 1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model == egg.model ) {
										if ( row > 0 ) {
											row--;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												foundTheHint = true;
											}										
										}
										if ( col < GameInfo.maxShell.col-1 ) {
											row = row1 - 1;
											col++;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;		
											if ( model == egg.model ) {
												foundTheHint = true;
											}								
										}
									}
								}
							}
						}

						if ( !foundTheHint ) {
							// Mirror test on the lower-left diagonal.
							if ( row1 < GameInfo.maxShell.row-1 && col1 > 0 ) {
								row = row1 + 1;
								col = col1 - 1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model == egg.model ) {
										if ( row < GameInfo.maxShell.row-1 ) {
											row++;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												foundTheHint = true;
											}										
										}
										if ( col > 0 ) {
											row = row1 + 1;
											col--;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;		
											if ( model == egg.model ) {
												foundTheHint = true;
											}								
										}			
									}
								}
							}
						}
						
						if ( !foundTheHint ) {
							// Mirror test on the lower-right diagonal.
							if ( row1 < GameInfo.maxShell.row-1 && col1 < GameInfo.maxShell.col-1 ) {
								row = row1 + 1;
								col = col1 + 1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model == egg.model ) {
										if ( row < GameInfo.maxShell.row-1 ) {
											row++;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												foundTheHint = true;
											}										
										}
										if ( col < GameInfo.maxShell.col-1 ) {
											row = row1 + 1;
											col++;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;		
											if ( model == egg.model ) {
												foundTheHint = true;
											}								
										}
									}
								}
							}
						}

						if ( !foundTheHint ) {
							// Straight line: the egg above differs but the two beyond it match, so
							// swapping with the egg above lines up three in this column.
							if ( row1 > 0 ) {
								row = row1 - 1;
								col = col1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model != egg.model ) {
										if ( row > 0 ) {
											row--;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												if ( row > 0 ) {
													row--;
													egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
													if ( model == egg.model ) {
														foundTheHint = true;
													}											
												}
											}								
										}
									}
								}
							}
						}
						
						if ( !foundTheHint ) {
							// Same straight-line test downward.
							if ( row1 < GameInfo.maxShell.row-1 ) {
								row = row1 + 1;
								col = col1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model != egg.model ) {
										if ( row < GameInfo.maxShell.row-1 ) {
											row++;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												if ( row < GameInfo.maxShell.row-1 ) {
													row++;
													egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
													if ( model == egg.model ) {
														foundTheHint = true;
													}											
												}
											}								
										}
									}
								}
							}
						}

						if ( !foundTheHint ) {
							// Same straight-line test to the left.
							if ( col1 > 0 ) {
								row = row1;
								col = col1 - 1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model != egg.model ) {
										if ( col > 0 ) {
											col--;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												if ( col > 0 ) {
													col--;
													egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
													if ( model == egg.model ) {
														foundTheHint = true;
													}											
												}
											}								
										}
									}
								}
							}
						}

						if ( !foundTheHint ) {
							// Same straight-line test to the right.
							if ( col1 < GameInfo.maxShell.col-1 ) {
								row = row1;
								col = col1 + 1;
								if ( GameInfo.shellBox[ row, col ] ) {
									egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;			
									if ( model != egg.model ) {
										if ( col < GameInfo.maxShell.col-1 ) {
											col++;
											egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
											if ( model == egg.model ) {
												if ( col < GameInfo.maxShell.col-1 ) {
													col++;
													egg = GameInfo.shellBox[ row, col ].GetComponent( typeof( EggController ) ) as EggController;
													if ( model == egg.model ) {
														foundTheHint = true;
													}											
												}
											}								
										}
									}
								}
							}
						}
					}
				}
				
				// Every hinted egg is animated, so several may play at once.
				if ( foundTheHint ) {
					if ( GameInfo.shellBox[ row1, col1 ] ) {
						egg = GameInfo.shellBox[ row1, col1 ].GetComponent( typeof( EggController ) ) as EggController;
						egg.PlayAnim( 3 );
						
						foundMatched = true;
					}
				}
				// Reset for each cell so the next egg is tested afresh.
				foundTheHint = false;
			}
		}
		
		if ( foundMatched ) {
			GameInfo.gameEngine.AudioPlayer( GameInfo.mainSpeaker, 17 );
		}
	}
}
