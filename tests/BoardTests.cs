/*
 * Plays stages through the inherited helpers (Play, Cube, Engine, Stages, Field, Call, Find, log)
 * and advances time with EngineLoop.RunFrames. The tests check which cells hold which cubes, how
 * the view window slides on a tall board, the elivator counter and hammer mode, bullets, the hint,
 * reshuffling, clearing runs of three, and the conversion of extra pigs and a lone two-light into
 * colours.
 */
using UnityEngine;
using Xunit;

public class BoardTests : SceneTest
{
	/// <summary>
	/// T is only known to be a Component, so SetTargetCube is found and called by reflection; the
	/// script's Start and Update run on later frames.
	/// </summary>
	static GameObject Bullet<T>(GameCube target) where T : Component, new()
	{
		GameObject bullet = new GameObject("Bullet");
		bullet.AddComponent<UISprite>();
		T script = bullet.AddComponent<T>();
		typeof(T).GetMethod("SetTargetCube").Invoke(script, new object[] { target });
		return bullet;
	}

	[Fact]
	public void ARoundHoldsACubeInEveryPlayableCell()
	{
		Play(2);

		// Stage 2 is 14 rows by 9 columns, with a cube in every cell.
		for (int x = 0; x < 14; x++)
			for (int y = 0; y < 9; y++)
				Assert.NotNull(Cube(x, y));
		Assert.True(Engine.IsCubePiggy(6, 6));
		Assert.True(Engine.IsCubeUFO(1, 4));
		Assert.False(Engine.IsCubeUFO(1, 5));
		// Row 14 lies off this board, so the check answers false.
		Assert.False(Engine.IsCubeUFO(14, 4));
		Assert.Equal(1, Engine.CubePiggyNum());
		Assert.Equal(0, Engine.CubeEnemyNum());
		Assert.Equal(0, Engine.CubeSpreadIceNum());

		Play(3);
		Assert.Null(Cube(0, 0));
		Assert.Null(Cube(1, 6));
		Assert.True(Engine.IsCubeCloudWall(0, 1));
		Assert.Equal(5, Cube(1, 3).GetCubeType());

		Play(41);
		Assert.True(Engine.IsCubeKey(4, 1));
		Assert.True(Engine.IsCubeKey(4, 7) && Engine.IsCubeChained(4, 7));
		Assert.True(Engine.IsCubeChainedSingle(4, 3));
		Assert.False(Engine.IsCubeChainedSingle(4, 5));
	}

	[Fact]
	public void AShortBoardIsReadyAtOnce()
	{
		Play(1);
		// A single frame is enough for Start to finish setting up a board this short.
		EngineLoop.RunFrames(1);

		Assert.True((bool)Field(Engine, "gameInitFinished"));
		Assert.False(Engine.IsViewWindowMoving());
		Assert.Equal(0, Engine.CurrentWindowStartRow);
		Assert.Equal(9, Engine.CurrentTopRow);
	}

	[Fact]
	public void ATallBoardSlidesToItsTopRowsThenFollowsTheTopmostGoal()
	{
		Play(2);
		EngineLoop.RunFrames(1);
		// The window starts at row 4 and the board is not ready until it stops sliding.
		Assert.Equal(4, Engine.CurrentWindowStartRow);
		Assert.True(Engine.IsViewWindowMoving());
		Assert.False((bool)Field(Engine, "gameInitFinished"));

		EngineLoop.RunFrames(40);
		Assert.False(Engine.IsViewWindowMoving());
		Assert.True((bool)Field(Engine, "gameInitFinished"));
		// At 80 units per row, start row 4 puts the panel at -320; start row 1 later gives -80,
		// with clip y 80 + 400.
		Assert.Equal(-320, Find<UIPanel>("GamePanel").transform.localPosition.y);
		Assert.Equal(14, Engine.CurrentTopRow);

		// The top sun turns golden: the next goals are the sun and the pig of row 6.
		Cube(13, 4).DestroyMeByPower(false);
		// Clearing a cube from a sun cell turns the cell golden, which moves the next goal lower.
		Assert.True(Stages.BackgroundGolden(13, 4));
		EngineLoop.RunFrames(40);
		Assert.Equal(1, Engine.CurrentWindowStartRow);
		Assert.Equal(-80, Find<UIPanel>("GamePanel").transform.localPosition.y);
		Assert.Equal(80 + 400, Find<UIPanel>("GamePanel").clipRange.y);
	}

	[Fact]
	public void ElivatorsAreCountedAndHammerModeEnds()
	{
		// Two births need two ends before the count reaches zero.
		Engine.NotifyElivatorBirth();
		Engine.NotifyElivatorBirth();
		Engine.NotifyElivatorEnd();
		Assert.True(Engine.IsElivatorFlying());
		Engine.NotifyElivatorEnd();
		Assert.False(Engine.IsElivatorFlying());

		// Leaving hammer mode resets both coordinates to -1 and moves the hammer to y 2000.
		Engine.ChuiMode = true;
		Engine.ChuiX = 3;
		Engine.ChuiY = 4;
		Engine.ChuiMode = false;
		Assert.Equal(-1, Engine.ChuiX);
		Assert.Equal(-1, Engine.ChuiY);
		Assert.Equal(2000, ChuiScript.GetInstance().transform.localPosition.y);
	}

