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
}
