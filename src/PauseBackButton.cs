using UnityEngine;

public class PauseBackButton : MonoBehaviour {

	public PauseBackButton()
	{
	}

	void OnClick()
	{
		MusicManager.GetInstance ().PlayButtonClickSound ();
		// Shows a confirmation of the quit-round message type handled by MessageWindow.
		MessageWindow.GetInstance ().ShowMessage ("Quit Game", 
		                                          "Are you sure give up this round?",
		                                          MessageWindow.TYPE_QUIT_ROUND);
	}
}
