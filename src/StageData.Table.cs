/*
 * Loads the stage table from JSON on first use and, for a selected stage, hands out its cells and
 * layer arrays and answers queries about it. GetStageData must run first: it selects _stage, calls
 * GetStageFrameDataArray and copies _dataArrow and the other layers, and every getter afterwards
 * reads the selected stage. Cells are stored flat, row by row, and read through Cell; the counting
 * queries scan the whole flat array, while the row and column queries test each board position
 * with IsPlayable.
 */
using System;
using UnityEngine;

/// <summary>
/// 关卡数据：the stage table, read once from Resources/Stages.json, and the selected stage.
/// </summary>
public partial class StageData
{
    // The largest board of the stage table; the layer arrays are of this size.
    public const int MAX_ROW = 14;
    /// <summary>
    /// Copy reads every position below the stage's row and colum, so a stage larger than 14x9 would
    /// index past these arrays.
    /// </summary>
    public const int MAX_COLUM = 9;

    [Serializable]
    public class StageInfo
    {
        public int stage, row, colum, mode, moves, cubeTypeCount, targetScore, fullScore;
        /// <summary>
        /// The getters take a 1-based index, so GetGatherType(1) reads element 0 and index 0 or 5
        /// throws.
        /// </summary>
        public int[] gatherType = new int[4], gatherTypeEx = new int[4], gatherTarget = new int[4];
        public int enemyTarget, rescueTarget, pigTarget, bossTarget, diamondTarget, mushroomTarget;
        public int eggTarget, flowerTarget, colorSeq, caseTarget;
        public int[] rescueCredit = new int[4], bossCubeType = new int[3];
        // row x colum cell codes, row 0 (the bottom) first
        public int[] data = new int[0];
    }

    private static StageData _instance;
    private StageInfo[] _stages;
    /// <summary>
    /// Starts empty, so getters called before GetStageData see row 0, colum 0 and no cells.
    /// </summary>
    private StageInfo _stage = new StageInfo();

    private int[,] _dataArrow, _dataBorder, _dataVolution, _dataColor, _dataSand, _dataMud;

    // 各层的默认与关卡数据：the art of the levels is not in the source, so these are blank.
    private int[,] stageDefaultArrowData = Blank(), stageDefaultBorderData = Blank(),
        stageDefaultVolutionData = Blank(), stageDefaultColorMuskData = Blank(),
        stageDefaultSandData = Blank(), stageDefaultMudData = Blank(),
        stage58MudData = Blank(), stage59MudData = Blank();
    private int[,] stage4VolutionData = Blank(), stage9VolutionData = Blank(),
        stage31VolutionData = Blank(), stage38VolutionData = Blank(),
        stage41VolutionData = Blank(), stage42VolutionData = Blank(),
        stage43VolutionData = Blank(), stage48VolutionData = Blank(),
        stage56VolutionData = Blank(), stage57VolutionData = Blank(),
        stage60VolutionData = Blank(), stage69VolutionData = Blank(),
        stage78VolutionData = Blank(), stage91VolutionData = Blank(),
        stage92VolutionData = Blank(), stage93VolutionData = Blank(),
        stage94VolutionData = Blank(), stage96VolutionData = Blank(),
        stage97VolutionData = Blank(), stage98VolutionData = Blank(),
        stage99VolutionData = Blank(), stage100VolutionData = Blank(),
        stage194VolutionData = Blank(), stage195VolutionData = Blank(),
        stage196VolutionData = Blank(), stage200VolutionData = Blank(),
        stage221VolutionData = Blank(), stage222VolutionData = Blank(),
        stage223VolutionData = Blank(), stage224VolutionData = Blank(),
        stage225VolutionData = Blank(), stage226VolutionData = Blank(),
        stage227VolutionData = Blank(), stage228VolutionData = Blank(),
        stage229VolutionData = Blank(), stage230VolutionData = Blank(),
        stage231VolutionData = Blank(), stage232VolutionData = Blank(),
        stage233VolutionData = Blank(), stage234VolutionData = Blank(),
        stage235VolutionData = Blank(), stage236VolutionData = Blank(),
        stage237VolutionData = Blank(), stage238VolutionData = Blank(),
        stage239VolutionData = Blank(), stage240VolutionData = Blank(),
        stage274VolutionData = Blank();

