using UnityEngine;

public class PauseBackButton : MonoBehaviour {

	public PauseBackButton()
	{
	}

	void OnClick()
	{
		MusicManager.GetInstance ().PlayButtonClickSound ();
		// Shows a confirmation; the number 7 selects the message type handled by MessageWindow.
		MessageWindow.GetInstance ().ShowMessage ("Quit Game", 
		                                          "Are you sure give up this round?",
		                                          7);
	}
}
