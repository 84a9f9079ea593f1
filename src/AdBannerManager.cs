using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 广告条：sits on the banner object; ads show unless the player has removed them.
/// </summary>
public class AdBannerManager : MonoBehaviour {
	private static AdBannerManager _instance;

	void Start () {
		_instance = this;
	}

	public static AdBannerManager GetInstance(){
		return _instance;
	}

	public static bool WillDisplayAD()
	{
		return !UserManager.GetInstance().AdDisabled;
	}

	public void DisableAd()
	{
		gameObject.SetActive(false);
	}

	public void ShowInterstitialAD()
	{
		if (WillDisplayAD())
			Advertisement.Show();
	}
}
