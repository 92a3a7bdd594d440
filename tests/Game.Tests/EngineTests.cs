using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine behaviours the game's own classes rely on, seen through those classes.
public class EngineTests
{
	[Fact]
	public void BackButtonBuildsItsChildThatIsFoundByPath()
	{
		EngineLoop.Reset();
		new GameObject("SpriteManager").AddComponent(typeof(Camera));
		GameObject template = Prefab.Build("{\"name\":\"Menu\",\"children\":[{\"name\":\"Corner\",\"components\":[{\"type\":\"BackButton\"}]}]}");
		GameObject menu = Object.Instantiate(template) as GameObject;
		Assert.Null(GameObject.Find("Menu(Clone)/Corner/Back"));

		(GameObject.Find("Menu(Clone)/Corner").GetComponent("BackButton") as BackButton).SetActive(true);
		GameObject back = GameObject.Find("Menu(Clone)/Corner/Back");

		Assert.NotNull(back);
		Assert.NotNull(back.GetComponent("BoxCollider"));
		Assert.Same(menu.transform, back.transform.parent.parent);
	}

	// Scene puts each scene's prefab file under itself; the back button's Escape goes up to the
	// scene's class, which goes back to the main menu in place of it.
	[Fact]
	public void EscapeOnTheBackButtonReachesTheSceneClassAboveIt()
	{
		using (new Device())
		{
			SceneManager.SetScene(SceneType.SingleMission);
			Device.Frames(2);
			Assert.NotNull(GameObject.Find("Scene/SingleMission(Clone)/BackButton"));

			Input.PressKey(KeyCode.Escape);
			Device.Frames(3);

			Assert.Equal(SceneType.MainMenu, SceneManager.currentSC);
			Assert.Null(GameObject.Find("Scene/SingleMission(Clone)"));
			Assert.NotNull(GameObject.Find("Scene/MainMenu(Clone)"));
		}
	}

	// CharacterGesture.Start makes the timer that Update steps on every menu screen.
	[Fact]
	public void AGameClassStartsBeforeItsFirstUpdate()
	{
		using (new Device())
		{
			SceneManager.SetScene(SceneType.MainMenu);
			Device.Frames(2);

			new GameObject("Gesture").AddComponent(typeof(CharacterGesture));
			Device.Frames(1);

			Assert.Empty(Debug.Exceptions);
		}
	}
}
