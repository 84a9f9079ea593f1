using UnityEngine;

/// <summary>
/// The game's data server is not rebuilt here: this stand-in logs what would be sent to it.
/// </summary>
public class DataServerManager
{
	private static DataServerManager _instance;

	public static DataServerManager GetInstance()
	{
		if (_instance == null)
			_instance = new DataServerManager();
		return _instance;
	}

	public void UploadPaymentData(int dollarsAmt)
	{
		Debug.Log("DataServerManager UploadPaymentData " + dollarsAmt);
	}
}
