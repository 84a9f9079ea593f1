/*
 * Animates a grazing sheep: with head down it alternates two images every FRAME_GAP frames and at
 * each beat may randomly raise its head, which shows sheep5 for UP_FRAME_MAX frames; a click
 * raises it at once.
 */
using UnityEngine;

public class SheepScript : MonoBehaviour {
	UISprite _sprite;
	int frameIndex;
	const int FRAME_GAP=20;//这个动物的节奏每FRAME_GAP帧
	const int UP_FRAME_MAX=72;

	bool lowHead=true;//初始是低头的
	// Use this for initialization
	void Start () {
		_sprite = transform.Find ("sheepSprite").GetComponent (typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		frameIndex ++;
		if(!lowHead)
		{
			_sprite.spriteName = "sheep5";
			
			// Counting restarts from 0 on both transitions, so the raised pose lasts 72 frames
			// before bowing again.
			if(frameIndex>UP_FRAME_MAX)
			{
				frameIndex=0;
				lowHead=true;
			}
		}
		else
		{
			//FRAME_GAP是频率
			if (frameIndex%FRAME_GAP == 0) 
			{
				// Beat 1 shows sheep1, beat 2 sheep2, and so on.
				if(frameIndex/FRAME_GAP%2==1)
				{
					_sprite.spriteName = "sheep1";
				}
				else
				{
					_sprite.spriteName = "sheep2";
				}
				
				// Random.Range(1,16) yields 1 to 15, so each beat has a 1/15 chance.
				if(Random.Range(1,16)==1)//概率
				{
					frameIndex=0;
					lowHead=false;
				}
			}
		}
	}
	
	void OnClick()
	{
		lowHead=false;
		frameIndex=0;
	}
}
