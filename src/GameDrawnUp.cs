/*
 * Lets the player drag across the egg grid to build a chain of marks, then clears the chain if it
 * is long enough and its non-golden eggs share one model. Update turns mouse input into DrawnEgg
 * calls while the button is held and into CheckBingo on release, and both read and write shared
 * GameInfo state, chiefly drawnUpCount, touchedShell and shellBox. A valid chain runs
 * ValidDrawnEggData, which pauses time, removes the eggs, then drops eggs down and refills row 0
 * until no cell is empty. An idle timer triggers ShowHint, which flags groups of matching
 * neighbours.
 */
using UnityEngine;
using System.Collections;

public class GameDrawnUp : MonoBehaviour {
    public GameObject        selectMark;
    private GameCommon       _gameCommon;
    [HideInInspector]
    public GameInfo.line_info previousEgg  = new GameInfo.line_info();
    /// <summary>
    /// Marks of the current chain in drag order; slots 0 to drawnUpCount - 1 are in use, so a chain
    /// holds at most 50 marks.
    /// </summary>
    private GameObject[]     _drawnEggData = new GameObject[50];

    /// <summary>
    /// Egg names chosen for the current hint, kept without duplicates.
    /// </summary>
    private ArrayList _showHintEggs     = new ArrayList();
    /// <summary>
    /// One egg's name plus the names of its same-model orthogonal neighbours, rebuilt for each cell
    /// during ShowHint.
    /// </summary>
    private ArrayList _showHintEggsTemp = new ArrayList();

    private void Start() {
        _gameCommon = GetComponent(typeof(GameCommon)) as GameCommon;
    }

    private void Update() {
        // A press starts a drag only while time runs, and it restarts the idle hint countdown.
        if (Input.GetMouseButtonDown(0)) {
            if (!GameInfo.mouseDown && !GameInfo.pauseTime) {
                GameInfo.mouseDown = true;
                GameInfo.hintTimer = GameInfo.hintTimerMax;
            }

        } else if (Input.GetMouseButtonUp(0)) {
            // Release checks the chain only when no item is active; mouseDown is cleared either
            // way.
            if (GameInfo.mouseDown && GameInfo.useItem == 0 && !GameInfo.pauseTime)
                CheckBingo();

            GameInfo.mouseDown = false;
        }

        if (GameInfo.mouseDown && GameInfo.gameStatus == GameInfo.GameStatus.play && !GameInfo.pauseTime) {
            // While dragging in play, a touched egg either extends the chain or, with an item
            // selected, uses that item on every frame the touch lasts.
            if (GameInfo.FindTouchedEgg()) {
                if (GameInfo.useItem == 0) {
                    // Only a move to a different cell calls DrawnEgg.
                    if (GameInfo.touchedShell.row != previousEgg.row || GameInfo.touchedShell.col != previousEgg.col) {
                        previousEgg.row = GameInfo.touchedShell.row;
                        previousEgg.col = GameInfo.touchedShell.col;

                        DrawnEgg();
                    }

                } else {
                    _gameCommon.UseItem();
                }
            }
        }

        switch (GameInfo.gameStatus) {
        case GameInfo.GameStatus.play:
            if (!GameInfo.pauseTime) {
                // The countdown runs only while time is not paused; ShowHint sets it back to half
                // its maximum, so later hints repeat twice as often.
                if (GameInfo.hintTimer > 0.0f) {
                    GameInfo.hintTimer -= Time.deltaTime;

                } else {
                    ShowHint();
                }
            }
            break;
        }
    }

