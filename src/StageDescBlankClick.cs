using UnityEngine;

/// <summary>
/// Swallows taps on the blank area without doing anything.
/// </summary>
public class StageDescBlankClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
	}
}
