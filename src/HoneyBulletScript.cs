/*
 * Flies toward a target GameCube for FLY_FRAMES frames and then calls EnableChainHoney on it.
 * Unlike the bean bullets it counts down FlyingHoneyNum, once on either exit path. SetTargetCube
 * must be called before the flight can complete; a missing target ends it immediately.
 */
using UnityEngine;

public class HoneyBulletScript : MonoBehaviour {
	
	UISprite _sprite;
	int _type;
	GameCube targetScript;
	
	public const int FLY_FRAMES = 60;
	
	public const float FLY_DOWN_TWEEN_TIME = 0.3f;
	
	int _frameIndex;
	// Use this for initialization
	void Start () {
		_sprite = GetComponent (typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect ();

		_frameIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
		_frameIndex++;
		
		if(targetScript==null)
		{
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingHoneyNum -= 1;
			return;
		}
		
		if(_frameIndex >= FLY_FRAMES)
		{
			// No power-cube check here: any live target receives the honey chain.
			if(targetScript!=null)
			{
				targetScript.EnableChainHoney();
			}
			
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingHoneyNum -= 1;
			return;
		}
		
		// Remaining gap over remaining frames, so the last moving frame, 59, covers the full gap.
		Vector3 direction = (targetScript.transform.localPosition-transform.localPosition)/(FLY_FRAMES-_frameIndex);
		transform.localPosition += direction;
		// Lift decreasing from 29.5 to 0.5 units per frame bows the path upward.
		transform.localPosition += new Vector3(0,(FLY_FRAMES-_frameIndex) * 0.5f,0);
		
		Vector3 orig= transform.localPosition;
		// Prevents the bullet from rising above half a tile below the top visible row.
		if(orig.y > GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2, transform.localPosition.z);
		}
	}
	
	void FlyDownTweenCompleteHandle()
	{
	}
	
	public void SetBulletType(int t)
	{
		_type=t;
	}
	
	public void SetTargetCube(GameCube tCube)
	{
		targetScript = tCube;
	}
}
