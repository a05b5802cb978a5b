/*
 * These tests drive windows for the name, animal name, help pages, device change and results.
 * Host.Boot sets up SaveData before each test. Tests that need the network start a LocalServer,
 * which is disposed when the test ends. LocalServer.RunUntil keeps the game running until a
 * condition on the client or server state holds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WindowTests : HostTest {
	[Fact]
	public void ThePlayersNameIsSavedAndSentWhileAnEmptyOneIsRefused() {
		using var local = new LocalServer();
		Host.Boot();
		NameInputWindow input = Player.Create<NameInputWindow>();
		Player.Frame();
		input.Open();
		Assert.True(input.window.openFlag);
		// An empty name is refused and the window stays open. Random then fills in a name that is
		// not empty.
		input.inputName.text = "";
		input.gameObject.SendMessage("SaveUserName");
		Assert.True(input.window.openFlag);
		input.Random();
		Assert.NotEqual("", input.inputName.text);
		input.inputName.text = "Mika";
		// Saving "Mika" closes the window, stores the name, and sets AlreadyNameInputFlag. The
		// server's user keyed by Global.deviceId receives the name later, so the test waits for it
		// with RunUntil.
		input.gameObject.SendMessage("SaveUserName");
		Assert.False(input.window.openFlag);
		Assert.Equal("Mika", SaveData.instance.data.userName);
		Assert.True(NameInputWindow.AlreadyNameInputFlag);
		LocalServer.RunUntil(() => local.server.players.users.TryGetValue(Global.deviceId, out GameServer.User u) && u.name == "Mika");
	}

	[Fact]
	public void AnAnimalsNameGoesToItsRowInTheDatabase() {
		Host.Boot();
		// The cat row is inserted first so that the save has a row to update. OpenCatName opens it
		// with 4 and 2, the same pair that GetDataItemOne reads back.
		SaveData.instance.oRMAccess.InsertDataItem(ORMAccess.CategoryType.Cat, 4, 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Get);
		NameInputWindow input = Player.Create<NameInputWindow>(n => n.catNameFlag = true);
		Player.Frame();
		input.OpenCatName("", 4, 2);
		input.inputName.text = "Kuro";
		input.gameObject.SendMessage("SaveUserName");
		Assert.Equal("Kuro", SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 4, 2).name);
	}

	[Fact]
	public void HelpPagesTurnWithinTheirBoundsAndTheEndKeepsTheFlag() {
		Host.Boot();
		// The language is set to English so the help uses spriteNameEn. The three registered text
		// assets match paperMax 3.
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		for(int page = 1; page <= 3; page++) { Player.RegisterResource("help_en_" + page, new TextAsset("") { name = "help_en_" + page }); }
		HelpManager help = Player.Create<HelpManager>(h => h.helpStatusList = new List<HelpManager.HelpStatus> {
			new HelpManager.HelpStatus { spriteNameEn = "help_en_", paperMax = 3, tabSpriteList = new List<UISprite>(), tabLabelList = new List<UILabel>() }
		});
		help.resourcesBytesLoader.material = new Material();
		help.resourcesBytesLoader.gameObject.AddComponent<Renderer>();
		Player.Frame();
		help.OpenHelp();
		Assert.Equal("1/3", help.pageIndexLabel.text);
		Assert.False(help.prevPaperButton.gameObject.activeSelf);
		// The texture name is read back through the loader's Renderer, which is why a material and
		// a Renderer are added above.
		Assert.Equal("help_en_1", help.resourcesBytesLoader.GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		// Three NextPaper calls from page 1 stop at 3/3, where the end object shows and the next
		// button hides. Going back with PrevPaper leaves HelpFlag unset, and only EndPaper hides
		// the paper and sets it.
		help.gameObject.SendMessage("NextPaper");
		help.gameObject.SendMessage("NextPaper");
		help.gameObject.SendMessage("NextPaper");
		Assert.Equal("3/3", help.pageIndexLabel.text);
		Assert.True(help.endObject.activeSelf);
		Assert.False(help.nextPaperButton.gameObject.activeSelf);
		help.gameObject.SendMessage("PrevPaper");
		Assert.Equal("2/3", help.pageIndexLabel.text);
		Assert.False(help.HelpFlag);
		help.gameObject.SendMessage("EndPaper");
		Assert.False(help.helpPaper.activeSelf);
		Assert.True(help.HelpFlag);
	}

	[Fact]
	public void DeviceChangeShowsACodeAndTheNewDeviceTakesOverTheData() {
		using var local = new LocalServer();
		Host.Boot();
		// The language is set to English because the error text is checked in English below.
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		SaveData.instance.data.userName = "Old";
		SaveData.instance.data.coinNum = 300;
		DeviceChangeCode change = Player.Create<DeviceChangeCode>(d => {
			d.changeDesLabelList = new List<UILabel>();
			d.invitaionDesLabelList = new List<UILabel>();
		});
		Player.Frame();
		// A status that isn't saved leaves the button working.
		System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		change.DeviceLoadChangeCode();
		// The two frames let the failed attempt finish before the server URL is set.
		Player.Run(2);
		System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", local.server.url);
		change.DeviceLoadChangeCode();
		LocalServer.RunUntil(() => change.codeWindow.openFlag);
		string code = change.changeCodeLabel.text;
		string serial = change.invitationCodeLabel.text;
		Assert.NotEqual("", serial);

		// Changing deviceId and clearing coins makes the client act as a new device. The wrong
		// code "000" opens the error window. The shown code then brings back 300 coins and the
		// name "Old", and one frame later the Title level is loaded.
		Global.deviceId = "new-device";
		SaveData.instance.data.coinNum = 0;
		change.uiInputInvitationCode.text = serial;
		change.uiInputChangeCode.text = "000";
		change.DeviceExecuteDeviceChange();
		LocalServer.RunUntil(() => change.errorWindow.openFlag);
		Assert.Equal("Invalid code.", change.errorLabel.text);
		change.uiInputChangeCode.text = code;
		change.DeviceExecuteDeviceChange();
		LocalServer.RunUntil(() => SaveData.instance.data.coinNum == 300);
		Assert.Equal("Old", SaveData.instance.data.userName);
		Player.Frame();
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void ResultWindowFadesItsLogoInThenShowsTheScoreWindow() {
		ResultWindow result = Player.Create<ResultWindow>();
		result.score.currentValue = 1200;
		// The result window starts inactive. After Open, the score window is still closed at 30
		// frames and open by 65, with its label showing 1200.
		Assert.False(result.gameObject.activeSelf);
		result.Open();
		Player.Run(30);
		Assert.False(result.window.openFlag);
		Player.Run(35);
		Assert.True(result.window.openFlag);
		Assert.Equal("1200", result.scoreLabel.text);
	}
}
