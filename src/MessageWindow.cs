using System;
using UnityEngine;

/// <summary>
/// 消息窗口：warnings and questions; a tap on it confirms. Also closes the other windows and
/// starts coin purchases.
/// </summary>
public class MessageWindow : MonoBehaviour {
	public const int TYPE_QUIT_ROUND = 7;	// 放弃本局

	public UILabel titleLabel;
	public UILabel textLabel;
	public GameObject stageFailedWindow;

	int _type;
	private static MessageWindow _instance;

	void Start () {
		_instance = this;
		gameObject.SetActive(false);
	}

	public static MessageWindow GetInstance(){
		return _instance;
	}

	public void ShowWarning(string text)
	{
		ShowMessage("", text, 0);
	}

	public void ShowMessage(string title, string text, int type)
	{
		titleLabel.text = title;
		textLabel.text = text;
		_type = type;
		gameObject.SetActive(true);
	}

	// 确认
	void OnClick()
	{
		gameObject.SetActive(false);
		if (_type == TYPE_QUIT_ROUND)
		{
			ClosePauseWindow();
			GameEngine.GetInstance().GameDestroy();
			UIManager.GetInstance().ShowView(1);
		}
	}

	public void ClosePauseWindow()
	{
		PauseWindow.GetInstance().Hide();
	}

	/// <summary>
	/// Coin pack n, in IAPConnection's order: 1 is 2000 coins.
	/// </summary>
	public void PurchaseGoldCorns(int n)
	{
		IAPConnection iap = IAPConnection.GetInstance();
		Action[] packs = { iap.Buy2000Corns, iap.Buy5000Corns, iap.Buy12000Corns, iap.Buy21000Corns, iap.Buy32000Corns,
			iap.Buy45000Corns, iap.Buy99999Corns, iap.Buy199999Corns, iap.Buy399999Corns, iap.Buy599999Corns };
		iap.Purchasing = true;
		packs[n - 1]();
	}

	public void StageFailedClose()
	{
		stageFailedWindow.SetActive(false);
	}
}
