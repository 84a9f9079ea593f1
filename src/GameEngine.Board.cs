/*
 * Builds and runs the match-three board for the current stage. InitGame clears the previous round
 * through GameDestroy, creates a cube for each cell the stage allows and sets up the view window;
 * Update then slides that window and, while a pending check is flagged, waits a few frames and
 * reshuffles until some swap can match. Three parallel arrays indexed [row, column] hold the cube
 * objects, their type codes and their GameCube scripts; CreateCube, RemoveCube and
 * NotifyCubeTypeChanged keep them in step. Matching, refilling and the pig and two-light checks
 * all read the type array, where 0 marks an empty slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 游戏整体逻辑类：棋盘、窗口与一局的开始和结束
public partial class GameEngine : MonoBehaviour
{
	public const float VIEW_WINDOW_MOVE_INIT_SPEED = 10f;
	const int PENDING_CHECK_FRAMES = 10;	// 开局后过几帧检查能否交换
	const int FREE_CONTINUE_COST = 900;
	const string PURCHASE_TOTAL_AMT_RECORD = "PurchaseTotalAmount";
	const string PURCHASE_TOTAL_TIMES_RECORD = "PurchaseTotalTimes";

	private static GameEngine _instance;

	public int row;
	public int colum;
	public int tileWidth = 71;
	public int tileHeight = 80;
	/// <summary>
	/// A stage of 14 rows shows 10 at a time; one of 8 rows shows all 8.
	/// </summary>
	int acturalRow;	// 窗口显示的行数，最多10行
	public int FlyingBeansNum;
	public int FlyingHoneyNum;

	GameObject[,] _cubeData;
	/// <summary>
	/// Holds 0 for an empty slot, which is not a colour, so MakesRun and Swappable skip it.
	/// </summary>
	int[,] cubesTypeReflection;
	GameCube[,] cubesScriptReflection;
	List<GameObject> allCubes;

	UIPanel _gamePanel;
	UIPanel _backgroundPanel;
	UIPanel _backgroundTilePanel;
	UIPanel _powerPanel;
	Vector3 _orignalPosition;
	int _currentWindowStartRow;
	bool _viewWindowSlipping;
	float viewWindowSpeed;

	bool gameInitFinished;
	DateTime lastMatchTime;
	bool _pendingCheckIfCanSwitch;
	int _pendingCheckFrameIndex;

	bool chuiMode;
	int chuiX = -1;
	int chuiY = -1;
	int scoreFactorMagic = 1;
	int _elivatorNum;
	int _purchaseTotalAmount;
	int _purchaseTotalTimes;

	public static GameEngine GetInstance()
	{
		return _instance;
	}

	void Start()
	{
		_instance = this;
		Transform anchor = transform.Find("Anchor");
		_gamePanel = anchor.Find("GamePanel").GetComponent(typeof(UIPanel)) as UIPanel;
		_backgroundPanel = anchor.Find("BackgroundPanel").GetComponent(typeof(UIPanel)) as UIPanel;
		_backgroundTilePanel = anchor.Find("BackgroundTilePanel").GetComponent(typeof(UIPanel)) as UIPanel;
		_powerPanel = anchor.Find("PowerPanel").GetComponent(typeof(UIPanel)) as UIPanel;

		_purchaseTotalAmount = PlayerPrefs.GetInt(PURCHASE_TOTAL_AMT_RECORD);
		_purchaseTotalTimes = PlayerPrefs.GetInt(PURCHASE_TOTAL_TIMES_RECORD);

		// The stage is loaded before InitGame because InitGame sizes its arrays from row and colum
		// and reads each cell from StageManager.
		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
		InitGame();
	}

	void Update()
	{
		CheckStartupViewWindowMove();
		if (_viewWindowSlipping)
			SlideViewWindow();
		else if (gameInitFinished)
			CheckViewWindowMoving();

		// Counts frames only while the check is flagged; once the count reaches
		// PENDING_CHECK_FRAMES the check runs once and the flag clears.
		if (_pendingCheckIfCanSwitch && ++_pendingCheckFrameIndex >= PENDING_CHECK_FRAMES)
		{
			_pendingCheckIfCanSwitch = false;
			// At most 100 reshuffles; if none yields a matching swap, the board keeps the colours
			// of the last one.
			for (int i = 0; i < 100 && !CanSwitch(); i++)
				Reshuffle();
		}
	}

	// 窗口滑向起始行；开局的滑动结束时完成开局
	void SlideViewWindow()
	{
		// Example: start row 3 with tileHeight 80 gives a target y of -240; each frame moves
		// viewWindowSpeed toward it, and the final step snaps to the target so it never
		// overshoots.
		float targetY = -_currentWindowStartRow * tileHeight;
		float y = _gamePanel.transform.localPosition.y;
		if (Mathf.Abs(targetY - y) > viewWindowSpeed)
		{
			SetViewWindowByY(y + (targetY > y ? viewWindowSpeed : -viewWindowSpeed));
			return;
		}
		SetViewWindowByY(targetY);
		_viewWindowSlipping = false;
		// Only the startup slide completes the round setup; later slides just stop.
		if (!gameInitFinished)
			FinishStartup();
	}

	/// <summary>
	/// 建立一局：places the loaded stage's cubes in its playable cells, then the view window.
	/// </summary>
	public void InitGame()
	{
		GameDestroy();
		acturalRow = row > 10 ? 10 : row;
		for (int x = 0; x < row; x++)
			for (int y = 0; y < colum; y++)
			{
				int cell = StageManager.GetInstance().GetCellData(x, y);
				// A cloud wall gets a cube even where the background is a wall; any other cell
				// gets one only where BackgroundWallSingle is false.
				if (cell == GameCube.CLOUD_WALL || !StageManager.GetInstance().BackgroundWallSingle(x, y))
					CreateCube(x, y, cell);
			}
		InitViewWindow();
		Debug.Log("GameEngine InitGame stage " + StageManager.GetInstance().CurrentStage + ": " + row + "x" + colum + ", " + allCubes.Count + " cubes");
	}

	// 清除本局
	public void GameDestroy()
	{
		// Old cubes are destroyed before the arrays are replaced, and the new arrays take their
		// size from the current row and colum, so those must be set first.
		if (allCubes != null)
			foreach (GameObject obj in allCubes)
				Destroy(obj);
		allCubes = new List<GameObject>();
		_cubeData = new GameObject[row, colum];
		cubesTypeReflection = new int[row, colum];
		cubesScriptReflection = new GameCube[row, colum];
		gameInitFinished = false;
		_viewWindowSlipping = false;
		_pendingCheckIfCanSwitch = false;
	}

	void CreateCube(int x, int y, int cell)
	{
		int type = GameCube.CubeTypeOfCell(cell);
		GameObject obj = new GameObject("Cube" + x + "_" + y);
		obj.transform.parent = _gamePanel.transform;
		obj.transform.localPosition = GetCubePosition(x, y);
		obj.AddComponent<UISprite>();
		GameCube cube = obj.AddComponent<GameCube>();
		// A random colour is chosen against the neighbours already placed; on a first build,
		// creation goes row by row from row 0, so only lower rows and earlier columns are filled
		// yet.
		cube.Init(x, y, cell, type == 0 ? RandomColor(x, y) : type);
		_cubeData[x, y] = obj;
		cubesScriptReflection[x, y] = cube;
		cubesTypeReflection[x, y] = cube.GetCubeType();
		allCubes.Add(obj);
	}

	// 方块离开棋盘
	public void RemoveCube(GameCube cube)
	{
		int x = cube.GetCOX(), y = cube.GetCOY();
		StageManager.GetInstance().SetBackgroundGolden(x, y);
		allCubes.Remove(_cubeData[x, y]);
		Destroy(_cubeData[x, y]);
		_cubeData[x, y] = null;
		cubesTypeReflection[x, y] = 0;
		cubesScriptReflection[x, y] = null;
	}

	public Vector3 GetCubePosition(int x, int y)
	{
		// Column goes to x and row to y, at the tile centre: with 71x80 tiles, row 2, column 1
		// sits at (106.5, 200).
		return new Vector3(y * tileWidth + tileWidth / 2f, x * tileHeight + tileHeight / 2f, 0);
	}

	public void NotifyCubeTypeChanged(int x, int y, int type, GameCube cube)
	{
		// Used after a type is changed on the cube itself, so the type array and script array
		// match the new state.
		cubesTypeReflection[x, y] = type;
		cubesScriptReflection[x, y] = cube;
	}

	void ChangeCube(GameCube cube, int type)
	{
		cube.ChangeCubeType(type);
		NotifyCubeTypeChanged(cube.GetCOX(), cube.GetCOY(), type, cube);
	}

	public void DisplayFireBurst(int x, int y)
	{
		Debug.Log("GameEngine DisplayFireBurst at " + GetCubePosition(x, y));
	}

	public int GetGatherType(int index)
	{
		return StageManager.GetInstance().GetGatherType(index);
	}

	public int FreeContinueCost
	{
		get { return FREE_CONTINUE_COST; }
	}

	public bool HaveBallSpot()
	{
		foreach (int type in cubesTypeReflection)
			if (type == GameCube.BALL_SPOT)
				return true;
		return false;
	}

	// 这个方向上与type相同的颜色方块个数
	int RunLength(int x, int y, int dx, int dy, int type)
	{
		int n = 0;
		// Starts at the neighbour and stops at the board edge or the first different type; (x, y)
		// itself is not read, so callers can ask what placing a type there would do.
		for (x += dx, y += dy; x >= 0 && x < row && y >= 0 && y < colum && cubesTypeReflection[x, y] == type; x += dx, y += dy)
			n++;
		return n;
	}

	// 放在(x, y)的颜色是否连成三个以上
	bool MakesRun(int x, int y, int type)
	{
		// Example: two same-coloured cubes to the left and none to the right give 2 + 0, a run of
		// three. Types outside 1..7 never match.
		return GameCube.IsColorType(type)
			&& (RunLength(x, y, 0, 1, type) + RunLength(x, y, 0, -1, type) >= 2
				|| RunLength(x, y, 1, 0, type) + RunLength(x, y, -1, 0, type) >= 2);
	}

	// 随机颜色，尽量不与相邻的方块连成三个
	int RandomColor(int x, int y)
	{
		int count = StageManager.GetInstance().CubeTypeCount;
		// first lies in 0..count-1; the loop tries colours from first + 1 cyclically, e.g. count 5
		// and first 3 try 4, 5, 1, 2, 3, and if every one makes a run the first tried is returned
		// anyway.
		int first = UnityEngine.Random.Range(0, count);
		for (int i = 0; i < count; i++)
		{
			int type = (first + i) % count + 1;
			if (!MakesRun(x, y, type))
				return type;
		}
		return first + 1;
	}

	public void CheckEmptyCubeAll()
	{
		for (int x = 0; x < row; x++)
			for (int y = 0; y < colum; y++)
				if (_cubeData[x, y] == null && !StageManager.GetInstance().BackgroundWallSingle(x, y))
					CreateCube(x, y, 0);
	}

	// 消除三个以上相连的同色方块
	public void CheckDisappearAll()
	{
		List<GameCube> matched = new List<GameCube>();
		// Every matched cube is collected before any is removed, so removing one cannot break up a
		// run that its neighbours are still part of.
		foreach (GameCube cube in cubesScriptReflection)
			if (cube != null && MakesRun(cube.GetCOX(), cube.GetCOY(), cube.GetCubeType()))
				matched.Add(cube);
		foreach (GameCube cube in matched)
			RemoveCube(cube);
		if (matched.Count > 0)
		{
			lastMatchTime = DateTime.Now;
			CheckEmptyCubeAll();
		}
	}

	// 多出的小猪变成普通颜色
	public void CheckPigDuplicate()
	{
		// Example: 5 pigs on the board with 3 needed turns the first 2 in array order into
		// colours; with extra at 0 or less nothing changes.
		int extra = CubePiggyNum() - StageManager.GetInstance().PigNeedNum;
		foreach (GameCube cube in cubesScriptReflection)
			if (extra > 0 && cube != null && cube.IsPiggyCube())
			{
				ChangeCube(cube, RandomColor(cube.GetCOX(), cube.GetCOY()));
				extra--;
			}
	}

	// 双灯方块成对出现：单出的一个变成普通颜色
	public void CheckTwoLight()
	{
		GameCube last = null;
		int n = 0;
		foreach (GameCube cube in cubesScriptReflection)
			if (cube != null && cube.IsTwoLightCube())
			{
				last = cube;
				n++;
			}
		// With an odd count, only the last two-light cube in scan order becomes a colour, leaving
		// an even number.
		if (n % 2 == 1)
			ChangeCube(last, RandomColor(last.GetCOX(), last.GetCOY()));
	}

	bool Swappable(int x, int y)
	{
		// Only the upper bounds are checked: CanSwitch passes nonnegative coordinates, and its
		// neighbour can pass the last row or column by one, which this rejects.
		return x < row && y < colum && cubesScriptReflection[x, y] != null && GameCube.IsColorType(cubesTypeReflection[x, y])
			&& !cubesScriptReflection[x, y].Trapped && !cubesScriptReflection[x, y].IsChained();
	}

	// 是否有一次交换能够消除
	bool CanSwitch()
	{
		for (int x = 0; x < row; x++)
			for (int y = 0; y < colum; y++)
				for (int d = 0; d < 2; d++)
				{
					// d = 0 pairs the cube with the one in the next column, d = 1 with the one in
					// the next row, so each adjacent pair is tested once.
					int x2 = x + d, y2 = y + 1 - d;
					if (!Swappable(x, y) || !Swappable(x2, y2))
						continue;
					int a = cubesTypeReflection[x, y], b = cubesTypeReflection[x2, y2];
					// Swaps only the type codes, tests both cells, then restores them, so the
					// board is left unchanged.
					cubesTypeReflection[x, y] = b;
					cubesTypeReflection[x2, y2] = a;
					bool match = MakesRun(x, y, b) || MakesRun(x2, y2, a);
					cubesTypeReflection[x, y] = a;
					cubesTypeReflection[x2, y2] = b;
					if (match)
						return true;
				}
		return false;
	}

	// 重新分配可交换方块的颜色
	void Reshuffle()
	{
		// Recolours each swappable cube in turn; later picks see the colours already given to
		// earlier ones.
		foreach (GameCube cube in cubesScriptReflection)
			if (cube != null && Swappable(cube.GetCOX(), cube.GetCOY()))
				ChangeCube(cube, RandomColor(cube.GetCOX(), cube.GetCOY()));
	}
}
