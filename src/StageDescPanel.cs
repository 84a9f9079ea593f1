/*
 * Shows the current stage number and its target text, taken from StageManager and StageTargetObj,
 * then activates the panel; GetInstance returns null until Start has run.
 */
using UnityEngine;

/// <summary>
/// 关卡说明：the current stage and its target.
/// </summary>
public class StageDescPanel : MonoBehaviour {
	public UILabel stageLabel;
	public UILabel targetLabel;

	private static StageDescPanel _instance;

	void Start () {
		_instance = this;
	}

	public static StageDescPanel GetInstance(){
		return _instance;
	}

	public void PanelPreload()
	{
		stageLabel.text = "Stage " + StageManager.GetInstance().CurrentStage;
		targetLabel.text = StageTargetObj.TargetText();
		gameObject.SetActive(true);
	}
}
