using UnityEngine;

public class GoogleIABInit : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
			
		Debug.Log ("GoogleIABEventListener  start  call query items");
		// Billing must be initialised before any IAPConnection purchase call.
		GoogleIAB.init ("YOUR_GOOGLE_PLAY_LICENSE_KEY");
	}

	// Update is called once per frame
	void Update () {
		
	}
}
