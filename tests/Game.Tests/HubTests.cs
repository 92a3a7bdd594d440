using System;
using System.Collections.Generic;
using System.IO;
using RenvoDex;
using UnityEngine;
using Xunit;

// The sign-in hub as the game reaches it (GalrarexHub, DRATADEXHub.plugin, Galrarex on the "Scene"
// object), and the sprites LinkedSpriteManager keeps.
public class HubTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "hubtests-" + Guid.NewGuid().ToString("N"));

	public HubTests()
	{
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable("HUB_STANDIN_DIR", Path.Combine(folder, "hub"));
		Application.persistentDataPath = Path.Combine(folder, "device");
	}

	public void Dispose()
	{
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	[Fact]
	public void LoginThroughGalrarexReachesTheSceneWithSuccessAndTheUserId()
	{
		HubResults scene = SceneWithGalrarex();

		SceneManager.script.galrarex.HubLogin("player1", "pass1");
		EngineLoop.Step(0.1f);
		EngineLoop.Step(0.1f);

		Assert.Equal(new object[] { WrpError.M_E_SUCCESS }, scene.results);
		Assert.Equal(1000001L, Document.currentHubUID);
		Assert.Equal("player1", GalrarexHub._lastLoginUsername);
		// The player info answer gives the member's country, KR.
		Assert.Equal(410, Document.country);
		Assert.Empty(UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void AWrongPasswordAnswersFailureWithAReason()
	{
		HubResults probe = new GameObject("Probe").AddComponent(typeof(HubResults)) as HubResults;

		DRATADEXHub.plugin.Login(probe.gameObject, "OnAnswer", "player1", "wrong");
		EngineLoop.Step(0.1f);

		JSONObject answer = Assert.Single(probe.answers);
		Assert.Equal(DRATADEXHub.RET_RESULT_FAILED, answer.GetField(DRATADEXHub.RET_RESULT).str);
		Assert.Equal(DRATADEXHubError.HUB_ERR_REASON_INVALID_INPUT_PARAM, answer.GetField(DRATADEXHub.RET_REASON).str);
	}

	[Fact]
	public void ACountryCodeGivesItsFlagPathAndAnUnknownOneNull()
	{
		Assert.Equal("jar:file://" + Application.dataPath + "!/res/raw/hub_flag_120.png", DRATADEXHub.plugin.GetCountryFlagImagePath("kr"));
		Assert.Null(DRATADEXHub.plugin.GetCountryFlagImagePath("zz"));
	}

	// A guest login puts the game in guest mode; the logout ends it, and with no session the
	// user id reads 0.
	[Fact]
	public void AGuestLoginAndItsLogoutReachTheScene()
	{
		HubResults scene = SceneWithGalrarex();

		GalrarexHub.TempLogin();
		EngineLoop.Step(0.1f);
		EngineLoop.Step(0.1f);
		Assert.True(GalrarexHub.IsLoginTempUser());
		Assert.NotEqual(0L, Document.currentHubUID);

		GalrarexHub.Logout();
		EngineLoop.Step(0.1f);

		Assert.Equal(new object[] { WrpError.M_E_SUCCESS, "logout" }, scene.results);
		Assert.False(GalrarexHub.IsLoginTempUser());
		Assert.Equal(0L, GalrarexHub.GetUniqueUserId());
	}

	// The login dialog answers through the event callback that Galrarex registers on waking.
	[Fact]
	public void TheLoginDialogReachesTheSceneThroughTheEventCallback()
	{
		HubResults scene = SceneWithGalrarex();
		GalrarexHub.Logout();
		EngineLoop.Step(0.1f);
		scene.results.Clear();

		GalrarexHub.ShowLogin();
		EngineLoop.Step(0.1f);
		EngineLoop.Step(0.1f);

		Assert.Equal(new object[] { WrpError.M_E_SUCCESS }, scene.results);
		Assert.NotEqual(0L, Document.currentHubUID);
		Assert.Equal(GalrarexHub.GetUniqueUserId(), Document.currentHubUID);
	}

	[Fact]
	public void LinkedSpriteManagerAddsHidesAndRemovesASprite()
	{
		SpriteMesh sm = new GameObject("SpriteManager").AddComponent(typeof(SpriteMesh)) as SpriteMesh;
		sm.gameObject.AddComponent(typeof(Camera));
		GameObject logo = new GameObject("Logo");
		logo.transform.localPosition = new Vector3(10f, 20f, 0f);

		// The logo's row is {1, 806, 342, 161}: left x, bottom y from the top, width, height.
		Sprite s = UISpriteController.AddSprite(logo, sm, UI_intro.info, (int)UI_intro.Index.I_LOGO);
		EngineLoop.Step(0.1f);
		Assert.Equal(new Vector2(1f / 1024f, 1f - 806f / 1024f), sm.Mesh.uv[s.mv2]);
		Assert.Equal(new Vector2(343f / 1024f, 1f - 645f / 1024f), sm.Mesh.uv[s.mv4]);
		Assert.Equal(logo.transform.position + s.v1, sm.Mesh.vertices[s.mv1]);

		UISpriteController.HideSprite(s);
		EngineLoop.Step(0.1f);
		Assert.Equal(Vector3.zero, sm.Mesh.vertices[s.mv1]);

		UISpriteController.ShowSprite(s);
		EngineLoop.Step(0.1f);
		Assert.Equal(logo.transform.position + s.v1, sm.Mesh.vertices[s.mv1]);

		sm.RemoveSprite(s);
		EngineLoop.Step(0.1f);
		Assert.Null(s.client);
		Assert.Equal(Vector3.zero, sm.Mesh.vertices[s.mv1]);
	}

	// The RunScene's "Scene" object as the program has it, with Scene and Galrarex; its current
	// scene is a probe. The Scene script wakes but does not run: scene swaps are not the hub's part.
	static HubResults SceneWithGalrarex()
	{
		GameObject scene = new GameObject("Scene");
		scene.active = false;
		Scene script = scene.AddComponent(typeof(Scene)) as Scene;
		script.objGame = new GameObject[1];
		script.cameraPSC = scene.AddComponent(typeof(Camera)) as Camera;
		script.myDebug = scene.AddComponent(typeof(MyDebug)) as MyDebug;
		script.galrarex = scene.AddComponent(typeof(Galrarex)) as Galrarex;
		script.objCurrentSC = new GameObject("Title(Clone)");
		script.objCurrentSC.transform.parent = scene.transform;
		script.enabled = false;
		scene.active = true;
		SceneManager.SetScript();
		return script.objCurrentSC.AddComponent(typeof(HubResults)) as HubResults;
	}
}

// What the hub and Galrarex send to an object, in order.
public class HubResults : MonoBehaviour
{
	public readonly List<object> results = new List<object>();
	public readonly List<JSONObject> answers = new List<JSONObject>();

	void GalrarexHubResult(int result)
	{
		results.Add(result);
	}

	void GalrarexHubLogoutResult()
	{
		results.Add("logout");
	}

	void OnAnswer(string json)
	{
		answers.Add(new JSONObject(json));
	}
}

// LinkedSpriteManager with the mesh it builds in view.
public class SpriteMesh : LinkedSpriteManager
{
	public Mesh Mesh { get { return mesh; } }
}
