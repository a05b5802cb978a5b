/*
 * Covers two scene systems. SceneManager2 loads Unity levels by name and boots to Title through
 * StartManager. SceneManager swaps between scene objects behind a fading load screen. TouchUtility
 * clicks either change the SceneManager scene or forward messages to other objects up to a limit.
 * Switcher builds a SceneManager with a title object and a game object in develop-off mode.
 */
using UnityEngine;
using Xunit;

public class SceneTests : HostTest {
	[Fact]
	public void BootLoadsTitleOnTheSecondUpdateAndKeepsSceneManager2() {
		new GameObject("SceneManager2").AddComponent<SceneManager2>();
		new GameObject("StartManager").AddComponent<StartManager>();
		Player.Frame();
		// On the first update nothing is loaded yet; the title only comes on the second.
		Assert.Equal("", Application.loadedLevelName);
		Player.Frame();
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.True(SceneManager2.instance != null);
		// StartManager is gone after loading the title while SceneManager2 stays, and later frames
		// don't load again.
		Assert.Null(GameObject.Find("StartManager"));
		Player.Run(5);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	static SceneManager Switcher(GameObject title, GameObject game) {
		return Player.Create<SceneManager>(s => {
			// Develop mode off with no scene picked, so the manager starts at its title object.
			s.develop = new SceneManager.Develop(false, SceneManager.Scene.None);
			s.sceneObject = new[] {
				new SceneManager.SceneObject(title, SceneManager.Scene.Title),
				new SceneManager.SceneObject(game, SceneManager.Scene.Game)
			};
		});
	}

	[Fact]
	public void SceneChangeFadesOutSwapsTheSceneObjectAndFadesIn() {
		var title = new GameObject("Title");
		var game = new GameObject("Game");
		SceneManager scenes = Switcher(title, game);
		Assert.Same(scenes, Global.scene);
		Assert.Same(scenes, scenes.load.scene);
		// Seventy frames let the opening fade finish and hide the load screen.
		Player.Run(70);
		Assert.True(title.activeSelf);
		Assert.False(game.activeSelf);
		Assert.False(scenes.load.gameObject.activeSelf);

		scenes.SceneChange(SceneManager.Scene.Game);
		Player.Run(16);
		Assert.True(scenes.load.background.enabled);
		// Sixteen frames in, the screen is mid fade-out (alpha between 0.3 and 0.7) and the old
		// scene still shows. Twenty more swap the objects, and thirty-five more finish the
		// fade-in.
		Assert.InRange(scenes.load.background.alpha, 0.3f, 0.7f);
		Assert.True(title.activeSelf);
		Player.Run(20);
		Assert.True(game.activeSelf);
		Assert.False(title.activeSelf);
		// The game object is shown at the scene root, not under the load screen.
		Assert.Null(game.transform.parent);
		Player.Run(35);
		Assert.False(scenes.load.gameObject.activeSelf);
		Assert.False(scenes.load.background.enabled);
		Assert.Equal(SceneManager.Scene.Game, scenes.scene);
	}

	[Fact]
	public void TouchUtilityClickChangesTheSceneOrSendsItsMessagesWithinItsLimit() {
		var game = new GameObject("Game");
		SceneManager scenes = Switcher(new GameObject("Title"), game);
		Player.Run(70);
		TouchUtility toGame = Player.Create<TouchUtility>(t => t.scene = SceneManager.Scene.Game);
		Assert.Equal("TouchUtility", toGame.name);
		toGame.gameObject.SendMessage("OnClick");
		Assert.True(toGame.GetClick());
		// GetClick is true once and is then used up.
		Assert.False(toGame.GetClick());
		Player.Run(70);
		Assert.True(game.activeSelf);

		Palette palette = Player.Create<Palette>(p => p.mode = 7);
		TouchUtility button = Player.Create<TouchUtility>(t => {
			// With a limit of one, only the first click reaches the palette: the second leaves
			// SelectMode at 1 and GetClick false.
			t.limit = 1;
			t.sendGameObject = new[] { new TouchUtility.SendGameObject(palette.gameObject, "OnClick") };
		});
		Player.Frame();
		button.gameObject.SendMessage("OnClick");
		Assert.Equal(7, Palette.SelectMode);
		Assert.True(button.GetClick());
		Palette.SelectMode = 1;
		button.gameObject.SendMessage("OnClick");
		Assert.Equal(1, Palette.SelectMode);
		Assert.False(button.GetClick());
	}
}
