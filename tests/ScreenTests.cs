/*
 * Drives the map, screen fitting, pause and restart windows and sprite animations frame by frame
 * through EngineLoop, checking positions, scales, sprite names and which objects exist. Each test
 * starts from the base class's freshly built 640x960 scene, and tests needing another screen size
 * or map state rebuild it. Helpers read map stage objects and sample one sprite per frame, so list
 * indices match frame offsets.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	static GameObject Stage(int n)
	{
		// Stage objects sit under the map's AAATempO child and are named Stage plus their number.
		return MapPanel.GetInstance().transform.Find("AAATempO").Find("Stage" + n).gameObject;
	}

	static string Sprite(GameObject obj)
	{
		return obj.GetComponent<UISprite>().spriteName;
	}

	static List<string> SpritesOver(string name, int frames)
	{
		var seen = new List<string>();
		for (int i = 0; i < frames; i++)
		{
			EngineLoop.RunFrames(1);
			// A hidden sprite, with alpha 0, is recorded as null, so gaps in an animation show up
			// in the list.
			seen.Add(GameObject.Find(name).GetComponent<UISprite>().alpha > 0 ? Sprite(GameObject.Find(name)) : null);
		}
		return seen;
	}

	[Fact]
	public void TheMapCentresOnTheNextStageAndShowsOnlyStagesNearTheView()
	{
		MapPanel map = MapPanel.GetInstance();
		// With nothing played, the map starts at -120 with stage 9 the last active one.
		Assert.Equal(-120, map.transform.localPosition.y);
		Assert.True(Stage(9).activeSelf);
		Assert.False(Stage(10).activeSelf);
		Assert.Equal("stageStar0", Sprite(Stage(1)));
		Assert.Equal("stageLocked", Sprite(Stage(2)));

		Stages.SyncToStageByFacebook(20);
		// After syncing to stage 20, the map centres on 21, the next stage, moving the panel down
		// and its clip range up by the same 21 gaps.
		map.GoStage(StageManager.HighestStage + 1);
		Assert.Equal(-21 * Scene.STAGE_GAP, map.transform.localPosition.y);
		// The pattern match falls back to 0 if the map has no UIPanel, which fails the check.
		Assert.Equal(21 * Scene.STAGE_GAP, map.GetComponent(typeof(UIPanel)) is UIPanel p ? p.clipRange.y : 0);
		Assert.False(Stage(1).activeSelf);
		Assert.True(Stage(29).activeSelf);
		Assert.False(Stage(30).activeSelf);
		Assert.StartsWith("stageStar", Sprite(Stage(20)));
		Assert.NotEqual("stageStar0", Sprite(Stage(20)));
		Assert.Equal("stageLocked", Sprite(Stage(22)));

		// Asking for 400 stops at 310, and a position past that, 311, comes back as the zero
		// vector.
		map.GoStage(400);
		Assert.Equal(-310 * Scene.STAGE_GAP, map.transform.localPosition.y);
		Assert.Same(Stage(1), map.GetStageObject(0));
		Assert.Same(Stage(310), map.GetStageObject(310));
		Assert.Equal(new Vector3(0, 5 * Scene.STAGE_GAP), map.GetStagePosition(5));
		Assert.Equal(new Vector3(0, 0), map.GetStagePosition(311));

		// A stage above the clamp limit the map starts with, 9798, is centred too.
		Scene.Build();
		// Syncing before the first frame lets the map's initial centring see stage 100 and centre
		// on 101.
		Stages.SyncToStageByFacebook(100);
		EngineLoop.RunFrames(1);
		map = MapPanel.GetInstance();
		Assert.Equal(-101 * Scene.STAGE_GAP, map.transform.localPosition.y);
		Assert.Equal(101 * Scene.STAGE_GAP, ((UIPanel)map.GetComponent(typeof(UIPanel))).clipRange.y);
	}

	[Fact]
	public void TheTourBurstsTheStagesOneByOne()
	{
		MapPanel.GetInstance().StartTourFromStage1();

		EngineLoop.RunFrames(24);	// 300 units a second reach stage 1 at 120
		Assert.Equal(0, Stage(1).transform.localScale.x);
		EngineLoop.RunFrames(30);
		// Thirty frames later, stage 1 is at half scale and stage 3 has not been reached yet.
		Assert.Equal(0.5f, Stage(1).transform.localScale.x);
		Assert.InRange(Stage(2).transform.localScale.x, 0.1f, 0.2f);	// stage 2 at 240 burst 6 frames ago
		Assert.Equal(1, Stage(3).transform.localScale.x);
		// 54 frames at 5 units a frame, from 300 a second, move the map down 270.
		Assert.Equal(-54 * 5, MapPanel.GetInstance().transform.localPosition.y, 3);
	}

	[Fact]
	public void TheScreenFitSetsCameraAndBoardWithAndWithoutTheBanner()
	{
		Screen.width = 1080;
		Screen.height = 1920;
		Scene.Build();
		EngineLoop.RunFrames(1);
		MyUIRoot root = MyUIRoot.GetInstance();
		Transform engine = GameEngine.GetInstance().transform;

		// Banner space at 1080x1920; disabling ads below raises it to 78 and lowers the board.
		Assert.Equal(36, root.GetMagicHeight());
		Assert.Equal(640f / 1080, root.UICameraSize(), 5);
		// Board scale and pixel distance both come out as 2 over the screen height.
		Assert.Equal(2f / 1920, engine.localScale.x, 7);
		Assert.Equal(-655f / 1920, engine.localPosition.y, 6);
		Assert.Equal(2f / 1920, root.PixelDist, 7);
		Transform anchor = engine.Find("Anchor");
		Assert.Equal(0.95f, anchor.localScale.x, 5);
		Assert.Equal(16, anchor.localPosition.x, 3);
		Assert.Equal(18, anchor.localPosition.y, 3);

		UserManager.GetInstance().AdDisabled = true;
		root.ResetGameEnginePos();
		Assert.Equal(78, root.GetMagicHeight());
		Assert.Equal(-740f / 1920, engine.localPosition.y, 6);

		// GetMagicHeight reads the current Screen size, so changing it without a rebuild already
		// gives 0 for 640x960.
		Screen.width = 640;
		Screen.height = 960;
		Assert.Equal(0, root.GetMagicHeight());
	}

	[Fact]
	public void ThePauseWindowResumesAndQuitsTheRound()
	{
		Play(1);
		PauseWindow.GetInstance().Show();
		GameObject first = GameObject.Find("Resume");
		PauseWindow.GetInstance().Show();
		// Showing again replaces the window; == is used rather than Assert.Null because a
		// destroyed object keeps its reference and only the overloaded equality reports it as
		// null.
		Assert.True(first == null);

		GameObject.Find("Resume").SendMessage("OnClick");
		Assert.Null(GameObject.Find("Resume"));
		Assert.Equal("se0", GameObject.Find("MusicManager").GetComponent<AudioSource>().clip.name);

		PauseWindow.GetInstance().Show();
		GameObject.Find("Back").SendMessage("OnClick");
		MessageWindow message = MessageWindow.GetInstance();
		Assert.True(message.gameObject.activeSelf);
		Assert.Equal("Quit Game", message.titleLabel.text);
		Assert.Equal("Are you sure give up this round?", message.textLabel.text);

		// Clicking the message window confirms the quit: the round's cubes are gone and the map
		// view replaces the game view.
		message.gameObject.SendMessage("OnClick");
		Assert.False(message.gameObject.activeSelf);
		Assert.Null(GameObject.Find("Back"));
		Assert.Null(Cube(4, 4));
		Assert.True(GameObject.Find("MapView") != null);
		Assert.Null(GameObject.Find("GameView"));
	}

	[Fact]
	public void RestartChargesTheCostAndRebuildsTheRound()
	{
		Play(2);
		PauseWindow.GetInstance().Show();
		EngineLoop.RunFrames(1);
		// The label shows the 900 coins a restart costs at stage 2.
		Assert.Equal("~900", GameObject.Find("Coins").GetComponent<UILabel>().text);
		GameCube cube = Cube(4, 4);

		// Too few coins: the purchase of the first coin pack starts, and fails unpaid.
		GameObject.Find("Restart").SendMessage("OnClick");
		Assert.Equal("Purchase failed! Try it later!", MessageWindow.GetInstance().textLabel.text);
		Assert.True(cube != null);
		Assert.NotNull(GameObject.Find("Restart"));

		// Adding 1000 and paying the 900 shown leaves 100.
		UserManager.GetInstance().AddCorns(1000);
		GameObject.Find("StageFailedWindow").SetActive(true);
		GameObject.Find("Restart").SendMessage("OnClick");
		Assert.Equal(100, UserManager.GetInstance().Corns);
		// The old cube is destroyed and a new one is built at the same cell, with stage, title and
		// targets reset for stage 2.
		Assert.True(cube == null);
		Assert.NotNull(Cube(4, 4));
		Assert.Equal(2, Stages.CurrentStage);
		Assert.Null(GameObject.Find("Restart"));
		Assert.Null(GameObject.Find("StageFailedWindow"));
		Assert.Equal("Stage 2", Find<UILabel>("Stage").text);
		Assert.Equal("0/1 0/1 0/2", Find<StageTargetObj>("StageTarget").targetLabel.text);
		Assert.Contains("Umeng.GA.Use Continue 1 900", log.ToString());
		Assert.Contains("Advertisement.Show", log.ToString());

		// With a free continue, the restart charges nothing and corns stay at 100.
		PackageManager.GetInstance().IsFreeContinue = true;
		PauseWindow.GetInstance().Show();
		GameObject.Find("Restart").SendMessage("OnClick");
		Assert.Equal(100, UserManager.GetInstance().Corns);
		Assert.Null(GameObject.Find("Restart"));
	}

	[Fact]
	public void TheQuestionMarkBobsWhileSniffing()
	{
		UIManager.GetInstance().ShowView(2);
		WenHaoSniff sniff = Find<WenHaoSniff>("WenHao");

		sniff.Sniff(true);
		EngineLoop.RunFrames(12);
		// The bob rises 5 in 12 frames, falls back to 0 by frame 24 and is halfway up again at
		// frame 30.
		Assert.Equal(5, sniff.transform.localPosition.y);
		EngineLoop.RunFrames(12);
		Assert.Equal(0, sniff.transform.localPosition.y);
		EngineLoop.RunFrames(6);
		Assert.Equal(2.5f, sniff.transform.localPosition.y, 3);

		sniff.Sniff(false);
		// After stopping, the icon settles at 0 and its iTween component is removed.
		EngineLoop.RunFrames(30);
		Assert.Equal(0, sniff.transform.localPosition.y);
		Assert.Null(sniff.gameObject.GetComponent<iTween>());
	}

	[Fact]
	public void TheMapAnimalsMove()
	{
		// Many frames are sampled so both cow images appear at least once.
		List<string> cow = SpritesOver("cowSprite", 3000);
		Assert.Contains("cow1", cow);
		Assert.Contains("cow2", cow);

		List<string> water = SpritesOver("waterFlow", 120);	// two loops of 30 images, two frames each
		// 120 frames hold each image 4 times, and the image after waterflow0001 appears two frames
		// later.
		Assert.Equal(4, water.FindAll(name => name == "waterflow0001").Count);
		Assert.Equal(4, water.FindAll(name => name == "waterflow0030").Count);
		Assert.Equal("waterflow0002", water[water.IndexOf("waterflow0001") + 2]);

		List<string> fish = SpritesOver("fishSprite", 3000);
		int jump = fish.IndexOf("fish0001");
		// The fish jump ends with fish0033 66 frames after fish0001, and the sprite is hidden the
		// following frame.
		Assert.Equal("fish0033", fish[jump + 66]);
		Assert.Null(fish[jump + 67]);

		// Clicking the sheep starts its animation, which shows sheep5 on the first sampled frame
		// and again 72 frames later.
		GameObject.Find("Sheep").SendMessage("OnClick");
		List<string> sheep = SpritesOver("sheepSprite", 74);
		Assert.Equal("sheep5", sheep[0]);
		Assert.Equal("sheep5", sheep[72]);
	}
}
