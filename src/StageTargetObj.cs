/*
 * Builds the stage's target text: boss life in mode 13, the target score in every mode but 3, and
 * in mode 3 each enabled gather slot as gathered/target.
 */
using UnityEngine;

/// <summary>
/// 关卡目标：the score, the boss's life, or each enabled gather slot as gathered/target.
/// </summary>
public class StageTargetObj : MonoBehaviour {
	public UILabel targetLabel;

	private static StageTargetObj _instance;

	void Start () {
		_instance = this;
	}

	public static StageTargetObj GetInstance(){
		return _instance;
	}

	public void UpdateTarget()
	{
		targetLabel.text = TargetText();
	}

	public static string TargetText()
	{
		StageManager stage = StageManager.GetInstance();
		if (stage.StageMode == 13)
			return stage.GetBossLifeString();
		if (stage.StageMode != 3)
			return stage.TargetScore.ToString();
		string text = "";
		for (int i = 1; i <= 4; i++)
			if (stage.GetGatherTargetEnable(i))
				text += " " + stage.GetGatherNum(i) + "/" + stage.GetGatherTarget(i);
		// Slots 1 and 3 enabled at 2/5 and 0/4 give "2/5 0/4"; Trim drops the leading space, and
		// no enabled slot gives "".
		return text.Trim();
	}
}
