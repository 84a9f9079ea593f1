/*
 * Shows an occasional jumping-fish animation: while idle the sprite is hidden and each frame has a
 * small random chance to start a jump, which plays sprites fish0001 to fish0033 and then hides
 * again.
 */
using UnityEngine;

public class FishJumpScript : MonoBehaviour {
	UISprite _sprite;
	bool jumping;
	const int MAX_FRAMES = 33;
	int fishFrameIndex;
	const int FISH_JUMP_RATE=100;
	const int JUMP_FRAME_GAP=2;

	// Use this for initialization
	void Start () {
		_sprite = transform.Find ("fishSprite").GetComponent (typeof(UISprite)) as UISprite;
		_sprite.alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (jumping) {
			fishFrameIndex ++;
			// 33 images at one every 2 frames; at frame 67 the jump ends.
			if(fishFrameIndex > MAX_FRAMES*JUMP_FRAME_GAP)
			{
				jumping=false;
				_sprite.alpha = 0;
				return;
			}
			if(fishFrameIndex%JUMP_FRAME_GAP == 0)
			{
				// Frame 2 shows fish0001, frame 66 shows fish0033.
				_sprite.spriteName = "fish" + (fishFrameIndex/JUMP_FRAME_GAP).ToString("0000");
			}
		} else {
			// Random.Range with ints excludes the upper bound, so r is 1 to 99 and a jump starts
			// with chance 1/99 per frame.
			int r=Random.Range(1, FISH_JUMP_RATE);
			if(r<=1)
			{
				jumping = true;
				fishFrameIndex = 0;
				_sprite.alpha = 1;
				_sprite.spriteName = "fish0001";
			}
		}
	}
}
