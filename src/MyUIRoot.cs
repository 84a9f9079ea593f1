/*
 * Sizes the UI for the current screen: Start registers the singleton, finds the UI camera, the
 * GameEngine object and its Anchor, then ResetGameEnginePos sets the camera size, the engine's
 * scale and offset, and the anchor's shrink. The lookups must happen before ResetGameEnginePos,
 * which uses all four references. Other classes read the camera size through UICameraSize.
 */
using UnityEngine;

public class MyUIRoot : MonoBehaviour {
	UIRoot _uiRoot;
	Camera _uiCamera;
	UIPanel _fixViewPanel;

	GameObject gameEngine;
	GameObject gameAnchor;

	private float pixelDist;
	private static MyUIRoot _instance;

	public const int EDITOR_TEST_SCREEN_WIDTH = 768;
	public const int EDITOR_TEST_SCREEN_HEIGHT = 1024;

	public float PixelDist{
		get {return pixelDist;}
	}

	public const float GAME_ENGINE_Y_OFFSET = -740;
	float GAME_PANEL_SCALE = 0.95f;

	public static MyUIRoot GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// Integer math, e.g. 1080x1920: 1920 * 640 / 1080 = 1137, minus 960 is 177, minus 85 with a
	/// banner is 92, minus 20 is 72, halved to 36.
	/// </summary>
	public int GetMagicHeight()
	{
		int magicHeight=Screen.height * 640 / Screen.width - 960;
		if(AdBannerManager.WillDisplayAD())
		{
			magicHeight -= 85;
		}
		magicHeight -= 20;
		if(magicHeight<=0)
			magicHeight=0;
		return magicHeight/2;
	}

	public void ResetGameEnginePos()
	{
		SetAutoScreenParams ();

		// A 0.95 scale plus offsets of 640 * 0.05 / 2 = 16 and 720 * 0.05 / 2 = 18 keeps a 640 by
		// 720 area centred after shrinking.
		gameAnchor.transform.localScale = new Vector3 (GAME_PANEL_SCALE, GAME_PANEL_SCALE, 1);

		gameAnchor.transform.localPosition = new Vector3 (640*(1-GAME_PANEL_SCALE) / 2 , 720*(1-GAME_PANEL_SCALE) / 2, 0);
	
	}

	// Use this for initialization
	void Start () {
		_instance = this;

		_uiRoot = GetComponent (typeof(UIRoot)) as UIRoot;
		_uiCamera = _uiRoot.transform.Find ("Camera").GetComponent (typeof(Camera)) as Camera;

		gameEngine = GameObject.Find ("GameEngine").gameObject;
		gameAnchor = gameEngine.transform.Find ("Anchor").gameObject;

		ResetGameEnginePos ();

		// Units per pixel for an orthographic camera spanning 2 world units of height, once
		// manualHeight is the screen height.
		pixelDist = 2.0f / _uiRoot.manualHeight;
	}

	public void DisplayTestText()
	{
		Debug.Log("screen.height="+Screen.height+",uiroot height="+_uiRoot.manualHeight+", camera size="+_uiCamera.orthographicSize);
	}

	private void SetAutoScreenParams()
	{
		_uiRoot.manualHeight = Screen.height;

		float SSRatioWidth = 640.0f / Screen.width;
		float SSRatioHeight = 960.0f / Screen.height;
		
		// Picks the larger ratio so a 640x960 area fits: 768x1024 gives 0.833 and 0.9375, so
		// 0.9375.
		if (SSRatioWidth > SSRatioHeight) 
		{
			_uiCamera.orthographicSize = SSRatioWidth;
		} 
		else 
		{
			_uiCamera.orthographicSize = SSRatioHeight;
		}

		// Scaling by 2 / manualHeight converts design pixels into the same units pixelDist uses.
		gameEngine.transform.localScale = new Vector3 (2.0f / _uiRoot.manualHeight, 2.0f / _uiRoot.manualHeight, 2.0f / _uiRoot.manualHeight);

		if(AdBannerManager.WillDisplayAD())
		{
			// With a banner the engine sits at -655 instead of -740 design pixels, 85 higher.
			gameEngine.transform.localPosition = new Vector3(-640.0f / _uiRoot.manualHeight, -655.0f / _uiRoot.manualHeight, gameEngine.transform.localPosition.z);
		}
		else
		{
			gameEngine.transform.localPosition = new Vector3(-640.0f / _uiRoot.manualHeight, GAME_ENGINE_Y_OFFSET / _uiRoot.manualHeight, gameEngine.transform.localPosition.z);
		}

	}

	public float UICameraSize()
	{
		return _uiCamera.orthographicSize;
	}

	// Update is called once per frame
	void Update () {

	}
}
