/*
 * Loads a stage's layout and goal settings from the StageData singleton into this manager's
 * fields, and rewrites the player's saved stage progress in PlayerPrefs. Every loader (CheckStage,
 * ReInitStageData, GotoStage, GotoNextStage) follows the same order: GetStageData fills the grid
 * arrays and mode, the row and column counts are copied into both this class and GameEngine, and
 * then GetStageParams derives the goals for the loaded mode. The cell predicates at the end index
 * _stageData[x, y], with x below row and y below colum, and return false for any cell outside
 * those bounds. The gap methods scan those predicates to count empty edge lines. The boss helpers
 * turn the counters that GetStageParams sets up into display values.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 游戏关卡处理器
/// </summary>
public partial class StageManager
{
    /// <summary>
    /// Loads the given stage the same way as the other loaders, but does not change _currentStage
    /// or UserManager's stage. It then runs a series of consistency checks on the stage's goals.
    /// Each failed check only writes a Debug.Log line naming the stage, and the method neither
    /// stops nor changes anything else, so one stage can produce several messages.
    /// </summary>
    private void CheckStage(int level)
    {
        // GetStageData fills the seven layout arrays through ref and writes the mode, the move
        // count and the cube type count through out. The int it returns is stored as wallNum,
        // which WallBlockNum exposes.
        wallNum = StageData.GetInstance().GetStageData(level, ref _stageData, ref _stageDataArrow, ref _stageDataBorder,
            ref _stageDataColor, ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, out _stageMode, out _stageMoves, out _cubeTypeCount);

        // Keeps a separate copy of the move count as it was just loaded.
        _stageOrigMoves = _stageMoves;

        // The chained assignment puts the same row count into GameEngine and into the local field.
        // The bounds checks in the cell predicates and the loops in the gap methods use these two
        // copies, so they have to stay equal.
        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();

        // Must come after GetStageData because GetStageParams switches on the _stageMode that call
        // wrote.
        GetStageParams();

        if (CheckHaveIslandBlock())
        {
            Debug.Log("Stage " + level + " have impossible block.");
        }

        if (StageData.GetInstance().HaveEnemy())
        {
            Debug.Log("Stage " + level + " WRONG  have enemy!");
        }

        // The type and the target of a slot must be set together. For example, type 0 with target
        // 5 is logged, and so is type 3 with target 0. Slots 2 to 4 are checked this way, but slot
        // 1 is not.
        if ((GetGatherType(2) <= 0 && GetGatherTarget(2) > 0) || (GetGatherType(2) > 0 && GetGatherTarget(2) <= 0))
        {
            Debug.Log("Stage " + level + " WRONG  target 2 number wrong!");
        }

        if ((GetGatherType(3) <= 0 && GetGatherTarget(3) > 0) || (GetGatherType(3) > 0 && GetGatherTarget(3) <= 0))
        {
            Debug.Log("Stage " + level + " WRONG  target 3 number wrong!");
        }

        if ((GetGatherType(4) <= 0 && GetGatherTarget(4) > 0) || (GetGatherType(4) > 0 && GetGatherTarget(4) <= 0))
        {
            Debug.Log("Stage " + level + " WRONG  target 4 number wrong!");
        }

        // Reads the gather types from GameEngine, not from StageData. Any slot whose type is COINS
        // is logged.
        if (IsCubeTypeInGather(GameCube.COINS))
        {
            Debug.Log("Stage " + level + " WRONG  cube 3-coins!");
        }

        // Flags a stage that creates balls while no gather slot asks for them.
        if (IsBirthBall() && !IsGatherBall())
        {
            Debug.Log("Stage " + level + " will birth ball but NOT gather!");
        }

        // The _gatherTargetN fields are only written by GetStageParams when the mode is 3. For any
        // slot of type UFO, the stage's UFO count must be at least that slot's target. For
        // example, 3 UFOs with a slot target of 5 is logged.
        if (IsGatherUFO())
        {
            int ufo = StageData.GetInstance().GetStageTargetUFO();

            if (StageData.GetInstance().GetGatherType(1) == GameCube.UFO && ufo < _gatherTarget1)
            {
                Debug.Log("Stage " + level + " ufo number wrong!" + "====target=" + ufo + " and gather=" + _gatherTarget1);
            }

            if (StageData.GetInstance().GetGatherType(2) == GameCube.UFO && ufo < _gatherTarget2)
            {
                Debug.Log("Stage " + level + " ufo number wrong!" + "====target=" + ufo + " and gather=" + _gatherTarget2);
            }

            if (StageData.GetInstance().GetGatherType(3) == GameCube.UFO && ufo < _gatherTarget3)
            {
                Debug.Log("Stage " + level + " ufo number wrong!" + "====target=" + ufo + " and gather=" + _gatherTarget3);
            }

            if (StageData.GetInstance().GetGatherType(4) == GameCube.UFO && ufo < _gatherTarget4)
            {
                Debug.Log("Stage " + level + " ufo number wrong!" + "====target=" + ufo + " and gather=" + _gatherTarget4);
            }
        }

        // Same rule as the UFO block, applied to foam: the stage's foam count must reach the
        // target of each FOAM slot.
        if (IsGatherFoam())
        {
            int foam = StageData.GetInstance().GetStageTargetFoam();
            if (StageData.GetInstance().GetGatherType(1) == GameCube.FOAM && foam < _gatherTarget1)
            {
                Debug.Log("Stage " + level + " foam number wrong!" + "====target=" + foam + " and gather=" + _gatherTarget1);
            }

            if (StageData.GetInstance().GetGatherType(2) == GameCube.FOAM && foam < _gatherTarget2)
            {
                Debug.Log("Stage " + level + " foam number wrong!" + "====target=" + foam + " and gather=" + _gatherTarget2);
            }

            if (StageData.GetInstance().GetGatherType(3) == GameCube.FOAM && foam < _gatherTarget3)
            {
                Debug.Log("Stage " + level + " foam number wrong!" + "====target=" + foam + " and gather=" + _gatherTarget3);
            }

            if (StageData.GetInstance().GetGatherType(4) == GameCube.FOAM && foam < _gatherTarget4)
            {
                Debug.Log("Stage " + level + " foam number wrong!" + "====target=" + foam + " and gather=" + _gatherTarget4);
            }
        }

        // Each candy pot counts as 3. For example, 4 pots cover a target of up to 12, and a target
        // of 13 is logged. The check is skipped entirely when the stage has a candy box.
        if (IsGatherCandy() && !StageData.GetInstance().HaveCandyBox())
        {
            int candyPot = StageData.GetInstance().GetStageCandyPotNum();
            if (StageData.GetInstance().GetGatherType(1) == GameCube.CANDY_POT && (candyPot * 3) < _gatherTarget1)
            {
                Debug.Log("Stage " + level + " candy number wrong!====target pot=" + candyPot + " and gather=" + _gatherTarget1);
            }

            if (StageData.GetInstance().GetGatherType(2) == GameCube.CANDY_POT && (candyPot * 3) < _gatherTarget2)
            {
                Debug.Log("Stage " + level + " candy number wrong!====target pot=" + candyPot + " and gather=" + _gatherTarget2);
            }

            if (StageData.GetInstance().GetGatherType(3) == GameCube.CANDY_POT && (candyPot * 3) < _gatherTarget3)
            {
                Debug.Log("Stage " + level + " candy number wrong!====target pot=" + candyPot + " and gather=" + _gatherTarget3);
            }

            if (StageData.GetInstance().GetGatherType(4) == GameCube.CANDY_POT && (candyPot * 3) < _gatherTarget4)
            {
                Debug.Log("Stage " + level + " candy number wrong!====target pot=" + candyPot + " and gather=" + _gatherTarget4);
            }
        }

        // Same count rule for mud. It is skipped when the stage has a washer or soap.
        if (IsGatherMud() && !StageData.GetInstance().HaveWasher() && !StageData.GetInstance().HaveSoap())
        {
            int mud = StageData.GetInstance().GetStageTargetMud();
            if (StageData.GetInstance().GetGatherType(1) == GameCube.MUD && mud < _gatherTarget1)
            {
                Debug.Log("Stage " + level + " mud number wrong!====target=" + mud + " and gather=" + _gatherTarget1);
            }

            if (StageData.GetInstance().GetGatherType(2) == GameCube.MUD && mud < _gatherTarget2)
            {
                Debug.Log("Stage " + level + " mud number wrong!====target=" + mud + " and gather=" + _gatherTarget2);
            }

            if (StageData.GetInstance().GetGatherType(3) == GameCube.MUD && mud < _gatherTarget3)
            {
                Debug.Log("Stage " + level + " mud number wrong!====target=" + mud + " and gather=" + _gatherTarget3);
            }

            if (StageData.GetInstance().GetGatherType(4) == GameCube.MUD && mud < _gatherTarget4)
            {
                Debug.Log("Stage " + level + " mud number wrong!====target=" + mud + " and gather=" + _gatherTarget4);
            }
        }

        // For each slot of type TRAPPED or TRAPPED_IN_MUD, a target above 2 is logged first.
        // Otherwise the target must equal the stage's trapped count or trapped-in-mud count,
        // depending on the type. The else-if chain means each slot logs at most one message.
        if (IsGatherTrapped())
        {
            if (StageData.GetInstance().GetGatherType(1) == GameCube.TRAPPED || StageData.GetInstance().GetGatherType(1) == GameCube.TRAPPED_IN_MUD)
            {
                if (GetGatherTarget(1) > 2)
                {
                    Debug.Log("Stage " + level + " Trapped target number wrong!====");
                }
                else if (StageData.GetInstance().GetGatherType(1) == GameCube.TRAPPED
                    && GetGatherTarget(1) != StageData.GetInstance().GetStageTargetTrapped())
                {
                    Debug.Log("Stage " + level + " Trapped target number wrong!====");
                }
                else if (StageData.GetInstance().GetGatherType(1) == GameCube.TRAPPED_IN_MUD
                    && GetGatherTarget(1) != StageData.GetInstance().GetStageTargetTrappedInMud())
                {
                    Debug.Log("Stage " + level + " TrappedInMud target number wrong!====");
                }
            }

            if (StageData.GetInstance().GetGatherType(2) == GameCube.TRAPPED || StageData.GetInstance().GetGatherType(2) == GameCube.TRAPPED_IN_MUD)
            {
                if (GetGatherTarget(2) > 2)
                {
                    Debug.Log("Stage " + level + " Trapped target number wrong!====");
                }
                else if (StageData.GetInstance().GetGatherType(2) == GameCube.TRAPPED
                    && GetGatherTarget(2) != StageData.GetInstance().GetStageTargetTrapped())
                {
                    Debug.Log("Stage " + level + " Trapped target number wrong!====");
                }
                else if (StageData.GetInstance().GetGatherType(2) == GameCube.TRAPPED_IN_MUD
                    && GetGatherTarget(2) != StageData.GetInstance().GetStageTargetTrappedInMud())
                {
                    Debug.Log("Stage " + level + " TrappedInMud target number wrong!====");
                }
            }

            if (StageData.GetInstance().GetGatherType(3) == GameCube.TRAPPED || StageData.GetInstance().GetGatherType(3) == GameCube.TRAPPED_IN_MUD)
            {
                if (GetGatherTarget(3) > 2)
                {
                    Debug.Log("Stage " + level + " Trapped target number wrong!====");
                }
                else if (StageData.GetInstance().GetGatherType(3) == GameCube.TRAPPED
                    && GetGatherTarget(3) != StageData.GetInstance().GetStageTargetTrapped())
                {
                    Debug.Log("Stage " + level + " Trapped target number wrong!====");
                }
                else if (StageData.GetInstance().GetGatherType(3) == GameCube.TRAPPED_IN_MUD
                    && GetGatherTarget(3) != StageData.GetInstance().GetStageTargetTrappedInMud())
                {
                    Debug.Log("Stage " + level + " TrappedInMud target number wrong!====");
                }
            }

            if (StageData.GetInstance().GetGatherType(4) == GameCube.TRAPPED || StageData.GetInstance().GetGatherType(4) == GameCube.TRAPPED_IN_MUD)
            {
                if (GetGatherTarget(4) > 2)
                {
                    Debug.Log("Stage " + level + " Trapped target number wrong!====");
                }
                else if (StageData.GetInstance().GetGatherType(4) == GameCube.TRAPPED
                    && GetGatherTarget(4) != StageData.GetInstance().GetStageTargetTrapped())
                {
                    Debug.Log("Stage " + level + " Trapped target number wrong!====");
                }
                else if (StageData.GetInstance().GetGatherType(4) == GameCube.TRAPPED_IN_MUD
                    && GetGatherTarget(4) != StageData.GetInstance().GetStageTargetTrappedInMud())
                {
                    Debug.Log("Stage " + level + " TrappedInMud target number wrong!====");
                }
            }
        }

        // When the stage gathers birds, any slot whose plain gather type is 4 is logged.
        if (IsGatherBird())
        {
            if (StageData.GetInstance().GetGatherType(1) == 4)
            {
                Debug.Log("Stage " + level + " Egg & Cube4 wrong!====");
            }

            if (StageData.GetInstance().GetGatherType(2) == 4)
            {
                Debug.Log("Stage " + level + " Egg & Cube4 wrong!====");
            }

            if (StageData.GetInstance().GetGatherType(3) == 4)
            {
                Debug.Log("Stage " + level + " Egg & Cube4 wrong!====");
            }

            if (StageData.GetInstance().GetGatherType(4) == 4)
            {
                Debug.Log("Stage " + level + " Egg & Cube4 wrong!====");
            }
        }

        // Same slots, but this time checking the value returned by GetGatherTypeEx against 35.
        if (IsGatherBird())
        {
            if (StageData.GetInstance().GetGatherTypeEx(1) == 35)
            {
                Debug.Log("Stage " + level + " Egg Target wrong!====");
            }

            if (StageData.GetInstance().GetGatherTypeEx(2) == 35)
            {
                Debug.Log("Stage " + level + " Egg Target wrong!====");
            }

            if (StageData.GetInstance().GetGatherTypeEx(3) == 35)
            {
                Debug.Log("Stage " + level + " Egg Target wrong!====");
            }

            if (StageData.GetInstance().GetGatherTypeEx(4) == 35)
            {
                Debug.Log("Stage " + level + " Egg Target wrong!====");
            }
        }

        // Only Ex types below 6 are compared. A type must not exceed CubeTypeCount: for example,
        // with CubeTypeCount 4, a type of 5 is logged, and types of 6 or more skip this check.
        if (StageData.GetInstance().GetGatherTypeEx(1) < 6 && StageData.GetInstance().GetGatherTypeEx(1) > CubeTypeCount)
        {
            Debug.Log("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
        }

        if (StageData.GetInstance().GetGatherTypeEx(2) < 6 && StageData.GetInstance().GetGatherTypeEx(2) > CubeTypeCount)
        {
            Debug.Log("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
        }

        if (StageData.GetInstance().GetGatherTypeEx(3) < 6 && StageData.GetInstance().GetGatherTypeEx(3) > CubeTypeCount)
        {
            Debug.Log("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
        }

        if (StageData.GetInstance().GetGatherTypeEx(4) < 6 && StageData.GetInstance().GetGatherTypeEx(4) > CubeTypeCount)
        {
            Debug.Log("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
        }

        // The last checks pass each slot's Ex type to IsValidTarget and log the slot number when
        // it rejects it.
        if (!IsValidTarget(StageData.GetInstance().GetGatherTypeEx(1)))
        {
            Debug.Log("Stage " + level + " target [1] is invalid _+_+_++_+__+");
        }

        if (!IsValidTarget(StageData.GetInstance().GetGatherTypeEx(2)))
        {
            Debug.Log("Stage " + level + " target [2] is invalid _+_+_++_+__+");
        }

        if (!IsValidTarget(StageData.GetInstance().GetGatherTypeEx(3)))
        {
            Debug.Log("Stage " + level + " target [3] is invalid _+_+_++_+__+");
        }

        if (!IsValidTarget(StageData.GetInstance().GetGatherTypeEx(4)))
        {
            Debug.Log("Stage " + level + " target [4] is invalid _+_+_++_+__+");
        }
    }

    public void WriteStageCNToFile()
    {
    }

    public void WriteStageDataToFile()
    {
    }

    public void WriteStageDataSwitchCaseToFile()
    {
    }

    public void ConvertStages()
    {
    }

    public void ConvertStages2BitTo3Bit()
    {
    }

    public void ConvertStages8ColumTo9Colum()
    {
    }

    /// <summary>
    /// force sync o stage level.
    /// </summary>
    /// <param name="t">T.</param>
    public void SyncToStageByFacebook(int t)
    {
        // Writes keys 1 to t: each stage unlocked with score 150 and a star count from
        // Random.Range(1, 3). That integer overload excludes its upper bound, so the star count is
        // 1 or 2.
        for (int i = 0; i < t; ++i)
        {
            PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 0);   //un-locked player pre-saved stages
            PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 150);
            PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), UnityEngine.Random.Range(1, 3));
        }

        // Stage t+1 is also unlocked, but with score and stars at 0, and the highest stage is
        // recorded as t. Keys above t+1 are left as they were. For example, t = 10 unlocks stages
        // 1 to 11.
        PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (t + 1).ToString(), 0);
        PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (t + 1).ToString(), 0);
        PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (t + 1).ToString(), 0);
        PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, t);

        // Save writes the changed PlayerPrefs to storage at once instead of waiting for the
        // application to quit.
        PlayerPrefs.Save();
    }

    public void SetToStageWithoutReset(int t)
    {
        // Keys are 1-based, so this covers stages 1 to t. Stages after t are not touched.
        for (int i = 0; i < t; ++i)
        {
            PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 0);   //un-locked player pre-saved stages
            PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 150);
            PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), UnityEngine.Random.Range(1, 3));
        }

        // Unlike SyncToStageByFacebook, stage t+1 is not written here, so its lock state stays
        // whatever it was.
        PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, t);

        // Sets the first-launch key to 0, the opposite of what ResetAllStages writes.
        PlayerPrefs.SetInt(FIRST_LAUNCH_RECORD_PREFIX, 0);
        PlayerPrefs.Save();

        // Shows a warning window after the values are already saved.
        MessageWindow.GetInstance().ShowWarning("Test stage reset code found!");
    }

    /// <summary>
    /// force got to stage level.
    /// </summary>
    /// <param name="t">T.</param>
    public void SetToStage(int t)
    {
        // Same key range as SetToStageWithoutReset: stages 1 to t are unlocked with score 150
        // and 1 or 2 stars.
        for (int i = 0; i < t; ++i)
        {
            PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 0);   //un-locked player pre-saved stages
            PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 150);
            PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), UnityEngine.Random.Range(1, 3));
        }

        // The highest stage is recorded as t, as in the other two progress writers.
        PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, t);

        // Locks and clears keys t+2 to STAGE_NUM+1, so everything past the next stage, t+1,
        // starts fresh.
        for (int i = (t + 1); i <= MapPanel.STAGE_NUM; ++i)
        {
            PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 1);
            PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 0);
            PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), 0);
        }

        // Sets first-launch to 0. Key t+1 is written by neither loop, so it keeps its previous
        // values.
        PlayerPrefs.SetInt(FIRST_LAUNCH_RECORD_PREFIX, 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reset all stages.
    /// </summary>
    public void ResetAllStages()
    {
        // Writes keys 1 to STAGE_NUM: every stage locked, with score and stars at 0. The
        // highest-stage key is set to 0 on every pass, so one write would give the same result.
        for (int i = 0; i < MapPanel.STAGE_NUM; ++i)
        {
            PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 1);
            PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 0);
            PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), 0);
            PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, 0);
        }

        // Sets first-launch to 1, so the saved state looks like a fresh install.
        PlayerPrefs.SetInt(FIRST_LAUNCH_RECORD_PREFIX, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reloads stage s without updating UserManager's stage. GetStageParams reads that stage in
    /// mode 9, so for mode-9 stages it may see a different stage than s.
    /// </summary>
    public void ReInitStageData(int s)
    {
        _currentStage = s;

        // These values taken from GameEngine are replaced a few lines later by the loaded stage's
        // own dimensions.
        row = GameEngine.GetInstance().row;
        colum = GameEngine.GetInstance().colum;
        wallNum = StageData.GetInstance().GetStageData(_currentStage, ref _stageData, ref _stageDataArrow, ref _stageDataBorder,
            ref _stageDataColor, ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, out _stageMode, out _stageMoves, out _cubeTypeCount);

        _stageOrigMoves = _stageMoves;

        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();

        GetStageParams();
    }

    /// <summary>
    /// Gets the left gap.
    /// </summary>
    /// <returns>The left gap.</returns>
    public int GetLeftGap()
    {
        // Counts how many columns, starting at y = 0, contain only wall or hole cells. It returns
        // as soon as it finds a column with any other cell. For example, with columns 0 and 1
        // fully walled and column 2 holding a playable cell, it returns 2. A grid with no open
        // cell at all returns the full colum count.
        int g = 0;

        for (int y = 0; y < GameEngine.GetInstance().colum; y++)
        {
            for (int x = 0; x < GameEngine.GetInstance().row; x++)
            {
                if (!BackgroundWallSingle(x, y))
                {
                    return g;
                }
            }
            // Reached only when every cell in column y passed the wall test.
            g++;
        }

        return g;
    }

    /// <summary>
    /// Gets the right gap.
    /// </summary>
    /// <returns>The right gap.</returns>
    public int GetRightGap()
    {
        // Mirrors GetLeftGap from the last column backward. It uses BackgroundWallSingleEx, which
        // accepts only plain WALL cells, so cloud walls and holes end the count here even though
        // they count as empty in the other three gap methods.
        int g = 0;

        for (int y = GameEngine.GetInstance().colum - 1; y >= 0; y--)
        {
            for (int x = 0; x < GameEngine.GetInstance().row; x++)
            {
                if (!BackgroundWallSingleEx(x, y))
                {
                    return g;
                }
            }
            g++;
        }

        return g;
    }

    /// <summary>
    /// Gets the top gap.
    /// </summary>
    /// <returns>The top gap.</returns>
    public int GetTopGap()
    {
        // Treats the highest x index as the top: it counts full wall or hole rows from x = row - 1
        // downward.
        int g = 0;

        for (int x = GameEngine.GetInstance().row - 1; x >= 0; x--)
        {
            for (int y = 0; y < GameEngine.GetInstance().colum; y++)
            {
                if (!BackgroundWallSingle(x, y))
                {
                    return g;
                }
            }
            g++;
        }
        return g;
    }

    /// <summary>
    /// Gets the bottom gap.
    /// </summary>
    /// <returns>The bottom gap.</returns>
    public int GetBottomGap()
    {
        // Counts full wall or hole rows from x = 0 upward, which this code treats as the bottom
        // edge.
        int g = 0;

        for (int x = 0; x < GameEngine.GetInstance().row; x++)
        {
            for (int y = 0; y < GameEngine.GetInstance().colum; y++)
            {
                if (!BackgroundWallSingle(x, y))
                {
                    return g;
                }
            }
            g++;
        }
        return g;
    }

    /// <summary>
    /// Gets the actural colum number.
    /// </summary>
    /// <returns>The actural colum number.</returns>
    public int GetActuralColumNum()
    {
        // Passes the call straight through to StageData.
        return StageData.GetInstance().GetActuralColumNum();
    }

    /// <summary>
    /// Gets the actural row number.
    /// </summary>
    /// <returns>The actural row number.</returns>
    public int GetActuralRowNum()
    {
        return StageData.GetInstance().GetActuralRowNum();
    }

    //---------------------------- public methods change below -----------------------------------

    //1.2
    public void GotoStage(int stage)
    {
        // Sets _currentStage and UserManager's stage before loading, so GetStageParams sees the
        // new stage number. That matters for the stage-41 case in mode 9.
        row = GameEngine.GetInstance().row;
        colum = GameEngine.GetInstance().colum;
        _currentStage = stage;
        UserManager.GetInstance().Stage = _currentStage;
        wallNum = StageData.GetInstance().GetStageData(_currentStage, ref _stageData, ref _stageDataArrow, ref _stageDataBorder,
            ref _stageDataColor, ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, out _stageMode, out _stageMoves, out _cubeTypeCount);

        _stageOrigMoves = _stageMoves;

        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();

        GetStageParams();
    }

    //1.3
    public void GotoNextStage()
    {
        // Advances the stage by one and then loads it exactly as GotoStage does.
        _currentStage++;
        row = GameEngine.GetInstance().row;
        colum = GameEngine.GetInstance().colum;
        UserManager.GetInstance().Stage = _currentStage;
        wallNum = StageData.GetInstance().GetStageData(_currentStage, ref _stageData, ref _stageDataArrow, ref _stageDataBorder,
            ref _stageDataColor, ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, out _stageMode, out _stageMoves, out _cubeTypeCount);

        _stageOrigMoves = _stageMoves;

        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();

        GetStageParams();
    }

    public int GetToppestRow()
    {
        // These three getters pass straight through to StageData.
        return StageData.GetInstance().GetToppestRow();
    }

    public int GetBottomRow()
    {
        return StageData.GetInstance().GetBottomRow();
    }

    public int GetBottomRow(int colIndex)
    {
        return StageData.GetInstance().GetBottomRow(colIndex);
    }

    public int GetCaseTarget()
    {
        return StageData.GetInstance().GetStageCaseTarget();
    }

    /// <summary>
    /// Reads the four gather slots from StageData and returns true on the first slot whose type is
    /// PIG.
    /// </summary>
    public bool IsGatherPig()
    {
        if (StageData.GetInstance().GetGatherType(1) == GameCube.PIG)
            return true;
        if (StageData.GetInstance().GetGatherType(2) == GameCube.PIG)
            return true;
        if (StageData.GetInstance().GetGatherType(3) == GameCube.PIG)
            return true;
        if (StageData.GetInstance().GetGatherType(4) == GameCube.PIG)
            return true;
        return false;
    }

    /// <summary>
    /// Reads the target score and full score for every mode before the switch. After that, only the
    /// fields of the branch that runs are reset or filled. Fields belonging to other modes keep
    /// whatever the previous stage left in them, and modes not listed change nothing else.
    /// </summary>
    public void GetStageParams()
    {
        StageData.GetInstance().GetStageTargetScore(out _targetScore, out _fullScore);

        switch (_stageMode)
        {
            case 1:
                // Mode 1 repeats the read made above the switch, so the values come out the same.
                StageData.GetInstance().GetStageTargetScore(out _targetScore, out _fullScore);
                break;

            case 3:
                _gatherNum1 = 0;
                _gatherNum2 = 0;
                _gatherNum3 = 0;
                _gatherNum4 = 0;
                StageData.GetInstance().GetStageGatherTarget(out _gatherTarget1, out _gatherTarget2, out _gatherTarget3, out _gatherTarget4);


                // A slot counts as enabled only when its target is positive. A target of 0 or
                // below turns the slot off.
                if (_gatherTarget1 > 0)
                {
                    _gatherTarget1Enabel = true;
                }
                else
                {
                    _gatherTarget1Enabel = false;
                }

                if (_gatherTarget2 > 0)
                {
                    _gatherTarget2Enabel = true;
                }
                else
                {
                    _gatherTarget2Enabel = false;
                }

                if (_gatherTarget3 > 0)
                {
                    _gatherTarget3Enabel = true;
                }
                else
                {
                    _gatherTarget3Enabel = false;
                }

                if (_gatherTarget4 > 0)
                {
                    _gatherTarget4Enabel = true;
                }
                else
                {
                    _gatherTarget4Enabel = false;
                }

                _targetEnemyNum = StageData.GetInstance().GetEnemyTarget();
                _rescueNum = 0;
                // The gather mode also loads the enemy and rescue targets. The four rescue credits
                // come back through out parameters.
                _targetRescueNum = StageData.GetInstance().GetRescueTarget(out _rescueCredit1, out _rescueCredit2, out _rescueCredit3, out _rescueCredit4);

                // If several slots are PIG, each one overwrites _targetPigNum, so the
                // highest-numbered PIG slot decides the pig target.
                if (IsGatherPig())
                {
                    if (StageData.GetInstance().GetGatherType(1) == GameCube.PIG)
                    {
                        _pigNum = 0;
                        _targetPigNum = GetGatherTarget(1);
                    }
                    if (StageData.GetInstance().GetGatherType(2) == GameCube.PIG)
                    {
                        _pigNum = 0;
                        _targetPigNum = GetGatherTarget(2);
                    }
                    if (StageData.GetInstance().GetGatherType(3) == GameCube.PIG)
                    {
                        _pigNum = 0;
                        _targetPigNum = GetGatherTarget(3);
                    }
                    if (StageData.GetInstance().GetGatherType(4) == GameCube.PIG)
                    {
                        _pigNum = 0;
                        _targetPigNum = GetGatherTarget(4);
                    }
                }

                break;

            case 13:
                // The boss mode resets the hit counter and loads the boss target and the three
                // boss cube types. The boss helpers below use these values.
                _bossCubeNum = 0;
                _bossTarget = StageData.GetInstance().GetBossTarget();
                _bossCubeType1 = StageData.GetInstance().GetBossCubeType(1);
                _bossCubeType2 = StageData.GetInstance().GetBossCubeType(2);
                _bossCubeType3 = StageData.GetInstance().GetBossCubeType(3);
                break;

            case 4:
                _diamondNum = 0;
                _targetDiamondNum = StageData.GetInstance().GetDiamondTarget();
                break;

            case 5:
                // Unlike the other counting modes, this branch loads only the mushroom target and
                // resets no counter.
                _targetMushroomNum = StageData.GetInstance().GetMushroomTarget();
                break;

            case 7:
                _targetEnemyNum = StageData.GetInstance().GetEnemyTarget();
                break;

            case 10:
                _eggNum = 0;
                _targetEggNum = StageData.GetInstance().GetEggTarget();
                break;

            case 11:
                _flowerNum = 0;
                _targetFlowerNum = StageData.GetInstance().GetFlowerTarget();
                break;

            case 12:
                _pigNum = 0;
                _targetPigNum = StageData.GetInstance().GetPigTarget();
                break;

            case 6:
            case 8:
                _rescueNum = 0;
                // Modes 6 and 8 share this branch and load the same rescue target and credits as
                // the gather mode.
                _targetRescueNum = StageData.GetInstance().GetRescueTarget(out _rescueCredit1, out _rescueCredit2, out _rescueCredit3, out _rescueCredit4);
                break;

            case 9:
                // Both arrays are recreated with seven entries on every call, so nothing from an
                // earlier stage carries over.
                _colorSeqCount = 0;
                _colorSeq = new int[7] { 0, 0, 0, 0, 0, 0, 0 };
                _colorSeqCubeType = new int[7] { 0, 0, 0, 0, 0, 0, 0 };
                _targetColorSeqCount = StageData.GetInstance().GetColorSeq();
                // Random.Range with int bounds excludes the upper bound, so each entry falls
                // between 1 and _cubeTypeCount inclusive. For example, a count of 5 gives values
                // from 1 to 5.
                for (int i = 0; i < 7; i++)
                    _colorSeqCubeType[i] = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
                // fix demo stage
                if (UserManager.GetInstance().Stage == 41)
                {
                    // For stage 41, these values replace the random picks for the first three
                    // entries. The other four stay random.
                    _colorSeqCubeType[0] = 3;
                    _colorSeqCubeType[1] = 2;
                    _colorSeqCubeType[2] = 1;
                }
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// If one cube's type in the gather target.
    /// </summary>
    /// <returns><c>true</c>, if cube type in gather was ised, <c>false</c> otherwise.</returns>
    public bool IsCubeTypeInGather(int cType)
    {
        // Compares against GameEngine's four gather types and returns true at the first match.
        if (cType == GameEngine.GetInstance().GetGatherType(1))
        {
            return true;
        }
        if (cType == GameEngine.GetInstance().GetGatherType(2))
        {
            return true;
        }
        if (cType == GameEngine.GetInstance().GetGatherType(3))
        {
            return true;
        }
        if (cType == GameEngine.GetInstance().GetGatherType(4))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// If one cube's type in the boss cube types.
    /// </summary>
    /// <returns><c>true</c>, if cube type is used by the boss, <c>false</c> otherwise.</returns>
    public bool IsCubeTypeForBoss(int cType)
    {
        // The three boss types are only set in GetStageParams when the mode is 13. In other modes
        // they hold values from earlier.
        if (cType == _bossCubeType1)
        {
            return true;
        }
        if (cType == _bossCubeType2)
        {
            return true;
        }
        if (cType == _bossCubeType3)
        {
            return true;
        }

        return false;
    }

    public string GetBossLifeString()
    {
        // The remaining life is clamped at 0. For example, BossTarget 20 with 25 hits shows
        // "0/20", and 5 hits shows "15/20".
        int temp = BossTarget - _bossCubeNum;
        if (temp < 0)
        {
            temp = 0;
        }

        return temp.ToString() + "/" + BossTarget;
    }

    /// <summary>
    /// Returns 100 before any hit and 0 once hits reach BossTarget. Between those, it returns the
    /// whole-number percent left, but never less than 1. For example, target 20 with 5 hits gives
    /// 75, while target 200 with 199 hits computes 0 and returns 1. The division only runs when
    /// hits are between 0 and BossTarget, so the divisor is never zero.
    /// </summary>
    public int GetBossLifePercent()
    {
        if (_bossCubeNum <= 0)
        {
            return 100;
        }

        if (_bossCubeNum >= BossTarget)
        {
            return 0;
        }

        int temp = (BossTarget - _bossCubeNum) * 100 / BossTarget;
        if (temp <= 0)
        {
            temp = 1;
        }

        return temp;
    }

    public int GetBossCubeNum()
    {
        return _bossCubeNum;
    }

    public int GetBossTarget()
    {
        return BossTarget;
    }

    public bool BossCubeEnable(int index)
    {
        // A boss cube slot counts as enabled only if its type is between 1 and 7. An index other
        // than 1 to 3 returns false.
        switch (index)
        {
            case 1:
                if (_bossCubeType1 >= 1 && _bossCubeType1 <= 7)
                {
                    return true;
                }
                break;
            case 2:
                if (_bossCubeType2 >= 1 && _bossCubeType2 <= 7)
                {
                    return true;
                }
                break;
            case 3:
                if (_bossCubeType3 >= 1 && _bossCubeType3 <= 7)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    public int GetBossCubeType(int index)
    {
        // Any index that is not 1 or 2, including 0 or negative values, returns the third boss
        // type.
        if (index == 1)
        {
            return _bossCubeType1;
        }
        else if (index == 2)
        {
            return _bossCubeType2;
        }
        else
        {
            return _bossCubeType3;
        }
    }

    /// <summary>
    /// The number of wall cells of the loaded stage.
    /// </summary>
    public int WallBlockNum
    {
        // Returns the count produced by the most recent GetStageData call in any loader.
        get
        {
            return wallNum;
        }
    }

    public int CurrentStage
    {
        get
        {
            return _currentStage;
        }
    }

    //09.21
    public bool BackgroundSun(int x, int y)
    {
        // Every cell predicate checks x against row and y against colum first, so callers can
        // probe neighbours past the edge and get false instead of an index error.
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return (_stageData[x, y] == GameCube.SUN);
    }

    //11.12
    public bool BackgroundKey(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return (_stageData[x, y] == GameCube.KEY);
    }

    //11.12-KT
    public bool BackgroundKeyCloudChain1(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return (_stageData[x, y] == GameCube.KEY_CLOUD_CHAIN1);
    }

    //11.12-KT
    public bool BackgroundKeyCloudChain2(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        // Unlike its neighbours, this predicate compares against the literal 94 rather than a
        // GameCube constant.
        return (_stageData[x, y] == 94);
    }

    //11.12-KT
    public bool BackgroundKeyCloudChain3(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return (_stageData[x, y] == GameCube.KEY_CLOUD_CHAIN3);
    }

    //-----------------------------------------------------------
    //10.13
    public bool BackgroundWallSingleEx(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        // Matches only plain WALL cells. GetRightGap relies on this narrower test.
        return (_stageData[x, y] == GameCube.WALL);
    }

    //10.13
    public bool BackgroundWallSingle(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        // Holes are checked before the cell value, so any cell BackgroundHoleAll accepts counts as
        // a wall, whatever its stored type.
        if (BackgroundHoleAll(x, y))
        {
            return true;
        }

        // Cloud walls count as walls here, along with plain walls.
        return (_stageData[x, y] == GameCube.WALL
            || _stageData[x, y] == GameCube.CLOUD_WALL
            );
    }
}
