using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new player, no saved settings and no scene; the scene is then built
/// from the example's scene file and run by the stand-in engine, as the start runs it.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Unload();
		BrainCloudWrapper.client = new BrainCloud.BrainCloudClient();
		PlayerPrefs.DeleteAll();
		Application.levelAsked = null;
		GAME.riffle = GAME.pistol = 0;
		MENU.Rus_Eng = false;
		MENU.LVL_Slider = 0;
	}

	/// <summary>Signs in with these statistics, builds the scene and runs its first frame.</summary>
	protected static void Load(string scene, params string[] statistics)
	{
		Scene.SignIn(statistics);
		Scene.Build(scene);
		Engine.Frame();
	}

	protected static T Get<T>()
	{
		return Engine.objects.SelectMany(g => g.GetComponents<T>()).First();
	}

	/// <summary>A statistic as the server holds it now.</summary>
	protected static long Stat(string name)
	{
		long value = -1;
		BrainCloudWrapper.GetBC().PlayerStatisticsService.ReadAllPlayerStats((json, _) =>
			value = long.Parse(LitJson.JsonMapper.ToObject(json)["data"]["statistics"][name].ToString()));
		return value;
	}
}
