/*
 * Lazily created single instance that keeps booster counts in PlayerPrefs under "Booster" plus the
 * id; AddBooster reads the count (0 when absent), adds to it and saves at once, so two
 * AddBooster(2, 1) calls leave Booster2 at 2.
 */
using UnityEngine;

/// <summary>
/// 道具包：道具数量保存在PlayerPrefs中；IsFreeContinue是一个标志。
/// </summary>
public class PackageManager
{
	public const string BOOSTER_RECORD_PREFIX = "Booster";

	private static PackageManager _instance;

	public static PackageManager GetInstance()
	{
		if (_instance == null)
			_instance = new PackageManager();
		return _instance;
	}

	public bool IsFreeContinue { get; set; }

	public void AddBooster(int id, int count)
	{
		PlayerPrefs.SetInt(BOOSTER_RECORD_PREFIX + id, PlayerPrefs.GetInt(BOOSTER_RECORD_PREFIX + id) + count);
		PlayerPrefs.Save();
	}
}
