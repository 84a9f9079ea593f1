using UnityEngine;

/// <summary>
/// 界面：view 1 is the map, view 2 the game. The game opens on the map.
/// </summary>
public class UIManager : MonoBehaviour {
	public GameObject[] views;

	private static UIManager _instance;

	void Start () {
		_instance = this;
		ShowView(1);
	}

	public static UIManager GetInstance(){
		return _instance;
	}

	// 显示第n个界面，隐藏其他；显示游戏时建立本局的棋盘
	public void ShowView(int n)
	{
		for (int i = 0; i < views.Length; i++)
			views[i].SetActive(i == n - 1);
		if (n == 2)
			GameEngine.GetInstance().InitGame();
	}
}
