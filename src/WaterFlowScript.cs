using UnityEngine;

/// <summary>
/// Loops waterflow0001 to 0030, one image per two frames.
/// </summary>
public class WaterFlowScript : MonoBehaviour {
	UISprite _sprite;
	bool jumping;
	const int MAX_FRAMES = 30;
	int fishFrameIndex;
	const int FISH_JUMP_RATE=100;
	const int JUMP_FRAME_GAP=2;
	
	// Use this for initialization
	void Start () {
		_sprite = transform.Find ("waterFlow").GetComponent (typeof(UISprite)) as UISprite;
		_sprite.alpha = 1;
	}
	
	// Update is called once per frame
	void Update () {
		fishFrameIndex ++;
		// After frame 61 the counter wraps to 2 and the first image is shown again.
		if(fishFrameIndex > 61)
		{
			fishFrameIndex=2;
			_sprite.spriteName = "waterflow0001";
			return;
		}
		if(fishFrameIndex%2 == 0)
		{
			_sprite.spriteName = "waterflow" + (fishFrameIndex/2).ToString("0000");
		}
	}
}
