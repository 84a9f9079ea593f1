using UnityEngine;

/// <summary>
/// 锤子：the hammer object; GameEngine moves it away when hammer mode ends.
/// </summary>
public class ChuiScript : MonoBehaviour {
	private static ChuiScript _instance;

	void Start () {
		_instance = this;
	}

	public static ChuiScript GetInstance(){
		return _instance;
	}
}
