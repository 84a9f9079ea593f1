/*
 * Runs the program's entry point and checks its log for billing setup, stage 1 being built and the
 * map centring, and also checks JsonHelper's array wrapping.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void TheStartSetsUpBillingBuildsStage1AndCentresTheMap()
	{
		typeof(Scene).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });

		string output = log.ToString();
		Assert.Contains("billingSupportedEvent", output);
		Assert.Contains("total skus: 15", output);
		Assert.Contains("GameEngine InitGame stage 1: 9x9, 77 cubes", output);
		Assert.Contains("MapPanel centred on stage 1", output);
		Assert.True(GameObject.Find("MapView").activeSelf);
	}

	[Fact]
	public void JsonHelperRoundTripsAnArray()
	{
		// Parsing drops the spaces, and the array comes back wrapped under an array key.
		Assert.Equal("{\"array\":[3,2,1]}", JsonHelper.arrayToJson(JsonHelper.getJsonArray<int>("[3, 2, 1]")));
	}
}
