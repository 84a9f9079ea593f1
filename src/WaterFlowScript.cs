using UnityEngine;

/// <summary>
/// Loops waterflow0001 to 0030, one image per two frames.
/// </summary>
public class WaterFlowScript : MonoBehaviour {
	UISprite _sprite;
	bool jumping;
	const int MAX_FRAMES = 30;
	int frameIndex;
	const int FISH_JUMP_RATE=100;
	const int FRAME_GAP=2;
	
	// Use this for initialization
	void Start () {
		_sprite = transform.Find ("waterFlow").GetComponent (typeof(UISprite)) as UISprite;
		_sprite.alpha = 1;
	}
	
	// Update is called once per frame
	void Update () {
		frameIndex ++;
		// After frame 61 the counter wraps to 2 and the first image is shown again.
		if(frameIndex > 61)
		{
			frameIndex=2;
			_sprite.spriteName = "waterflow0001";
			return;
		}
		if(frameIndex%FRAME_GAP == 0)
		{
			_sprite.spriteName = "waterflow" + (frameIndex/FRAME_GAP).ToString("0000");
		}
	}
}
