/*
 * Keeps a vertically scrolling board view placed over the rows that still hold goals. A board
 * taller than ten rows shows ten rows at a time, starting at _currentWindowStartRow.
 * CheckViewWindowMoving finds the highest-index row that still holds a target and asks
 * MoveViewWindowTo for a lower start row when that row falls below the window. MoveViewWindowTo
 * only records the target row and sets _viewWindowSlipping with a starting speed. SetViewWindowByY
 * does the panel shifting and clipping. At startup a tall board first slides to its last ten rows,
 * while a board of ten or fewer rows finishes startup at once.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour {

	// 检查窗口的移动
	public void CheckViewWindowMoving() {
		// Returns without scanning while a slide is in progress, so no new target is chosen
		// partway through a slide.
		if (IsViewWindowMoving())
			return;
		// needRow is scratch space. moveWindowWatingForRow keeps the largest candidate start row
		// found across all goal kinds and starts at 0.
		int needRow = 0;
		int moveWindowWatingForRow = 0;

		// Only stage mode 3 moves the window; mode 13 and every other mode leave it as it is.
		switch (StageManager.GetInstance().StageMode)
		{
		case 3:{ //mode_vertical
				// Each scan walks rows from the last index toward 0, so its first hit is the
				// highest-index row holding that goal. The candidate start row is that row minus
				// 5, clamped at 0, and the largest candidate across all scans wins. For example, a
				// golden target at row 12 gives 7, and one at row 3 gives 0.
				for (int r = row - 1; r >= 0; r--)
				{
					for (int c = 0; c < colum; c++)
					{
						if (StageData.GetInstance().IsBlockNeedToGolden(r, c)
						    && !StageManager.GetInstance().BackgroundGolden(r, c))
						{
							needRow = r;
							needRow -= 5;
							if (needRow < 0)
								needRow = 0;
							if (needRow > moveWindowWatingForRow)
								moveWindowWatingForRow = needRow;
							// Setting r to -1 and c to 100 ends both loops after the first hit, as
							// long as colum is no more than 101. The increments then make c 101
							// and r -2, which fails both loop tests.
							r = -1;
							c = 100;
						}
					}
				}
				// The scans below run only for the goal kinds the stage gathers. Each one uses the
				// same row-minus-5 rule and the same early exit.
				if(StageManager.GetInstance().IsGatherMud())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (StageManager.GetInstance().BackgroundMudAll(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherChain())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeChainedSingle(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherMushroom())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeMushroom(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherFoam())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeFoam(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherFoamFix())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeFoamFix(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherEnemy())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeEnemy(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				// Ball targets count only while HaveBallSpot returns false.
				if (StageManager.GetInstance().IsGatherBall()  && !HaveBallSpot())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeBall(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				// Eggy targets likewise count only while the stage has no eggy pot.
				if (StageManager.GetInstance().IsGatherEggy()  && !StageData.GetInstance().HaveEggyPot())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeEggy(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherPig())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubePiggy(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherUFO())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeUFO(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherMusk())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeMusked(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherSpreadIce())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeSpreadIce(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherCandy())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeCandyPot(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherDriftingBottle())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeDriftingBottle(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherTwoLight())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeTwoLight(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherFlower())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeFlower(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherIceHeart())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeIceHeart(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if (StageManager.GetInstance().IsGatherCube6())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCube6(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
			if (StageManager.GetInstance().IsGatherTrapped())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (IsCubeTrapped(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
				if(StageManager.GetInstance().IsGatherSand())
				{
					for (int r = row - 1; r >= 0; r--)
					{
						for (int c = 0; c < colum; c++)
						{
							if (StageManager.GetInstance().BackgroundFrameSandAll(r, c))
							{
								needRow = r;
								needRow -= 5;
								if (needRow < 0)
									needRow = 0;
								if (needRow > moveWindowWatingForRow)
									moveWindowWatingForRow = needRow;
								r = -1;
								c = 100;
							}
						}
					}
				}
			// The window only moves toward lower start rows here. A candidate of 7 with the window
			// at 9 calls MoveViewWindowTo(7), while a candidate of 9 or more with the window at 7
			// does nothing.
			if (moveWindowWatingForRow < _currentWindowStartRow) //根据窗口的位置以及待检测到的顶层需要复活点，决定复活点是否需要下移
				MoveViewWindowTo(moveWindowWatingForRow);
		}
			break;
		case 13://mode matchBoss
			break;
		}
	}

	/// <summary>
	/// Runs the startup slide only until gameInitFinished is set, so later calls do nothing.
	/// </summary>
	public void CheckStartupViewWindowMove() {
		if (!gameInitFinished)
			StartupViewWindowMove();
	}

	/// <summary>
	/// A board of up to ten rows needs no slide. A 15-row board slides to start row 5, which shows
	/// its last ten rows.
	/// </summary>
	public void StartupViewWindowMove()
	{
		if (row <= 10)
			FinishStartup();
		else
			MoveViewWindowTo(row - 10);
	}

	// 开局完成：a short board at once, a tall one when its startup slide ends.
	void FinishStartup()
	{
		// Marks startup as done, resets lastMatchTime to now and runs three board checks. It then
		// sets the pending switch-check flag and resets that check's frame counter to 0 instead of
		// running the check here.
		gameInitFinished = true;
		lastMatchTime = DateTime.Now;
		CheckPigDuplicate();
		CheckTwoLight();
		CheckEmptyCubeAll();

		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}

	// 初始化窗口大小
	public void InitViewWindow() {
		//init frame window's y value by the direction of cube.
		if (row <= 10)
		{
			SetViewWindowByY(0);
			_currentWindowStartRow = 0;
		} else
		{
			//item belongs to localPostition ,but clipRange belongs to  widget::Event
			//because the clipRange is a global var , no need to convert WorldToLocal
			SetViewWindowByY(0);

			_currentWindowStartRow = 0;
		}

		// Saves the game panel's local position once the window is placed. SetViewWindowByY also
		// refreshes this value on each call.
		_orignalPosition = _gamePanel.transform.localPosition;
	}

	/// <summary>
	/// Returns at once when startIndex already equals the current start row. The default of -1
	/// means the last ten rows (row - 10) on a tall board.
	/// </summary>
	public void MoveViewWindowTo(int startIndex = -1) {
		//item belongs to localPostition ,but clipRange belongs to  widget::Event
		//because the clipRange is a global var , no need to convert WorldToLocal
		if (startIndex == _currentWindowStartRow)
			return;
		// A board of ten or fewer rows snaps to start row 0 at once: the clip ranges are reset,
		// CheckDisappearAll runs and the slipping flag is cleared, so no slide happens.
		if (row <= 10)
		{
			SetViewWindowByY(0);
			Debug.Log("MoveViewWindowTo 1 _currentWindowStartRow="+_currentWindowStartRow);
			_currentWindowStartRow = 0;
			CheckDisappearAll();
			_viewWindowSlipping = false;
		} else
		{
			// On a tall board the target start row is stored first, then _viewWindowSlipping and
			// viewWindowSpeed are set. This method moves no panel itself, and IsViewWindowMoving
			// reports true until the flag is cleared.
			if (startIndex < 0)
				_currentWindowStartRow = row - 10;
			else
				_currentWindowStartRow = startIndex;
			_viewWindowSlipping = true;
			viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;
		}
	}

	/// <summary>
	/// Places the view at a local y offset. For ten or fewer rows yPos is ignored, and the three
	/// clip ranges are only centred at half of acturalRow * tileHeight, with 10 added to that full
	/// height.
	/// </summary>
	private void SetViewWindowByY(float yPos) {
		if (row <= 10)
		{
			_gamePanel.clipRange = new Vector4(
				_gamePanel.clipRange.x,
				acturalRow * tileHeight / 2f,
				_gamePanel.clipRange.z,
				acturalRow * tileHeight + 10f);
			_backgroundPanel.clipRange = new Vector4(
				_backgroundPanel.clipRange.x,
				acturalRow * tileHeight / 2f,
				_backgroundPanel.clipRange.z,
				acturalRow * tileHeight + 10f);
			_backgroundTilePanel.clipRange = new Vector4(
				_backgroundTilePanel.clipRange.x,
				acturalRow * tileHeight/2,
				_backgroundTilePanel.clipRange.z,
				acturalRow * tileHeight + 10f);

			_orignalPosition = _gamePanel.transform.localPosition;
		}

		else
		{
			// On a tall board the game, power, background and tile panels all move to yPos. Each
			// clip centre except the power panel's is shifted by -yPos, so the clipped area stays
			// put while the content moves. For example, with acturalRow 10, tileHeight 80 and yPos
			// 160, the centre becomes -160 + 400 = 240 and the height 810.
			_gamePanel.transform.localPosition = new Vector3(
				_gamePanel.transform.localPosition.x,
				yPos,
				_gamePanel.transform.localPosition.z
			);
			_powerPanel.transform.localPosition = new Vector3(
				_powerPanel.transform.localPosition.x,
				yPos,
				_powerPanel.transform.localPosition.z
			);
			_gamePanel.clipRange = new Vector4(
				_gamePanel.clipRange.x,
				-yPos + acturalRow * tileHeight / 2f,
				_gamePanel.clipRange.z,
				acturalRow * tileHeight + 10f);
			_backgroundPanel.transform.localPosition = new Vector3(
				_backgroundPanel.transform.localPosition.x,
				yPos,
				_backgroundPanel.transform.localPosition.z
			);
			_backgroundPanel.clipRange = new Vector4(
				_backgroundPanel.clipRange.x,
				-yPos +acturalRow * tileHeight / 2f,
				_backgroundPanel.clipRange.z,
				acturalRow * tileHeight + 10f);
			_backgroundTilePanel.transform.localPosition = new Vector3(
				_backgroundTilePanel.transform.localPosition.x,
				yPos,
				_backgroundTilePanel.transform.localPosition.z
			);
			_backgroundTilePanel.clipRange = new Vector4(
				_backgroundTilePanel.clipRange.x,
				-yPos +acturalRow * tileHeight / 2,
				_backgroundTilePanel.clipRange.z,
				acturalRow * tileHeight + 10f);

			_orignalPosition = _gamePanel.transform.localPosition;
		}
	}

	// 是否正在滑动
	public bool IsViewWindowMoving() {
		// CheckViewWindowMoving relies on this flag to skip scanning while a slide set up by
		// MoveViewWindowTo is still running.
		return _viewWindowSlipping;
	}
}
