/*
 * Closes the pause window and plays the click sound when clicked.
 */
using UnityEngine;

public class PauseResumeButton : MonoBehaviour {

	public PauseResumeButton()
	{
	}

	void Start() {
	
	}
	
	void Update () {
	
	}

	void OnClick() {
		MessageWindow.GetInstance ().ClosePauseWindow ();
		MusicManager.GetInstance ().PlayButtonClickSound ();
	}
}