	[Fact]
	public void BulletsFlyToTheirTargetAndChangeIt()
	{
		Play(1);
		GameCube ball = Cube(4, 4), eggy = Cube(4, 5), fire = Cube(4, 6), honey = Cube(4, 7), power = Cube(5, 5);
		power.ChangeCubeType(GameCube.POWER);
		GameObject ballBullet = Bullet<BallBulletScript>(ball);
		Bullet<BallBulletScript>(power);
		Bullet<EggyBulletScript>(eggy);
		Bullet<FireBulletScript>(fire);
		Bullet<HoneyBulletScript>(honey);
		// Bullet does not touch these counters, so they are set by hand; each landed bullet brings
		// its counter down to 0.
		Engine.FlyingBeansNum = 4;
		Engine.FlyingHoneyNum = 1;

		// At 1/60 s per frame, the bullet reaches its x by frame 59 but changes the cube only on
		// frame 60.
		EngineLoop.RunFrames(59);
		Assert.Equal(Engine.GetCubePosition(4, 4).x, ballBullet.transform.localPosition.x, 3);
		Assert.False(Engine.IsCubeBall(4, 4));
		EngineLoop.RunFrames(1);

		Assert.True(ballBullet == null);
		Assert.True(Engine.IsCubeBall(4, 4));
		Assert.Equal(1, ball.OutputNum);
		// A bullet aimed at a POWER cube leaves it POWER.
		Assert.Equal(GameCube.POWER, power.GetCubeType());
		Assert.True(Engine.IsCubeEggy(4, 5));
		// The fire bullet destroys its target, leaves the cell empty and logs the burst.
		Assert.True(fire == null);
		Assert.Null(Cube(4, 6));
		Assert.Contains("DisplayFireBurst", log.ToString());
		Assert.True(Engine.IsCubeChained(4, 7));
		Assert.Equal(0, Engine.FlyingBeansNum);
		Assert.Equal(0, Engine.FlyingHoneyNum);
	}

	[Fact]
	public void ABulletWhoseTargetIsDestroyedMidFlightIsDropped()
	{
		Play(1);
		GameCube target = Cube(4, 4);
		GameObject bullet = Bullet<EggyBulletScript>(target);
		Engine.FlyingBeansNum = 1;

		// The target dies halfway through the flight; on the next frame the bullet is dropped and
		// the counter falls to 0.
		EngineLoop.RunFrames(30);
		target.DestroyMeByPower(false);
		EngineLoop.RunFrames(1);

		Assert.True(bullet == null);
		Assert.Equal(0, Engine.FlyingBeansNum);
	}

	[Fact]
	public void TheHintLoopsFromCellToCellUntilHidden()
	{
		Play(1);
		GameHint hint = GameHint.GetInstance();
		// The hint starts on the first cell and reaches the second after 54 frames; 54 frames
		// after that it is back on the first.
		hint.Show(new[] { 0, 1, 0, 2, 1, 2 });
		Assert.Equal(Engine.GetCubePosition(0, 1), hint.transform.localPosition);

		EngineLoop.RunFrames(54);
		Assert.Equal(Engine.GetCubePosition(0, 2), hint.transform.localPosition);
		EngineLoop.RunFrames(53);
		Assert.InRange(hint.transform.localPosition.y, 118f, 120f);
		EngineLoop.RunFrames(1);
		Assert.Equal(Engine.GetCubePosition(0, 1), hint.transform.localPosition);

		hint.Hide();
		EngineLoop.RunFrames(120);
		Assert.Equal(0f, hint.gameObject.GetComponent<UISprite>().alpha);
		Assert.Null(hint.gameObject.GetComponent<iTween>());
	}

	[Fact]
	public void ABoardWithNoSwapIsReshuffled()
	{
		Play(3);
		// Stage 3 starts with no possible swap; within 12 frames the board is reshuffled, with the
		// cloud wall still in place.
		Assert.False((bool)Call(Engine, "CanSwitch"));

		EngineLoop.RunFrames(12);

		Assert.True((bool)Call(Engine, "CanSwitch"));
		Assert.True(Engine.IsCubeCloudWall(0, 1));
	}

	[Fact]
	public void RunsOfThreeAreClearedAndTheBoardRefilled()
	{
		Play(2);
		// Each change is reported to the engine so that its records match the cubes.
		for (int y = 3; y <= 5; y++)
		{
			Cube(13, y).ChangeCubeType(2);
			Engine.NotifyCubeTypeChanged(13, y, 2, Cube(13, y));
		}
		GameCube old = Cube(13, 4);

		Engine.CheckDisappearAll();

		// The run is cleared, the sun cell turns golden, and the refill does not re-form the same
		// run.
		Assert.True(old == null);
		Assert.NotNull(Cube(13, 4));
		Assert.True(Stages.BackgroundGolden(13, 4));
		Assert.False(Cube(13, 3).GetCubeType() == 2 && Cube(13, 4).GetCubeType() == 2 && Cube(13, 5).GetCubeType() == 2);
	}

	[Fact]
	public void ExtraPigsAndASingleTwoLightTurnIntoColours()
	{
		Play(2);
		GameCube pig = Cube(0, 0), light = Cube(0, 8);
		pig.ChangeCubeType(GameCube.PIG);
		Engine.NotifyCubeTypeChanged(0, 0, GameCube.PIG, pig);
		light.ChangeCubeType(GameCube.TWO_LIGHT);
		Engine.NotifyCubeTypeChanged(0, 8, GameCube.TWO_LIGHT, light);

		// The added pig is turned back into a colour, leaving one pig, and the lone two-light
		// becomes a colour.
		Engine.CheckPigDuplicate();
		Engine.CheckTwoLight();

		Assert.Equal(1, Engine.CubePiggyNum());
		Assert.False(Engine.IsCubeTwoLight(0, 8));
		Assert.True(GameCube.IsColorType(light.GetCubeType()));
	}
}
