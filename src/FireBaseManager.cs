using UnityEngine;

/// <summary>
/// Firebase analytics is not rebuilt here: this stand-in logs what would be sent to it.
/// </summary>
public class FireBaseManager
{
	private static FireBaseManager _instance;

	public static FireBaseManager GetInstance()
	{
		if (_instance == null)
			_instance = new FireBaseManager();
		return _instance;
	}

	public void AnalyticsPurchaseFinish(int dollarsAmt)
	{
		Debug.Log("FireBaseManager AnalyticsPurchaseFinish " + dollarsAmt);
	}
}
