using UnityEngine;

public class CowScript : MonoBehaviour {

	UISprite _sprite;

	int frameIndex;
	const int FRAME_GAP=100;
	
	bool lowHead=true;//初始是低头的
	
	// Use this for initialization
	void Start () {
		_sprite = transform.Find ("cowSprite").GetComponent (typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		// Sprite is reassigned every frame to match the head state.
		if (lowHead) {
			_sprite.spriteName = "cow1";
		} else {
			_sprite.spriteName = "cow2";
		}

		frameIndex++;
		// Every 100 frames there is a one-in-three chance to toggle the head.
		if (frameIndex % FRAME_GAP == 0) {
			int r=Random.Range(1,4);//1/3
			if(r==1)
			{
				lowHead = !lowHead;//随机转角
			}
		}
	}
}
