/*
 * Checks StageManager and StageData against the stage table. Loading a stage sets board size,
 * mode, moves, targets and boss values, while an absent stage is logged and left empty. Stage data
 * comes out as copies, progress records go to PlayerPrefs, and board-geometry and background
 * queries answer from the loaded stage. Non-public fields are read and set through the base
 * class's reflection helpers.
 */
using UnityEngine;
using Xunit;

public class StageTests : SceneTest
{
	[Fact]
	public void GotoStageLoadsTheGatherStageWithItsTargets()
	{
		Stages.GotoStage(2);

		// Stage 2 is a 14x9 stage with 30 moves and five cube types.
		Assert.Equal(3, Stages.StageMode);
		Assert.Equal(14, Engine.row);
		Assert.Equal(9, Engine.colum);
		Assert.Equal(30, Field(Stages, "_stageMoves"));
		Assert.Equal(5, Stages.CubeTypeCount);
		Assert.Equal(1000, Stages.TargetScore);
		Assert.Equal(2, UserManager.GetInstance().Stage);
		// Gather targets are indexed 1 to 4, and a target of 0 is reported as not enabled.
		Assert.Equal(new[] { 1, 1, 2, 0 }, new[] { Stages.GetGatherTarget(1), Stages.GetGatherTarget(2), Stages.GetGatherTarget(3), Stages.GetGatherTarget(4) });
		Assert.True(Stages.GetGatherTargetEnable(3));
		Assert.False(Stages.GetGatherTargetEnable(4));
		Assert.Equal(1, Field(Stages, "_targetPigNum"));
		Assert.True(Stages.IsGatherPig());
		Assert.True(Stages.IsCubeTypeInGather(GameCube.UFO));
		Assert.False(Stages.IsCubeTypeInGather(GameCube.COINS));
	}

	[Fact]
	public void GotoNextStageLoadsTheBossStage()
	{
		Stages.GotoStage(2);
		Stages.GotoNextStage();

		Assert.Equal(3, Stages.CurrentStage);
		Assert.Equal(3, UserManager.GetInstance().Stage);
		Assert.Equal(13, Stages.StageMode);
		Assert.Equal(150, Stages.BossTarget);
		Assert.Equal(6, Engine.row);
		Assert.Equal(7, Engine.colum);
	}

	[Fact]
	public void Stage41StartsItsColourSequenceWith3_2_1()
	{
		// ReInitStageData is called directly after setting the user's stage, without going through
		// GotoStage.
		UserManager.GetInstance().Stage = 41;
		Stages.ReInitStageData(41);

		Assert.Equal(9, Stages.StageMode);
		Assert.Equal(10, Field(Stages, "_targetColorSeqCount"));
		int[] seq = (int[])Field(Stages, "_colorSeqCubeType");
		// seq[..3] copies the first three entries, and every entry must be a cube type from 1 to
		// 5.
		Assert.Equal(new[] { 3, 2, 1 }, seq[..3]);
		Assert.All(seq, c => Assert.InRange(c, 1, 5));
	}

	[Fact]
	public void AStageAbsentFromTheTableIsLoggedAndEmpty()
	{
		// An unknown stage leaves a zero-row board and no walls instead of throwing.
		Stages.GotoStage(999);

		Assert.Contains("Stage 999 is not in the stage table.", log.ToString());
		Assert.Equal(0, Engine.row);
		Assert.Equal(0, Stages.WallBlockNum);
	}

	[Fact]
	public void GetStageDataHandsOutCopies()
	{
		int[,] data = null, arrow = null, border = null, color = null, volution = null, sand = null, mud = null;
		StageData.GetInstance().GetStageData(2, ref data, ref arrow, ref border, ref color, ref volution, ref sand, ref mud, out _, out _, out _);
		// The returned arrays are changed on purpose, so the second call must hand out fresh
		// arrays from the table.
		data[13, 4] = 0;
		sand[0, 0] = 5;
		mud[1, 1] = 5;

		int walls = StageData.GetInstance().GetStageData(2, ref data, ref arrow, ref border, ref color, ref volution, ref sand, ref mud, out _, out _, out _);
		Assert.Equal(0, walls);
		Assert.Equal(GameCube.SUN, data[13, 4]);
		Assert.Equal(0, sand[0, 0]);
		Assert.Equal(0, mud[1, 1]);
		// The mud layer has the board's 14x9 size, and stage 2 has no walls.
		Assert.Equal(new[] { 14, 9 }, new[] { mud.GetLength(0), mud.GetLength(1) });
	}

