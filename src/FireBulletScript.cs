/*
 * Flies toward a target GameCube for FLY_FRAMES frames and then destroys that cube, showing a fire
 * burst at its grid coordinates. The arc is much flatter than the other bullets'. Every exit path
 * destroys this object and decrements FlyingBeansNum once.
 */
using UnityEngine;

public class FireBulletScript : MonoBehaviour {

	GameCube targetScript;
	
	public const int FLY_FRAMES = 60;

	int _frameIndex;
	// Use this for initialization
	void Start () {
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
			// Unlike the type-changing bullets, this branch has no power-cube check: any target is
			// passed to DestroyMeByPower.
			if(targetScript!=null)
			{
				GameEngine.GetInstance().DisplayFireBurst(targetScript.GetCOX(), targetScript.GetCOY());
				targetScript.DestroyMeByPower(false);
			}
			
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;
		}

		Vector3 direction = (targetScript.transform.localPosition-transform.localPosition)/(FLY_FRAMES-_frameIndex);
		transform.localPosition += direction;
		// Lift factor 0.03 gives only 59 * 0.03 = 1.77 units at frame 1, so the arc is shallow.
		transform.localPosition += new Vector3(0,(FLY_FRAMES-_frameIndex) * 0.03f,0);
		
		
		
		Vector3 orig= transform.localPosition;
		if(orig.y > GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2, transform.localPosition.z);
		}
	}

	void FlyDownTweenCompleteHandle()
	{
	}

	public void SetTargetCube(GameCube tCube)
	{
		targetScript = tCube;
	}
}