    private static int[,] Blank()
    {
        // Every blank layer is all zeros at the largest board size.
        return new int[MAX_ROW, MAX_COLUM];
    }

    private static int[,] Copy(int[,] source, int row, int colum)
    {
        // Keeps only the stage's part, e.g. a 9x7 stage gets the first 9 rows and 7 columns of a
        // layer.
        int[,] copy = new int[row, colum];
        for (int x = 0; x < row; x++)
            for (int y = 0; y < colum; y++)
                copy[x, y] = source[x, y];
        return copy;
    }

    /// <summary>
    /// Selects the stage and copies its cells and its six layers into fresh arrays of its size,
    /// so a change to them never reaches the table or the shared layers. A stage absent from the
    /// table is logged and gives an empty board. Returns the number of wall cells.
    /// </summary>
    public int GetStageData(int stage, ref int[,] data, ref int[,] arrow, ref int[,] border, ref int[,] color,
        ref int[,] volution, ref int[,] sand, ref int[,] mud, out int mode, out int moves, out int cubeTypeCount)
    {
        // The table is parsed on the first call and reused afterwards; if the Stages asset is
        // missing, the cast gives null and reading .text throws.
        if (_stages == null)
            _stages = JsonHelper.getJsonArray<StageInfo>((Resources.Load("Stages") as TextAsset).text);

        // Takes the first entry with this stage number; a later duplicate is never used.
        _stage = Array.Find(_stages, s => s.stage == stage);
        if (_stage == null)
        {
            Debug.Log("Stage " + stage + " is not in the stage table.");
            // An empty StageInfo has row and colum 0, so the copies are 0x0, the count of walls is
            // 0 and mode, moves and cubeTypeCount are 0.
            _stage = new StageInfo();
        }
        GetStageFrameDataArray(stage);

        int walls = 0;
        data = new int[_stage.row, _stage.colum];
        for (int x = 0; x < _stage.row; x++)
            for (int y = 0; y < _stage.colum; y++)
            {
                data[x, y] = Cell(x, y);
                // Holes are not counted as walls here, though IsPlayable excludes them too.
                if (data[x, y] == GameCube.WALL || data[x, y] == GameCube.CLOUD_WALL)
                    walls++;
            }
        arrow = Copy(_dataArrow, _stage.row, _stage.colum);
        border = Copy(_dataBorder, _stage.row, _stage.colum);
        color = Copy(_dataColor, _stage.row, _stage.colum);
        volution = Copy(_dataVolution, _stage.row, _stage.colum);
        sand = Copy(_dataSand, _stage.row, _stage.colum);
        mud = Copy(_dataMud, _stage.row, _stage.colum);
        mode = _stage.mode;
        moves = _stage.moves;
        cubeTypeCount = _stage.cubeTypeCount;
        return walls;
    }

    private int Cell(int x, int y)
    {
        // Example: with colum 9, cell (2, 4) is element 2 * 9 + 4 = 22; data must hold row * colum
        // entries.
        return _stage.data[x * _stage.colum + y];
    }

    private int Count(int code)
    {
        // Counts over every cell, wall or not.
        return Array.FindAll(_stage.data, c => c == code).Length;
    }

    // Walls, clouds and holes hold no playable cube.
    private bool IsPlayable(int x, int y)
    {
        int c = Cell(x, y);
        return c != GameCube.WALL && c != GameCube.CLOUD_WALL && c != GameCube.HOLE;
    }

    public int GetStageRow() { return _stage.row; }
    public int GetStageColum() { return _stage.colum; }
    public int GetGatherType(int index) { return _stage.gatherType[index - 1]; }
    public int GetGatherTypeEx(int index) { return _stage.gatherTypeEx[index - 1]; }
    public int GetEnemyTarget() { return _stage.enemyTarget; }
    public int GetPigTarget() { return _stage.pigTarget; }
    public int GetBossTarget() { return _stage.bossTarget; }
    public int GetBossCubeType(int index) { return _stage.bossCubeType[index - 1]; }
    public int GetDiamondTarget() { return _stage.diamondTarget; }
    public int GetMushroomTarget() { return _stage.mushroomTarget; }
    public int GetEggTarget() { return _stage.eggTarget; }
    public int GetFlowerTarget() { return _stage.flowerTarget; }
    public int GetColorSeq() { return _stage.colorSeq; }
    public int GetStageCaseTarget() { return _stage.caseTarget; }

