using UnityEngine;

/// <summary>
/// 地图上的一个关卡：shows locked, or its stars, from the stage records.
/// </summary>
public class StageClickScript : MonoBehaviour {
	public int stage;

	public void UpdateStatus()
	{
		UISprite sprite = GetComponent(typeof(UISprite)) as UISprite;
		// Without a record, the stages up to the one after the highest reached are open.
		int defaultLock = stage > StageManager.HighestStage + 1 ? 1 : 0;
		if (PlayerPrefs.GetInt(StageManager.LOCK_RECORD_PREFIX + stage, defaultLock) == 1)
			sprite.spriteName = "stageLocked";
		else
			sprite.spriteName = "stageStar" + PlayerPrefs.GetInt(StageManager.STAR_RECORD_PREFIX + stage);
	}
}
