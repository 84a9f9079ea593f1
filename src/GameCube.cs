/*
 * Holds one board cell's cube: its coordinates, its type code, and the trap, chain and musk state
 * that Init derives from the stage cell code. CubeTypeOfCell turns a cell code into a starting
 * type, where 0 means the caller must pick a colour; GameEngine.CreateCube does that and then
 * passes cell and type to Init. ChangeCubeType keeps the sprite name in step with the type, and
 * the Is… predicates read only the type or the layer fields. DestroyMeByPower hands removal back
 * to GameEngine, which clears the board slot and destroys this object.
 */
using UnityEngine;

/// <summary>
/// 棋盘上的一个方块. Row GetCOX, column GetCOY; its type is a code of the one code space that
/// the stage cells, the cubes and the gather targets share.
/// </summary>
public class GameCube : MonoBehaviour {
	// 编码：1..7 are the colours; a cell 0 starts with a random colour.
	public const int WALL = 1;
	public const int COINS = 3;
	public const int CUBE6 = 6;
	public const int MUD = 18;
	public const int TRAPPED = 22;
	public const int TRAPPED_IN_MUD = 23;
	public const int SUN = 59;
	public const int KEY = 64;
	public const int PIG = 65;
	public const int KEY_CLOUD_CHAIN1 = 93;
	public const int KEY_CLOUD_CHAIN3 = 95;
	public const int FOAM = 666;
	public const int CANDY_POT = 716;
	public const int BALL = 745;
	public const int UFO = 751;
	public const int EGGY = 760;
	public const int CLOUD_WALL = 931;
	public const int HOLE = 800;
	public const int GOLDEN = 801;	// a sun cell once it has turned golden
	public const int CHAIN = 802;	// a colour under a single chain
	public const int CHAIN_LOCK = 803;
	public const int MUSK = 804;
	public const int SPREAD_ICE = 805;
	public const int SAND = 806;
	public const int ENEMY = 807;
	public const int FIXED = 808;
	public const int HAT = 809;
	public const int FOAM_FIX = 810;
	public const int MUSHROOM = 811;
	public const int FLOWER = 812;
	public const int ICE_HEART = 813;
	public const int CASE = 814;
	public const int WHITE_MINE = 815;
	public const int DRIFTING_BOTTLE = 816;
	public const int TWO_LIGHT = 817;
	public const int WASHER = 818;
	public const int FIRE = 819;
	public const int SOAP = 820;
	public const int PUMPKIN = 821;
	public const int HONEY_POT = 822;
	public const int POWER = 823;
	public const int BALL_SPOT = 824;
	public const int EGGY_POT = 825;
	public const int CANDY_BOX = 826;
	public const int BIRD = 827;

	/// <summary>
	/// Matches GameEngine's type array only when a change goes through GameEngine.ChangeCube or
	/// NotifyCubeTypeChanged; calling ChangeCubeType alone leaves that array holding the old code.
	/// </summary>
	int _cubeType;
	int _cox, _coy;
	/// <summary>
	/// Init sets 1 to 3 for the key-cloud-chain cells (93 gives 1, 95 gives 3), 1 for CHAIN and 0
	/// otherwise; each EnableChainHoney call adds one more.
	/// </summary>
	int _chainNum;	// 锁链层数
	bool _chainLock;
	/// <summary>
	/// Stores the cell code itself, MUSK or SPREAD_ICE, or 0 for neither, so IsMusked tests for
	/// nonzero and IsMuskSpreadIce compares with SPREAD_ICE.
	/// </summary>
	int _musk;

	public bool Trapped { get; set; }
	// 1: 陷阱水果, 2: 固定陷阱水果 (trapped in mud)
	public int TrappedType { get; set; }
	public int OutputNum { get; set; }

	/// <summary>
	/// The cube type that a stage cell starts with; 0 for a random colour.
	/// </summary>
	public static int CubeTypeOfCell(int cell)
	{
		// The inclusive range 93..95 holds three key cells that differ only in chain count; all
		// three start as a KEY cube, and Init reads the count from the same range.
		if (cell >= KEY_CLOUD_CHAIN1 && cell <= KEY_CLOUD_CHAIN3)
			return KEY;
		switch (cell)
		{
		// These cells carry no cube type of their own, so 0 is returned and CreateCube picks a
		// random colour; Init still reads trap, chain and musk state from the original cell.
		case SUN: case MUD: case TRAPPED: case TRAPPED_IN_MUD: case GOLDEN: case CHAIN: case CHAIN_LOCK:
		case MUSK: case SPREAD_ICE: case SAND:
			return 0;
		}
		// Any other code passes through as the type, so colour cells 1..7 keep their colour and,
		// for example, a PIG cell (65) starts as a PIG cube.
		return cell;
	}

