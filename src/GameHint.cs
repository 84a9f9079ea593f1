/*
 * Animates a hint marker that travels along a path of board cells and loops back to the start.
 * Show copies a flat array of row and column pairs, places the sprite on the first cell and starts
 * a linear tween to the next cell. Each tween's completion handler moves on to the next pair, and
 * Hide stops the chain by clearing display.
 */
using UnityEngine;

public class GameHint : MonoBehaviour {
	private static GameHint _instance;
	private UISprite _sprite;
	
	private float tweenTime = 0.9f;
	private int[] points;
	private int displayIndex = 1;

	private Quaternion _origRotation;
	private bool display;
	// Use this for initialization
	void Start () {
		_instance = this;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_origRotation = transform.localRotation;
		_sprite.alpha = 0f;
		_sprite.depth = 100;
		display = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static GameHint GetInstance(){
		return _instance;
	}
	
	public void Show(int[] pointsArray)
	{
		//物品需要设置position
		display = true;
		displayIndex = 1;
		_sprite.alpha = 1f;
		points = new int[pointsArray.Length];
		for (var i = 0; i < points.Length; ++i)
			points[i] = pointsArray[i];

		// At least two cells (four ints) are needed, because the first tween reads entries 2 and
		// 3.
		transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0],  points[1]);
		TweenToNext();
	}

	public void Hide() {
		display = false;
		_sprite.alpha = 0f;
	}

	private void TweenToNext() {
		if (!display)
			return;
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", GameEngine.GetInstance().GetCubePosition(points[displayIndex * 2],
				points[displayIndex * 2 + 1]),
			"time", tweenTime,
			"easetype", iTween.EaseType.linear,
			"islocal", true,
			"onComplete", "tweenCompleteHandle",
			"onCompleteTarget", gameObject));
	}

	void tweenCompleteHandle() {
		if (!display) 
			return;
		
		displayIndex++;
		// With 6 ints (three cells) the index goes 1, 2, then 3 fails the test because 8 > 6. The
		// marker then jumps back to cell 0 and tweens to cell 1 again.
		if ((displayIndex * 2 + 2) > points.Length) {
			displayIndex = 1;
			// reset position
			transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0], points[1]);
		}
		TweenToNext();
	}
}
