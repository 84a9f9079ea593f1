/*
 * Holds the state of one stage in a single lazily created StageManager: the main cell grid with
 * its layer grids, the mode, the moves and score, and the gather, rescue, pig, boss and
 * colour-sequence counters. Callers read it through getters, and through the IsGather checks,
 * which ask StageData for the types in gather slots 1 to 4. The background queries test bounds
 * first, so coordinates off the board answer false instead of throwing. SetBackgroundGolden is the
 * one method here that writes to the grid.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏关卡处理器：the loaded stage's state, and the questions about it.
/// </summary>
public partial class StageManager
{
    /// <summary>
    /// These strings are PlayerPrefs keys; renaming one makes saved values unreadable, since GetInt
    /// then returns its default.
    /// </summary>
    public const string LOCK_RECORD_PREFIX = "StageLock";
    public const string SCORE_RECORD_PREFIX = "StageScore";
    public const string STAR_RECORD_PREFIX = "StageStar";
    public const string HIGHEST_STAGE_RECORD_PREFIX = "HighestStage";
    public const string FIRST_LAUNCH_RECORD_PREFIX = "FirstLaunch";

    // 可以作为收集目标的类型（颜色之外）
    private static readonly int[] GATHER_KINDS = { GameCube.MUD, GameCube.CHAIN, GameCube.MUSHROOM, GameCube.FOAM,
        GameCube.FOAM_FIX, GameCube.ENEMY, GameCube.BALL, GameCube.EGGY, GameCube.PIG, GameCube.UFO, GameCube.MUSK,
        GameCube.SPREAD_ICE, GameCube.CANDY_POT, GameCube.DRIFTING_BOTTLE, GameCube.TWO_LIGHT, GameCube.FLOWER,
        GameCube.ICE_HEART, GameCube.TRAPPED, GameCube.TRAPPED_IN_MUD, GameCube.SAND, GameCube.BIRD };

    private static StageManager _instance;

    private int _currentStage;
    private int row, colum, wallNum;
    /// <summary>
    /// With row and colum still 0, OnBoard is false for every cell, so the background queries
    /// answer false before a stage is set; GetCellData has no bound check and would throw.
    /// </summary>
    private int[,] _stageData = new int[0, 0];
    /// <summary>
    /// BackgroundMudAll and BackgroundFrameSandAll read _stageDataMud and _stageDataSand whenever
    /// the main value is not MUD or SAND, so those grids must be sized like _stageData first.
    /// </summary>
    private int[,] _stageDataArrow, _stageDataBorder, _stageDataColor, _stageDataVolution, _stageDataSand, _stageDataMud;
    private int _stageMode, _stageMoves, _stageOrigMoves, _cubeTypeCount;
    private int _targetScore, _fullScore;
    private int _gatherNum1, _gatherNum2, _gatherNum3, _gatherNum4;
    private int _gatherTarget1, _gatherTarget2, _gatherTarget3, _gatherTarget4;
    private bool _gatherTarget1Enabel, _gatherTarget2Enabel, _gatherTarget3Enabel, _gatherTarget4Enabel;
    private int _targetEnemyNum, _rescueNum, _targetRescueNum;
    private int _rescueCredit1, _rescueCredit2, _rescueCredit3, _rescueCredit4;
    private int _pigNum, _targetPigNum;
    private int _bossCubeNum, _bossTarget, _bossCubeType1, _bossCubeType2, _bossCubeType3;
    private int _diamondNum, _targetDiamondNum, _targetMushroomNum, _eggNum, _targetEggNum, _flowerNum, _targetFlowerNum;
    private int _colorSeqCount, _targetColorSeqCount;
    private int[] _colorSeq, _colorSeqCubeType;

    public static StageManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new StageManager();
        }
        return _instance;
    }

    public static int HighestStage
    {
        // 0 when no highest stage has been saved.
        get { return PlayerPrefs.GetInt(HIGHEST_STAGE_RECORD_PREFIX, 0); }
    }

    public int StageMode { get { return _stageMode; } }
    public int CubeTypeCount { get { return _cubeTypeCount; } }
    public int BossTarget { get { return _bossTarget; } }
    public int TargetScore { get { return _targetScore; } }

    // 还需要收集的小猪
    public int PigNeedNum
    {
        // Pigs still to gather, e.g. target 3 with 1 gathered gives 2; 0 when pigs are not
        // gathered and the mode is not 12.
        get { return IsGatherPig() || _stageMode == 12 ? _targetPigNum - _pigNum : 0; }
    }

    public int GetCellData(int x, int y)
    {
        // x runs over rows (0 to row-1) and y over columns (0 to colum-1).
        return _stageData[x, y];
    }

    public int GetGatherType(int index)
    {
        return StageData.GetInstance().GetGatherType(index);
    }

    public int GetGatherTarget(int index)
    {
        // Slots 1 to 3 pick their own field; any other index, such as 0 or 5, falls through to
        // slot 4.
        return index == 1 ? _gatherTarget1 : index == 2 ? _gatherTarget2 : index == 3 ? _gatherTarget3 : _gatherTarget4;
    }

    public bool GetGatherTargetEnable(int index)
    {
        return index == 1 ? _gatherTarget1Enabel : index == 2 ? _gatherTarget2Enabel : index == 3 ? _gatherTarget3Enabel : _gatherTarget4Enabel;
    }

    public int GetGatherNum(int index)
    {
        return index == 1 ? _gatherNum1 : index == 2 ? _gatherNum2 : index == 3 ? _gatherNum3 : _gatherNum4;
    }

    private bool IsGather(int type)
    {
        // Slots are 1-based; true on the first slot holding the type.
        for (int i = 1; i <= 4; i++)
            if (GetGatherType(i) == type)
                return true;
        return false;
    }

    public bool IsGatherMud() { return IsGather(GameCube.MUD); }
    public bool IsGatherChain() { return IsGather(GameCube.CHAIN); }
    public bool IsGatherMushroom() { return IsGather(GameCube.MUSHROOM); }
    public bool IsGatherFoam() { return IsGather(GameCube.FOAM); }
    public bool IsGatherFoamFix() { return IsGather(GameCube.FOAM_FIX); }
    public bool IsGatherEnemy() { return IsGather(GameCube.ENEMY); }
    public bool IsGatherBall() { return IsGather(GameCube.BALL); }
    public bool IsGatherEggy() { return IsGather(GameCube.EGGY); }
    public bool IsGatherUFO() { return IsGather(GameCube.UFO); }
    public bool IsGatherMusk() { return IsGather(GameCube.MUSK); }
    public bool IsGatherSpreadIce() { return IsGather(GameCube.SPREAD_ICE); }
    public bool IsGatherCandy() { return IsGather(GameCube.CANDY_POT); }
    public bool IsGatherDriftingBottle() { return IsGather(GameCube.DRIFTING_BOTTLE); }
    public bool IsGatherTwoLight() { return IsGather(GameCube.TWO_LIGHT); }
    public bool IsGatherFlower() { return IsGather(GameCube.FLOWER); }
    public bool IsGatherIceHeart() { return IsGather(GameCube.ICE_HEART); }
    /// <summary>
    /// CUBE6 is not in GATHER_KINDS, so IsValidTarget accepts it only if its value lies in 0 to 7.
    /// </summary>
    public bool IsGatherCube6() { return IsGather(GameCube.CUBE6); }
    /// <summary>
    /// Either trapped kind counts as gathering trapped cubes.
    /// </summary>
    public bool IsGatherTrapped() { return IsGather(GameCube.TRAPPED) || IsGather(GameCube.TRAPPED_IN_MUD); }
    public bool IsGatherSand() { return IsGather(GameCube.SAND); }
    public bool IsGatherBird() { return IsGather(GameCube.BIRD); }

    // 关卡会产生球
    public bool IsBirthBall()
    {
        // Decided by the engine's board, which must exist, not by the stage data.
        return GameEngine.GetInstance().HaveBallSpot();
    }

    /// <summary>
    /// 0 (no target), a colour, or a kind that can be gathered.
    /// </summary>
    public bool IsValidTarget(int type)
    {
        // 0 to 7 inclusive pass at once; e.g. 3 is true, while 8 or -1 pass only if listed in
        // GATHER_KINDS.
        return (type >= 0 && type <= 7) || Array.IndexOf(GATHER_KINDS, type) >= 0;
    }

    private bool IsPlayableCell(int x, int y)
    {
        // Off-board coordinates count as unplayable, so an edge cell is judged only by its
        // in-board neighbours.
        return OnBoard(x, y) && !BackgroundWallSingle(x, y);
    }

    /// <summary>
    /// A playable cell with no playable neighbour can never be reached.
    /// </summary>
    public bool CheckHaveIslandBlock()
    {
        // Only the four orthogonal neighbours count; a cell touching others only diagonally is an
        // island, and the scan stops at the first one found.
        for (int x = 0; x < row; x++)
            for (int y = 0; y < colum; y++)
                if (IsPlayableCell(x, y) && !IsPlayableCell(x + 1, y) && !IsPlayableCell(x - 1, y)
                    && !IsPlayableCell(x, y + 1) && !IsPlayableCell(x, y - 1))
                    return true;
        return false;
    }

    private bool OnBoard(int x, int y)
    {
        return x >= 0 && x < row && y >= 0 && y < colum;
    }

    public bool BackgroundGolden(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == GameCube.GOLDEN;
    }

    // 太阳格子上的方块离开后，格子变成金色
    public void SetBackgroundGolden(int x, int y)
    {
        // Only sun cells change; any other cell is left as it is.
        if (BackgroundSun(x, y))
            _stageData[x, y] = GameCube.GOLDEN;
    }

    public bool BackgroundMudAll(int x, int y)
    {
        // Mud counts either as the main value or as a positive value in the mud layer.
        return OnBoard(x, y) && (_stageData[x, y] == GameCube.MUD || _stageDataMud[x, y] > 0);
    }

    public bool BackgroundFrameSandAll(int x, int y)
    {
        return OnBoard(x, y) && (_stageData[x, y] == GameCube.SAND || _stageDataSand[x, y] > 0);
    }

    public bool BackgroundHoleAll(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == GameCube.HOLE;
    }
}