	public static bool IsColorType(int type)
	{
		return type >= 1 && type <= 7;
	}

	public void Init(int x, int y, int cell, int type)
	{
		_cox = x;
		_coy = y;
		Trapped = cell == TRAPPED || cell == TRAPPED_IN_MUD;
		// TrappedType is 1 for every cell other than TRAPPED_IN_MUD, untrapped cubes included, so
		// it has meaning only when Trapped is true.
		TrappedType = cell == TRAPPED_IN_MUD ? 2 : 1;
		// Example: cell 94 gives 94 - 93 + 1 = 2 chain layers.
		_chainNum = cell >= KEY_CLOUD_CHAIN1 && cell <= KEY_CLOUD_CHAIN3 ? cell - KEY_CLOUD_CHAIN1 + 1 : (cell == CHAIN ? 1 : 0);
		_chainLock = cell == CHAIN_LOCK;
		_musk = cell == MUSK || cell == SPREAD_ICE ? cell : 0;
		// Runs last, so the sprite is named from the final type; the object must already carry a
		// UISprite, which CreateCube adds before this component.
		ChangeCubeType(type);
	}

	public int GetCubeType() { return _cubeType; }
	public int GetCOX() { return _cox; }
	public int GetCOY() { return _coy; }

	public void ChangeCubeType(int type)
	{
		// The sprite name follows the type, e.g. type 3 shows "cube3"; without a UISprite on this
		// object the cast gives null and the next line throws.
		_cubeType = type;
		(GetComponent(typeof(UISprite)) as UISprite).spriteName = "cube" + type;
	}

	// 被道具消除：离开棋盘
	public void DestroyMeByPower(bool burst)
	{
		// burst only adds the fire display; the cube is removed either way.
		if (burst)
			GameEngine.GetInstance().DisplayFireBurst(_cox, _coy);
		// RemoveCube destroys this object and nulls its slot, so nothing should use this cube
		// after the call.
		GameEngine.GetInstance().RemoveCube(this);
	}

	// 蜂蜜锁链：加一层锁链
	public void EnableChainHoney() { _chainNum++; }

	/// <summary>
	/// Any chain count above 0 counts as chained; IsChainedSingle is true for exactly one layer.
	/// </summary>
	public bool IsChained() { return _chainNum > 0; }
	public bool IsChainedSingle() { return _chainNum == 1; }
	public bool IsChainLock() { return _chainLock; }
	public bool IsMusked() { return _musk != 0; }
	public bool IsMuskSpreadIce() { return _musk == SPREAD_ICE; }
	public bool IsPowerCube() { return _cubeType == POWER; }
	public bool IsKeyCube() { return _cubeType == KEY; }
	public bool IsFixedCube() { return _cubeType == FIXED; }
	public bool IsEnemyCube() { return _cubeType == ENEMY; }
	public bool IsPiggyCube() { return _cubeType == PIG; }
	public bool IsBallCube() { return _cubeType == BALL; }
	public bool IsEggyCube() { return _cubeType == EGGY; }
	public bool IsUFOCube() { return _cubeType == UFO; }
	public bool IsHatCube() { return _cubeType == HAT; }
	public bool IsFoamCube() { return _cubeType == FOAM; }
	public bool IsFoamCubeFix() { return _cubeType == FOAM_FIX; }
	public bool IsMushroomCube() { return _cubeType == MUSHROOM; }
	public bool IsCloudWallCube() { return _cubeType == CLOUD_WALL; }
	public bool IsFlowerCube() { return _cubeType == FLOWER; }
	public bool IsIceHeartCube() { return _cubeType == ICE_HEART; }
	public bool IsCaseCube() { return _cubeType == CASE; }
	public bool IsWhiteMineCube() { return _cubeType == WHITE_MINE; }
	public bool IsCandyPotCube() { return _cubeType == CANDY_POT; }
	public bool IsDriftingBottleCube() { return _cubeType == DRIFTING_BOTTLE; }
	public bool IsTwoLightCube() { return _cubeType == TWO_LIGHT; }
	public bool IsWasherCube() { return _cubeType == WASHER; }
	public bool IsFireCube() { return _cubeType == FIRE; }
	public bool IsSoapCube() { return _cubeType == SOAP; }
	public bool IsPumpkinCube() { return _cubeType == PUMPKIN; }
	public bool IsHoneyPotCube() { return _cubeType == HONEY_POT; }
}
