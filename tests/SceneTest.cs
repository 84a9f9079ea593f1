/*
 * Provides the shared fixture for the scene tests. Each test instance captures console output in
 * log, resets the static purchase and continue state that singletons keep between tests, fixes a
 * 640x960 screen, rebuilds the scene and runs one frame. Dispose restores the console and switches
 * paying off. Helpers wrap singleton access, object lookup by name and reflection on non-public
 * instance members.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene and runs its first frame, with what the game logs kept in log.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter _console = Console.Out;

	protected SceneTest()
	{
		Console.SetOut(log);
		GoogleIAB.SetPaying(false);
		IAPConnection.GetInstance().Purchasing = false;
		PackageManager.GetInstance().IsFreeContinue = false;
		Screen.width = 640;
		Screen.height = 960;
		Scene.Build();
		EngineLoop.RunFrames(1);
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		GoogleIAB.SetPaying(false);
	}

	protected static GameEngine Engine { get { return GameEngine.GetInstance(); } }
	protected static StageManager Stages { get { return StageManager.GetInstance(); } }

	protected static T Find<T>(string name) where T : Component
	{
		// Dereferences the lookup directly, so a missing name throws, unlike Cube, which returns
		// null.
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static GameCube Cube(int x, int y)
	{
		GameObject obj = GameObject.Find("Cube" + x + "_" + y);
		return obj == null ? null : obj.GetComponent<GameCube>();
	}

	protected static object Field(object obj, string name)
	{
		// Only non-public instance fields are found; a public or misspelt name gives a null
		// FieldInfo and the call throws.
		return obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
	}

	protected static void SetField(object obj, string name, object value)
	{
		obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obj, value);
	}

	protected static object Call(object obj, string name)
	{
		return obj.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(obj, null);
	}

	// 进入某一关的游戏界面
	protected static void Play(int stage)
	{
		Stages.GotoStage(stage);
		UIManager.GetInstance().ShowView(2);
	}
}
