/*
 * Keeps at most one pause window instance: Show destroys any existing one before creating a new
 * one from the prefab, and Hide destroys it. GetInstance returns null until Start has run.
 */
using UnityEngine;

public class PauseWindow : MonoBehaviour {
	public GameObject pauseWindowPrefab;

	GameObject _currentWindow;
	private static PauseWindow _instance;

	// Use this for initialization
	void Start () {
		_instance = this;
	}

	public static PauseWindow GetInstance(){
		return _instance;
	}

	public void Show()
	{
		if(_currentWindow!=null)
		{
			Destroy(_currentWindow);
			_currentWindow=null;
		}

		_currentWindow = Instantiate(pauseWindowPrefab) as GameObject;
	}

	public void Hide()
	{
		if(_currentWindow!=null)
		{
			Destroy(_currentWindow);
			_currentWindow = null;
		}
	}
}
