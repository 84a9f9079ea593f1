/*
 * Moves toward a target GameCube on an arc for FLY_FRAMES frames, then turns that cube into an
 * EGGY cube and tells GameEngine through NotifyCubeTypeChanged. SetTargetCube must supply the
 * target; a missing or destroyed target makes the bullet destroy itself on its next Update. Each
 * exit destroys the object and lowers FlyingBeansNum by one, the same counter the ball bullet
 * uses.
 */
using UnityEngine;

public class EggyBulletScript : MonoBehaviour {

	UISprite _sprite;
	int _type;
	GameCube targetScript;
	
	public const int FLY_FRAMES = 60;
	
	public const float FLY_DOWN_TWEEN_TIME = 0.4f;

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
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;
		}
		
		if(_frameIndex >= FLY_FRAMES)
		{
			// Power cubes keep their type; only non-power targets are converted.
			if(targetScript!=null && !targetScript.IsPowerCube())
			{
				targetScript.ChangeCubeType(GameCube.EGGY);
				GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), GameCube.EGGY, targetScript);
			}
			
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;
		}
		
		// Step equals remaining gap over remaining frames, e.g. a 118-unit gap at frame 1 gives a
		// 2-unit step, and at frame 59 the whole gap.
		Vector3 direction = (targetScript.transform.localPosition-transform.localPosition)/(FLY_FRAMES-_frameIndex);
		transform.localPosition += direction;
		// Upward lift of (60 - frame) * 0.5 bends the path; the next step's division pulls it
		// back.
		transform.localPosition += new Vector3(0,(FLY_FRAMES-_frameIndex) * 0.5f,0);
		
		
		
		Vector3 orig= transform.localPosition;
		// Keeps the bullet no higher than half a tile under the current top row.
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
