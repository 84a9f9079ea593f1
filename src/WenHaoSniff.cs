/*
 * Animates a sprite in two self-repeating tween loops. The scale loop alternates between scaleMin
 * and scaleMax, each completion starting the opposite tween. Sniff(true) starts a bob loop that
 * moves the sprite 5 units up and back through MoveDownFinish and MoveUpFinish; Sniff(false) lets
 * it end at origPosition. Start must run first, because the loop targets are computed from the
 * position it records.
 */
using UnityEngine;

public class WenHaoSniff : MonoBehaviour {
	/// <summary>
	/// Width and height grow together by about 8 percent, keeping the aspect ratio.
	/// </summary>
	Vector3 scaleMin = new Vector3(120,84,1);
	Vector3 scaleMax = new Vector3(130,91,1);
	float tweenTime;

	UISprite _sprite;
	float rotateSpeed;
	Vector3 origPosition;
	
	bool sniff;
	// Use this for initialization
	void Start () {
		tweenTime = 0.2f;
		rotateSpeed = 100;
		_sprite = GetComponent (typeof(UISprite)) as UISprite;

		origPosition = this.transform.localPosition;

		sniff = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(sniff)
		{
		}
	}

	void FadeInFinish()
	{
		// Each scale callback starts the opposite tween, so once begun the pulse repeats with no
		// stop flag.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scaleMin, "time", tweenTime, "islocal", true, "onComplete", "FadeOutFinish", "onCompleteTarget", gameObject));		
	}
	
	void FadeOutFinish()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scaleMax, "time", tweenTime, "islocal", true, "onComplete", "FadeInFinish", "onCompleteTarget", gameObject));		
	}
	

	/// <summary>
	/// Each move callback checks sniff first; turning sniff off ends the loop after the current
	/// tween finishes, back at the original position.
	/// </summary>
	void MoveUpFinish()
	{
		if (!sniff)
		{
			transform.localPosition = origPosition;
			return;
		}
		iTween.MoveTo (gameObject, iTween.Hash (
		"position", origPosition, "time", tweenTime,"islocal",true,"onComplete","MoveDownFinish","onCompleteTarget",gameObject));	
	}

	void MoveDownFinish()
	{
		// Returns without snapping; this callback fires after a downward move, so the sprite is
		// already at origPosition.
		if (!sniff)
						return;
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(origPosition.x,origPosition.y+5,origPosition.z), 
		                                        "time", tweenTime,
		                                        "islocal", true,
		                                        "onComplete", "MoveUpFinish",
		                                        "onCompleteTarget", gameObject));	
	}

	public void Sniff(bool f)
	{
		sniff = f;
		// Begins with the upward leg; MoveUpFinish then returns the sprite and the callbacks
		// alternate while sniff stays true.
		if (f) {
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(origPosition.x,origPosition.y+5,origPosition.z), 
			                                        "time", tweenTime,
			"islocal", true,
			"onComplete", "MoveUpFinish",
			"onCompleteTarget", gameObject));
		}
	}

}