    /// <summary>
    /// Extends, shortens or ignores the chain for the cell in touchedShell. The first mark is
    /// placed without checks; later cells must be orthogonally next to the last mark and fit the
    /// chain's model, and touching a cell already in the chain cuts the chain back to that cell.
    /// </summary>
    public void DrawnEgg() {
        int row = GameInfo.touchedShell.row;
        int col = GameInfo.touchedShell.col;

        // Empty cells are ignored.
        if (GameInfo.shellBox[row, col]) {
            float top = GameInfo.shellBox[row, col].transform.position.y;
            float left = GameInfo.shellBox[row, col].transform.position.x;
            GameObject clone = null;
            EggController egg = null;
            GameDrawnUp_Mark mark = null;
            Transform target = null;

            if (GameInfo.drawnUpCount == 0) {
                GameInfo.drawnUpCount++;

                clone = Instantiate(selectMark) as GameObject;
                clone.name = "Mark_" + GameInfo.drawnUpCount.ToString();
                // The mark sits 0.25 above the egg at depth 1.5.
                clone.transform.position = new Vector3(left, top + 0.25f, 1.5f);

                mark = clone.GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;
                mark.id = GameInfo.drawnUpCount;
                mark.row = row;
                mark.col = col;
                // The first mark's bolt targets its own transform, as it has no predecessor.
                mark.SetTarget(clone.transform);

                _drawnEggData[GameInfo.drawnUpCount - 1] = clone;

            } else if (_drawnEggData[GameInfo.drawnUpCount - 1]) {
                //檢查現有的方格
                mark = _drawnEggData[GameInfo.drawnUpCount - 1].GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;

                bool addBingo = false;
                // Model 0 is left when the egg is golden, so a golden touched egg or a chain of
                // only golden eggs fits anything.
                int firstModel = 0;
                int lastModel = 0;

                if (GameInfo.shellBox[row, col]) {
                    egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;

                    if (egg.status != GameInfo.EggStatus.golden)
                        firstModel = egg.model;
                }

        // lastModel becomes the model of the first non-golden egg in the chain, scanning from the
        // start.
        for (int i = 0; i < GameInfo.drawnUpCount; i++) {
                    mark = _drawnEggData[i].GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;

                    if (GameInfo.shellBox[mark.row, mark.col]) {
                        egg = GameInfo.shellBox[mark.row, mark.col].GetComponent(typeof(EggController)) as EggController;

                        if (egg.status != GameInfo.EggStatus.golden) {
                            lastModel = egg.model;
                            break;
                        }
                    }
                }

                // Example: a chain of model 3 eggs and a touched model 3 egg pass; a touched model
                // 5 egg fails unless it or the whole chain is golden.
                if (firstModel == 0 || firstModel == lastModel || lastModel == 0)
                    addBingo = true;

                bool nearingEgg = false;
                mark = _drawnEggData[GameInfo.drawnUpCount - 1].GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;

                // Only the four orthogonal neighbours of the last mark count; diagonal moves are
                // ignored.
                if (row - 1 == mark.row && col == mark.col) {
                    nearingEgg = true;
                } else if (row + 1 == mark.row && col == mark.col) {
                    nearingEgg = true;
                } else if (row == mark.row && col - 1 == mark.col) {
                    nearingEgg = true;
                } else if (row == mark.row && col + 1 == mark.col) {
                    nearingEgg = true;
                }

                if (addBingo && nearingEgg) {
                    //檢查是否畫圈圈
                    bool drawnUpCircle = false;

                    // If the touched cell is already in the chain, drawnUpCount becomes its
                    // position + 1, e.g. touching the 2nd of 5 marks sets it to 2. The scan stops
                    // at the first null slot.
                    for (int i = 0; i < _drawnEggData.Length; i++) {
                        if (_drawnEggData[i] != null) {
                            mark = _drawnEggData[i].GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;

                            if (row == mark.row && col == mark.col) {
                                GameInfo.drawnUpCount = i + 1;
                                drawnUpCircle = true;
                                break;
                            }
                        } else {
                            break;
                        }
                    }

                    if (drawnUpCircle) {
                        // Marks past the new end are destroyed; the scan stops at the first null
                        // slot.
                        for (int i = GameInfo.drawnUpCount; i < _drawnEggData.Length; i++) {
                            if (_drawnEggData[i] != null) {
                                Destroy(_drawnEggData[i].gameObject);
                            } else {
                                break;
                            }

                    }

                    } else {
                        // A new mark's bolt points at the previous mark, linking the chain
                        // visually.
                        target = _drawnEggData[GameInfo.drawnUpCount - 1].transform;
                        GameInfo.drawnUpCount++;

                        clone = Instantiate(selectMark) as GameObject;
                        clone.name = "Mark_" + GameInfo.drawnUpCount.ToString();
                        clone.transform.position = new Vector3(left, top + 0.25f, 1.5f);

                        mark = clone.GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;
                        mark.id = GameInfo.drawnUpCount;
                        mark.row = row;
                        mark.col = col;
                        mark.SetTarget(target);

                        _drawnEggData[GameInfo.drawnUpCount - 1] = clone;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the egg object in cell (row1, col1) into (row2, col2): it is renamed row.col, the form
    /// ShowHint3 parses, shellBox is updated and the egg is animated to the new cell. Nothing
    /// happens if the source cell is empty; an egg already in the target is overwritten in
    /// shellBox.
    /// </summary>
    public void MoveEggPoint(int row1, int col1, int row2, int col2) {
        if (GameInfo.shellBox[row1, col1]) {
            //移動清空游標
            GameObject obj = GameInfo.shellBox[row1, col1].gameObject;
            // Cell position counts down from beginShell on both axes, e.g. beginShell (0, 0) with
            // width 1 puts column 2 at x -2.
            float top = GameInfo.beginShell.y - GameInfo.shellInfo.height * row2;
            float left = GameInfo.beginShell.x - GameInfo.shellInfo.width * col2;

            obj.name = row2.ToString() + "." + col2.ToString(); //name = row . col
            GameInfo.shellBox[row1, col1] = null;
            GameInfo.shellBox[row2, col2] = obj;
            StartCoroutine(GoToNewPoint(GameInfo.shellBox[row2, col2], top, left));

        }
    }

    /// <summary>
    /// Moves obj toward (x, y) in 10 frame steps, each one tenth of the starting offset, then snaps
    /// to the exact point at z 1.0, e.g. from x 0 to x 1 each frame adds 0.1. obj is checked every
    /// step, as it may be destroyed mid-move.
    /// </summary>
    IEnumerator GoToNewPoint(GameObject obj, float y, float x) {
        if (obj) {
            int maxCnt = 10;
            float _x = obj.transform.position.x;
            float _y = obj.transform.position.y;
            float _x1 = (x - _x) / maxCnt;
            float _y1 = (y - _y) / maxCnt;

            for (int i = 0; i < maxCnt; i++) {
                if (obj) {
                    _x = obj.transform.position.x + _x1;
                    _y = obj.transform.position.y + _y1;
                    obj.transform.position = new Vector3(_x, _y, 1.0f);
                }

                yield return true;

            }

            if (obj) {
                obj.transform.position = new Vector3(x, y, 1.0f); //終點定位
            }
        }
    }

    /// <summary>
    /// Runs on release. A chain is valid when it has more than 2 marks and every non-golden egg in
    /// it has the model of the first non-golden egg; golden eggs and empty cells are skipped, so a
    /// chain of 3 golden eggs is valid.
    /// </summary>
    private void CheckBingo() {
        bool bingo = true;
        GameDrawnUp_Mark mark = null;
        EggController egg = null;
        int firstModel = 0;

        for (int i = 0; i < GameInfo.drawnUpCount; i++) {
            if (_drawnEggData[i]) {
                mark = _drawnEggData[i].GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;

                if (GameInfo.shellBox[mark.row, mark.col]) {
                    egg = GameInfo.shellBox[mark.row, mark.col].GetComponent(typeof(EggController)) as EggController;

                    if (egg.status != GameInfo.EggStatus.golden) {
                        if (firstModel == 0) {
                            firstModel = egg.model;

                        } else if (firstModel != egg.model) {
                            bingo = false;
                            break;
                        }
                    }
                }
            }
        }

        if (GameInfo.drawnUpCount > 2 && bingo) {
            StartCoroutine(ValidDrawnEggData());

        } else if (GameInfo.drawnUpCount == 0) { //防止使用一次性道具
            ResetDrawnGameData();

        } else {
            InvalidDrawnEggData();
        }
    }

    /// <summary>
    /// Destroys marks 0 to drawnUpCount - 1, clears their slots and zeroes the count, so it relies
    /// on drawnUpCount still covering every live mark.
    /// </summary>
    private void ResetDrawnGameData() {
        previousEgg = new GameInfo.line_info();

        for (int i = 0; i < GameInfo.drawnUpCount; i++) {
            if (_drawnEggData[i])
                Destroy(_drawnEggData[i].gameObject); //清掉滑鼠畫圈
            _drawnEggData[i] = null;
        }

        GameInfo.drawnUpCount = 0;
    }

    /// <summary>
    /// Rejected chain: plays a sound and PlayAnim(1) on each egg still in a marked cell, then
    /// clears the chain.
    /// </summary>
    private void InvalidDrawnEggData() {
        GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 14);

        GameDrawnUp_Mark mark = null;
        EggController egg = null;

        for (int i = 0; i < GameInfo.drawnUpCount; i++) {
            if (_drawnEggData[i]) {
                mark = _drawnEggData[i].GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;

                if (GameInfo.shellBox[mark.row, mark.col]) {
                    egg = GameInfo.shellBox[mark.row, mark.col].GetComponent(typeof(EggController)) as EggController;
                    egg.PlayAnim(1);
                }
            }
        }

        ResetDrawnGameData();
    }

    /// <summary>
    /// Clears a valid chain. Time stays paused for the whole sequence so Update takes no input and
    /// runs no hint timer; it resumes only at the end. Each marked cell gets ShowChicken then
    /// RemoveEgg, the score is computed once, and after 0.8 s the grid is refilled.
    /// </summary>
    public IEnumerator ValidDrawnEggData() {
        //關閉時間
        GameInfo.pauseTime = true;
        GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 8);
        GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker2, 2);

        //===================================================
        GameDrawnUp_Mark mark = null;

        for (int i = 0; i < GameInfo.drawnUpCount; i++) {
            if (_drawnEggData[i]) {
                mark = _drawnEggData[i].GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;

                _gameCommon.ShowChicken(mark.row, mark.col);
                _gameCommon.RemoveEgg(mark.row, mark.col);

                // Mark objects are destroyed here, while their slots are cleared by
                // ResetDrawnGameData at the end.
                Destroy(_drawnEggData[i].gameObject); //清掉滑鼠畫圈
            }
        }

        _gameCommon.CalculatingGameScore();
        
        yield return new WaitForSeconds(0.8f);
        //===================================================

        bool seeking = true;

        // Each pass scans rows bottom to top: an empty row 0 cell gets a new egg, and any other
        // empty cell pulls the egg from directly above. Moving that egg empties the cell above,
        // which is reached later in the same pass, so each gap climbs one row per pass. Passes
        // repeat every 0.2 s until one finds no empty cell.
        while (true) {
            seeking = false;

            for (int _row = GameInfo.maxShell.row - 1; _row >= 0; _row--) {
                for (int _col = 0; _col < GameInfo.maxShell.col; _col++) {
                    //如果發現空格
                    if (GameInfo.shellBox[_row, _col] == null) {
                        //如果是第一列直接丟新蛋下去
                        if (_row == 0) {
                            _gameCommon.InstallEgg(_row, _col);
                            
                        //如果不是第一列往上递迴搜尋
                        } else {
                            if (GameInfo.shellBox[_row - 1, _col] != null) {
                                MoveEggPoint(_row - 1, _col, _row, _col);
                            }
                        }

                        seeking = true;
                    }
                }
            }

            if (!seeking)
                break;

            yield return new WaitForSeconds(0.2f);
        }

        // CheckingWaveUp runs after the grid is full and before time resumes and the chain is
        // reset.
        _gameCommon.CheckingWaveUp();

        GameInfo.pauseTime = false;
        ResetDrawnGameData();
    }

    /// <summary>
    /// Marks the 3x3 block around touchedShell, clamped to the grid and skipping emptyShell,
    /// restarting drawnUpCount at 0 without destroying earlier marks. E.g. touching (0, 0) covers
    /// rows 0-1 and columns 0-1, giving up to 4 marks. No bolt target is set.
    /// </summary>
    public void FindNearingEggs2() {
        int row = GameInfo.touchedShell.row;
        int col = GameInfo.touchedShell.col;
        int row1 = row + 1;
        int row2 = row - 1;
        int col1 = col + 1;
        int col2 = col - 1;

        if (row1 > GameInfo.maxShell.row - 1) {
            row1 = GameInfo.maxShell.row - 1;
        }

        if (row2 < 0) {
            row2 = 0;
        }

        if (col1 > GameInfo.maxShell.col - 1) {
            col1 = GameInfo.maxShell.col - 1;
        }

        if (col2 < 0) {
            col2 = 0;
        }

        GameInfo.drawnUpCount = 0;

        GameObject clone = null;
        GameDrawnUp_Mark mark = null;
        float top = 0;
        float left = 0;

        for (int _row = row2; _row <= row1; _row++) {
            for (int _col = col2; _col <= col1; _col++) {
                if (_row == GameInfo.emptyShell.row && _col == GameInfo.emptyShell.col) {
                    continue;
                }

                GameInfo.drawnUpCount++;
                top = GameInfo.beginShell.y - GameInfo.shellInfo.height * _row;
                left = GameInfo.beginShell.x - GameInfo.shellInfo.width * _col;

                clone = Instantiate(selectMark) as GameObject;
                clone.name = "Mark_" + GameInfo.drawnUpCount.ToString();
                clone.transform.position = new Vector3(left, top + 0.25f, 1.5f);

                mark = clone.GetComponent(typeof(GameDrawnUp_Mark)) as GameDrawnUp_Mark;
                mark.id = GameInfo.drawnUpCount;
                mark.row = _row;
                mark.col = _col;

                _drawnEggData[GameInfo.drawnUpCount - 1] = clone;
            }
        }
    }

    /// <summary>
    /// For each non-golden egg, gathers it plus its same-model orthogonal neighbours; a group of 3
    /// or more, the egg and at least 2 neighbours, is merged into _showHintEggs. If any were found,
    /// ShowHint3 animates them.
    /// </summary>
    private void ShowHint() { //顯示可配對圖示
        GameInfo.hintTimer = GameInfo.hintTimerMax * 0.5f;

        int row, col;
        int model;
        EggController egg;

        _showHintEggs.Clear();
        _showHintEggsTemp.Clear();

        for (int _row = 0; _row < GameInfo.maxShell.row; _row++) {
            for (int _col = 0; _col < GameInfo.maxShell.col; _col++) {
                _showHintEggsTemp.Clear();

                if (GameInfo.shellBox[_row, _col]) {
                    egg = GameInfo.shellBox[_row, _col].GetComponent(typeof(EggController)) as EggController;

                    if (egg.status != GameInfo.EggStatus.golden) {
                        _showHintEggsTemp.Add(egg.name);
                        model = egg.model;

                    //=============================================================
                        row = _row - 1;
                        col = _col;

                        if (row >= 0 && GameInfo.shellBox[row, col]) {
                            egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;
                            
                            if (model == egg.model) {
                                _showHintEggsTemp.Add(egg.name);
                            }
                        }

                        row = _row + 1;
                        col = _col;

                        if (row <= GameInfo.maxShell.row - 1 && GameInfo.shellBox[row, col]) {
                            egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;

                            if (model == egg.model) {
                                _showHintEggsTemp.Add(egg.name);
                            }
                        }

                        row = _row;
                        col = _col - 1;

                        if (col >= 0 && GameInfo.shellBox[row, col]) {
                            egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;

                            if (model == egg.model) {
                                _showHintEggsTemp.Add(egg.name);
                            }
                        }

                        row = _row;
                        col = _col + 1;

                        if (col <= GameInfo.maxShell.col - 1 && GameInfo.shellBox[row, col]) {
                            egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;

                            if (model == egg.model) {
                                _showHintEggsTemp.Add(egg.name);
                            }
                        }
                    //=============================================================

                        if (_showHintEggsTemp.Count > 2) {
                            ShowHint2();
                        }
                    }
                }
            }
        }

        if (_showHintEggs.Count > 2) {
            ShowHint3();
        }
    }

    private void ShowHint2() {
        bool isSame = false;

        // Adds names from the temp group that are not yet in _showHintEggs, comparing as strings,
        // so an egg shared by two groups appears once.
        for (int i = 0; i < _showHintEggsTemp.Count; i++) {
            isSame = false;

            for (int j = 0; j < _showHintEggs.Count; j++) {
                if (_showHintEggsTemp[i].ToString() == _showHintEggs[j].ToString()) {
                    isSame = true;
                    break;
                }
            }

            if (!isSame) {
                _showHintEggs.Add(_showHintEggsTemp[i]);
            }
        }
    }

    private void ShowHint3() {
        EggController egg;
        string[] data = null;
        int row = 0;
        int col = 0;

        for (int i = 0; i < _showHintEggs.Count; i++) {
            // The name split at '.' gives row and column; int.Parse throws if the name has another
            // form.
            data = _showHintEggs[i].ToString().Split(new char[] { "."[0] });
            row = int.Parse(data[0]);
            col = int.Parse(data[1]);

            if (GameInfo.shellBox[row, col]) {
                egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;
                egg.PlayAnim(3);
            }
        }

        // The sound plays once, after all eggs are animated.
        GameInfo.gameEngine.AudioPlayer(GameInfo.mainSpeaker, 17);
    }

}
