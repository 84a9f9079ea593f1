// Stand-in for NGUI, the UI plug-in: its widgets are components that hold the values the game
// gives them. Nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UISprite : MonoBehaviour
{
	public float alpha = 1;
	public int depth;
	public string spriteName;

	/// <summary>
	/// Sizes the sprite to its image; there are no images here.
	/// </summary>
	public void MakePixelPerfect()
	{
	}
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}
