/*
 * Restarts the current stage from the pause window. When a free continue is unavailable and the
 * player has fewer coins than the cost, the click opens a coin purchase and nothing else happens.
 * Otherwise the windows close, the cost is charged and logged unless the continue is free, and the
 * game is torn down and the stage data, preload and target display rebuilt before view 2 is shown.
 */
using UnityEngine;

public class PauseRestartButton : MonoBehaviour {
	public UILabel _coinsLabel;

	public PauseRestartButton()
	{
	}

	void Start () {
	
	}
	
	void Update () {
		// Refreshed every frame so the label follows changes to FreeContinueCost.
		_coinsLabel.text = "~" + GameEngine.GetInstance().FreeContinueCost;
	}

	void OnClick () {

		if (!PackageManager.GetInstance().IsFreeContinue
		    && UserManager.GetInstance().Corns < GameEngine.GetInstance().FreeContinueCost) {
			MusicManager.GetInstance ().PlayButtonClickSound ();

			MessageWindow.GetInstance().PurchaseGoldCorns(1);

			return;
		}

		MessageWindow.GetInstance().ClosePauseWindow();
		MessageWindow.GetInstance().StageFailedClose ();
		MusicManager.GetInstance().PlaySE(19, 100, 2);

		if (!PackageManager.GetInstance ().IsFreeContinue) 
		{
			UserManager.GetInstance ().UseCorns (GameEngine.GetInstance ().FreeContinueCost);
			Umeng.GA.Use ("Continue", 1, GameEngine.GetInstance ().FreeContinueCost);
		}
		
		// GameDestroy runs before ReInitStageData, so the old round is cleared before the same
		// stage is rebuilt.
		GameEngine.GetInstance ().GameDestroy ();
		StageManager.GetInstance ().ReInitStageData (UserManager.GetInstance ().Stage);
		StageDescPanel.GetInstance ().PanelPreload ();
		StageTargetObj.GetInstance ().UpdateTarget ();
		UIManager.GetInstance ().ShowView (2);
		AdBannerManager.GetInstance().ShowInterstitialAD();
	}
}
