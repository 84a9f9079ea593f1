/*
 * Keeps coins, the current stage and bought items in PlayerPrefs through one lazily created
 * UserManager. Nothing is cached: every getter reads PlayerPrefs, and every change goes through
 * Save, which sets the key and writes PlayerPrefs at once.
 */
using UnityEngine;

/// <summary>
/// 玩家数据：金币、当前关卡与购买的项目，保存在PlayerPrefs中。
/// </summary>
public class UserManager
{
	const string CORNS_RECORD = "Corns";
	const string STAGE_RECORD = "Stage";
	const string PLUS_2MIN_RECORD = "Plus2Min";
	const string PLUS_5MIN_RECORD = "Plus5Min";
	const string AD_DISABLED_RECORD = "AdDisabled";

	private static UserManager _instance;

	public static UserManager GetInstance()
	{
		if (_instance == null)
			_instance = new UserManager();
		return _instance;
	}

	static void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public int Corns
	{
		get { return PlayerPrefs.GetInt(CORNS_RECORD); }
	}

	public void AddCorns(int n)
	{
		// Reads the stored value and writes it back changed, e.g. 10 coins plus 5 stores 15;
		// UseCorns works the same way by subtraction.
		Save(CORNS_RECORD, Corns + n);
	}

	public void UseCorns(int n)
	{
		Save(CORNS_RECORD, Corns - n);
	}

	// 当前关卡，第一次为1
	public int Stage
	{
		// 1 when no stage has been saved yet.
		get { return PlayerPrefs.GetInt(STAGE_RECORD, 1); }
		set { Save(STAGE_RECORD, value); }
	}

	public bool Plus2Min
	{
		// Stored as 1 or 0; any other stored value reads as false.
		get { return PlayerPrefs.GetInt(PLUS_2MIN_RECORD) == 1; }
		set { Save(PLUS_2MIN_RECORD, value ? 1 : 0); }
	}

	public bool Plus5Min
	{
		get { return PlayerPrefs.GetInt(PLUS_5MIN_RECORD) == 1; }
		set { Save(PLUS_5MIN_RECORD, value ? 1 : 0); }
	}

	public bool AdDisabled
	{
		get { return PlayerPrefs.GetInt(AD_DISABLED_RECORD) == 1; }
		set { Save(AD_DISABLED_RECORD, value ? 1 : 0); }
	}
}
