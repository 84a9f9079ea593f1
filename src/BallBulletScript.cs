/*
 * A projectile that travels to a target GameCube over FLY_FRAMES frames on an arc and, on arrival,
 * turns that cube into a BALL cube with OutputNum 1 and reports the change to the GameEngine
 * singleton. SetTargetCube supplies the target; if the target is still unset or has been
 * destroyed, the bullet removes itself on its next frame. Both exit paths destroy the object and
 * decrement FlyingBeansNum once.
 */
using UnityEngine;

public class BallBulletScript : MonoBehaviour {
	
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
			// Power cubes are left unchanged, but the bullet is still removed and counted down
			// below.
			if(targetScript!=null && !targetScript.IsPowerCube())
			{
				targetScript.ChangeCubeType(GameCube.BALL);
				targetScript.OutputNum = 1;
				GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), GameCube.BALL, targetScript);
			}
			
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;
		}
		
		// Dividing the remaining gap by the frames left puts the bullet on the target by the last
		// moving frame: at frame 1 it covers 1/59 of the gap, at frame 59 all of it.
		Vector3 direction = (targetScript.transform.localPosition-transform.localPosition)/(FLY_FRAMES-_frameIndex);
		transform.localPosition += direction;
		// The lift falls from 29.5 units at frame 1 to 0.5 at frame 59, and each next step's
		// division pulls it back, so the path bows upward.
		transform.localPosition += new Vector3(0,(FLY_FRAMES-_frameIndex) * 0.5f,0);
		
		
		
		Vector3 orig= transform.localPosition;
		// Caps y half a tile below CurrentTopRow times tileHeight, so the arc stays under the
		// board's top row.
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