	[Fact]
	public void StageRecordsAreWrittenAndReadBack()
	{
		Stages.SyncToStageByFacebook(5);
		Assert.Equal(5, StageManager.HighestStage);
		Assert.Equal(150, PlayerPrefs.GetInt(StageManager.SCORE_RECORD_PREFIX + 5));
		Assert.InRange(PlayerPrefs.GetInt(StageManager.STAR_RECORD_PREFIX + 5), 1, 2);
		// A default of 1 makes the check fail if the stage 6 lock record was never written.
		Assert.Equal(0, PlayerPrefs.GetInt(StageManager.LOCK_RECORD_PREFIX + 6, 1));
		Assert.Equal(0, PlayerPrefs.GetInt(StageManager.STAR_RECORD_PREFIX + 6));

		Stages.SetToStage(2);
		Assert.Equal(2, StageManager.HighestStage);
		// Going back to stage 2 relocks stage 4 and clears the first-launch record, which is again
		// read with a default of 1.
		Assert.Equal(1, PlayerPrefs.GetInt(StageManager.LOCK_RECORD_PREFIX + 4));
		Assert.Equal(0, PlayerPrefs.GetInt(StageManager.FIRST_LAUNCH_RECORD_PREFIX, 1));

		Stages.SetToStageWithoutReset(7);
		Assert.Equal(7, StageManager.HighestStage);
		// SetToStageWithoutReset also shows a message on the message window.
		Assert.Equal("Test stage reset code found!", MessageWindow.GetInstance().textLabel.text);
		Assert.True(MessageWindow.GetInstance().gameObject.activeSelf);

		Stages.ResetAllStages();
		Assert.Equal(0, StageManager.HighestStage);
		// Reset relocks from stage 1 and restores the first-launch record.
		Assert.Equal(1, PlayerPrefs.GetInt(StageManager.LOCK_RECORD_PREFIX + 1));
		Assert.Equal(1, PlayerPrefs.GetInt(StageManager.FIRST_LAUNCH_RECORD_PREFIX));
	}

	[Fact]
	public void BoardGeometryCountsWallsHolesAndClouds()
	{
		Stages.GotoStage(3);

		// Stage 3 has 16 wall cells, and its playable area is 4 rows by 5 columns inside one-cell
		// gaps on the left, top and bottom.
		Assert.Equal(16, Stages.WallBlockNum);
		Assert.Equal(1, Stages.GetLeftGap());
		Assert.Equal(0, Stages.GetRightGap());	// holes end the right gap
		Assert.Equal(1, Stages.GetTopGap());
		Assert.Equal(1, Stages.GetBottomGap());	// clouds count as wall
		Assert.Equal(4, Stages.GetActuralRowNum());
		Assert.Equal(5, Stages.GetActuralColumNum());
		Assert.Equal(4, Stages.GetToppestRow());
		Assert.Equal(1, Stages.GetBottomRow());
		Assert.Equal(6, Stages.GetBottomRow(0));
		Assert.Equal(0, Stages.GetCaseTarget());
		// Cell (2,6) is a single wall and a full hole but not the Ex kind of wall, and an
		// out-of-range cell answers false instead of throwing.
		Assert.True(Stages.BackgroundWallSingle(2, 6));
		Assert.False(Stages.BackgroundWallSingleEx(2, 6));
		Assert.True(Stages.BackgroundHoleAll(2, 6));
		Assert.False(Stages.BackgroundWallSingle(-1, 0));
		Assert.False(Stages.CheckHaveIslandBlock());
	}

	[Fact]
	public void BackgroundCellsAnswerFromTheLoadedStage()
	{
		Stages.GotoStage(41);
		Assert.True(Stages.BackgroundKey(4, 1));
		// Key and cloud-chain cells alternate along row 4; (4,3) is a chain cell, so the key query
		// rejects it.
		Assert.True(Stages.BackgroundKeyCloudChain1(4, 3));
		Assert.True(Stages.BackgroundKeyCloudChain2(4, 5));
		Assert.True(Stages.BackgroundKeyCloudChain3(4, 7));
		Assert.False(Stages.BackgroundKey(4, 3));

		Stages.GotoStage(2);
		// Cell (13,4) is the same sun used in the copy check above.
		Assert.True(Stages.BackgroundSun(13, 4));
		Assert.False(Stages.BackgroundSun(13, 9));
		Assert.True(Stages.BackgroundMudAll(2, 3));
		Assert.False(Stages.BackgroundFrameSandAll(2, 3));
	}

	[Fact]
	public void BossQuestionsFollowTheBossCubes()
	{
		Stages.GotoStage(3);

		// Stage 3 uses cube type 4 for its boss and has boss slot 2 enabled, and an out-of-range
		// slot gives type 0.
		Assert.True(Stages.IsCubeTypeForBoss(4));
		Assert.False(Stages.IsCubeTypeForBoss(5));
		Assert.True(Stages.BossCubeEnable(2));
		Assert.False(Stages.BossCubeEnable(3));
		Assert.Equal(0, Stages.GetBossCubeType(-1));
		Assert.Equal("150/150", Stages.GetBossLifeString());
		Assert.Equal(100, Stages.GetBossLifePercent());

		// With 149 of 150 destroyed, one remains, which is 0.67 percent, yet the percentage reads
		// 1 rather than 0.
		SetField(Stages, "_bossCubeNum", 149);
		Assert.Equal(1, Stages.GetBossLifePercent());
		// Going past 150 clamps to 0 remaining rather than a negative count.
		SetField(Stages, "_bossCubeNum", 200);
		Assert.Equal("0/150", Stages.GetBossLifeString());
		Assert.Equal(0, Stages.GetBossLifePercent());
	}
}
