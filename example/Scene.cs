// The host's part: builds on the stand-in engine the scene that Unity would load for the game: the
// objects that the scripts find by name, the public fields that the scene sets, and the game's
// components. Art and sounds are blank placeholders.
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Stage i is placed at y = i * STAGE_GAP, e.g. stage 3 at y 360.
	/// </summary>
	public const int STAGE_GAP = 120;	// 地图上相邻关卡的距离

	/// <summary>
	/// Scripts look their objects up by name under a parent, so the names given here must match
	/// theirs.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static UILabel Label(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<UILabel>();
	}

	/// <summary>
	/// The sprite sits on a child named spriteName, while the behaviour T sits on the parent
	/// object.
	/// </summary>
	static void Animal<T>(GameObject parent, string name, string spriteName) where T : Component, new()
	{
		GameObject animal = Child(parent, name);
		Child(animal, spriteName).AddComponent<UISprite>();
		animal.AddComponent<T>();
	}

	/// <summary>
	/// A fresh scene; its behaviours start on the first frame, in the order they are added.
	/// </summary>
	public static void Build()
	{
		EngineLoop.Reset();

		new GameObject("AdBanner").AddComponent<AdBannerManager>();
		new GameObject("GoogleIABEventListener").AddComponent<MyGoogleIABEventListener>();
		new GameObject("GoogleIABInit").AddComponent<GoogleIABInit>();

		AudioClip[] clips = new AudioClip[20];
		for (int i = 0; i < clips.Length; i++)
			clips[i] = new AudioClip { name = "se" + i };
		new GameObject("MusicManager").AddComponent<MusicManager>().seClips = clips;

		GameObject uiRoot = new GameObject("UI Root");
		uiRoot.AddComponent<UIRoot>().manualHeight = 960;
		Child(uiRoot, "Camera").AddComponent<Camera>();

		// 游戏界面 (view 2)
		GameObject gameView = new GameObject("GameView");
		// GameEngine is added below only after these Anchor children exist, and its Start finds
		// the four panels by these names; renaming any of them breaks that lookup.
		GameObject engine = Child(gameView, "GameEngine");
		GameObject anchor = Child(engine, "Anchor");
		foreach (string panel in new[] { "GamePanel", "BackgroundPanel", "BackgroundTilePanel", "PowerPanel" })
			Child(anchor, panel).AddComponent<UIPanel>();
		GameObject hint = Child(anchor, "GameHint");
		hint.AddComponent<UISprite>();
		hint.AddComponent<GameHint>();
		Child(anchor, "Chui").AddComponent<ChuiScript>();
		engine.AddComponent<GameEngine>();
		uiRoot.AddComponent<MyUIRoot>();

		GameObject desc = Child(gameView, "StageDescPanel");
		StageDescPanel descPanel = desc.AddComponent<StageDescPanel>();
		descPanel.stageLabel = Label(desc, "Stage");
		descPanel.targetLabel = Label(desc, "Target");
		Child(desc, "Blank").AddComponent<StageDescBlankClick>();
		GameObject target = Child(gameView, "StageTarget");
		target.AddComponent<StageTargetObj>().targetLabel = Label(target, "Target");
		GameObject wenHao = Child(gameView, "WenHao");
		wenHao.AddComponent<UISprite>();
		wenHao.AddComponent<WenHaoSniff>();

		GameObject pausePrefab = new GameObject("PauseWindowPrefab");
		// The prefab is left inactive and handed to PauseWindow through pauseWindowPrefab.
		pausePrefab.SetActive(false);
		Child(pausePrefab, "Resume").AddComponent<PauseResumeButton>();
		Child(pausePrefab, "Back").AddComponent<PauseBackButton>();
		GameObject restart = Child(pausePrefab, "Restart");
		restart.AddComponent<PauseRestartButton>()._coinsLabel = Label(restart, "Coins");
		new GameObject("PauseWindow").AddComponent<PauseWindow>().pauseWindowPrefab = pausePrefab;

		GameObject message = new GameObject("MessageWindow");
		MessageWindow window = message.AddComponent<MessageWindow>();
		window.titleLabel = Label(message, "Title");
		window.textLabel = Label(message, "Text");
		// Lives under the game view; MessageWindow.StageFailedClose deactivates it.
		window.stageFailedWindow = Child(gameView, "StageFailedWindow");

		// 地图 (view 1)
		GameObject mapView = new GameObject("MapView");
		GameObject map = Child(mapView, "MapPanel");
		map.AddComponent<UIPanel>();
		GameObject content = Child(map, "AAATempO");
		// Stages run from 1 to STAGE_NUM upward on the map; each StageClickScript gets its number,
		// which UpdateStatus uses to build its record keys.
		for (int i = 1; i <= MapPanel.STAGE_NUM; i++)
		{
			GameObject stage = Child(content, "Stage" + i);
			stage.transform.localPosition = new Vector3(0, i * STAGE_GAP, 0);
			stage.AddComponent<UISprite>();
			stage.AddComponent<StageClickScript>().stage = i;
		}
		Child(content, "Player-Obj");
		// Program reads this MapPanel's localPosition.y after the frames have run.
		map.AddComponent<MapPanel>().contentWrapperObj = content;
		Animal<CowScript>(mapView, "Cow", "cowSprite");
		Animal<SheepScript>(mapView, "Sheep", "sheepSprite");
		Animal<FishJumpScript>(mapView, "Fish", "fishSprite");
		Animal<WaterFlowScript>(mapView, "Water", "waterFlow");
		Child(mapView, "Bird").AddComponent<BirdFlyScript>();

		// The array order fixes the view numbers in the comments above: mapView first, gameView
		// second.
		new GameObject("UIManager").AddComponent<UIManager>().views = new[] { mapView, gameView };
	}
}