    public void GetStageTargetScore(out int target, out int full)
    {
        target = _stage.targetScore;
        full = _stage.fullScore;
    }

    public void GetStageGatherTarget(out int t1, out int t2, out int t3, out int t4)
    {
        t1 = _stage.gatherTarget[0];
        t2 = _stage.gatherTarget[1];
        t3 = _stage.gatherTarget[2];
        t4 = _stage.gatherTarget[3];
    }

    /// <summary>
    /// The return value is the rescue target; the four credits come back through the out
    /// parameters.
    /// </summary>
    public int GetRescueTarget(out int c1, out int c2, out int c3, out int c4)
    {
        c1 = _stage.rescueCredit[0];
        c2 = _stage.rescueCredit[1];
        c3 = _stage.rescueCredit[2];
        c4 = _stage.rescueCredit[3];
        return _stage.rescueTarget;
    }

    // 棋盘上的数量
    public int GetStageTargetUFO() { return Count(GameCube.UFO); }
    public int GetStageTargetFoam() { return Count(GameCube.FOAM); }
    public int GetStageCandyPotNum() { return Count(GameCube.CANDY_POT); }
    public int GetStageTargetTrapped() { return Count(GameCube.TRAPPED); }
    public int GetStageTargetTrappedInMud() { return Count(GameCube.TRAPPED_IN_MUD); }

    public int GetStageTargetMud()
    {
        int mud = 0;
        for (int x = 0; x < _stage.row; x++)
            for (int y = 0; y < _stage.colum; y++)
                if (Cell(x, y) == GameCube.MUD || _dataMud[x, y] > 0)
                    mud++;
        return mud;
    }

    public bool HaveEnemy() { return Count(GameCube.ENEMY) > 0; }
    public bool HaveEggyPot() { return Count(GameCube.EGGY_POT) > 0; }
    public bool HaveCandyBox() { return Count(GameCube.CANDY_BOX) > 0; }
    public bool HaveWasher() { return Count(GameCube.WASHER) > 0; }
    public bool HaveSoap() { return Count(GameCube.SOAP) > 0; }

    // 太阳格子需要变成金色
    public bool IsBlockNeedToGolden(int x, int y)
    {
        return Cell(x, y) == GameCube.SUN;
    }

    /// <summary>
    /// The highest row holding a playable cell; -1 on an empty board.
    /// </summary>
    public int GetToppestRow()
    {
        // Scans from the top row down, so the first row with any playable cell is the answer.
        for (int x = _stage.row - 1; x >= 0; x--)
            for (int y = 0; y < _stage.colum; y++)
                if (IsPlayable(x, y))
                    return x;
        return -1;
    }

    /// <summary>
    /// The lowest row holding a playable cell in the column; the row count when there is none.
    /// </summary>
    public int GetBottomRow(int colIndex)
    {
        for (int x = 0; x < _stage.row; x++)
            if (IsPlayable(x, colIndex))
                return x;
        // The row count stands for "none", so GetBottomRow() can take the minimum without a
        // special case.
        return _stage.row;
    }

    public int GetBottomRow()
    {
        int bottom = _stage.row;
        // Example: columns whose lowest playable rows are 2, 0 and 3 give 0; with no playable cell
        // the result stays the row count.
        for (int y = 0; y < _stage.colum; y++)
            bottom = Math.Min(bottom, GetBottomRow(y));
        return bottom;
    }

    public int GetActuralRowNum()
    {
        // Example: top row 8 and bottom row 1 give 8 rows. A board with rows but no playable cell
        // gives -1 - row + 1, e.g. -14 for 14 rows.
        return GetToppestRow() - GetBottomRow() + 1;
    }

    public int GetActuralColumNum()
    {
        int left = -1, right = -1;
        for (int y = 0; y < _stage.colum; y++)
            for (int x = 0; x < _stage.row; x++)
                if (IsPlayable(x, y))
                {
                    if (left < 0)
                        left = y;
                    right = y;
                }
        // Spans from the leftmost to the rightmost column holding a playable cell, gaps included:
        // columns 1 and 7 give 7.
        return left < 0 ? 0 : right - left + 1;
    }
}
