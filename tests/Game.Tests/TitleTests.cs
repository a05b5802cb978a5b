using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class TitleTests : HostTest {
	static TitleManager ShowTitle() {
		Host.Boot();
		SceneManager2.instance.Load("Title");
		Player.Run(2);
		return GameObject.Find("TitleManager").GetComponent<TitleManager>();
	}

	[Fact]
	public void StartGoesToTheStageSelectOrToTheCageOnceCageStartIsSet() {
		TitleManager title = ShowTitle();
		Assert.True(title.androidMoreButton.activeSelf);
		Assert.False(title.iOSMoreButton.activeSelf);
		GameObject.Find("StartButton").SendMessage("OnClick");
		Player.Frame();
		Assert.Equal("StageSelect000", Application.loadedLevelName);
		Assert.Contains("TouchSound", MasterAudio.Played);
		Player.Run(2);

		SaveData.instance.data.cageStartFlag = true;
		SceneManager2.instance.Load("Title");
		Player.Run(2);
		GameObject.Find("StartButton").SendMessage("OnClick");
		Player.Run(2);
		Assert.Equal("Cage", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("CageManager"));
	}

	[Fact]
	public void TheExitDialogFollowsTheReferrerFlagAndPositiveQuits() {
		TitleManager title = ShowTitle();
		Assert.True(title.adExitDialog.activeSelf);
		Assert.False(title.adExitDialogReferrer.activeSelf);
		MainManager.instance.adReferrerFlag = true;
		MainManager.instance.backbuttonAdFlag = true;
		Player.Frame();
		Assert.False(title.adExitDialog.activeSelf);
		Assert.False(title.adExitDialogReferrer.activeSelf);
		Input.Hold(KeyCode.Escape, true);
		Player.Frame();
		Input.Hold(KeyCode.Escape, false);
		Player.Run(2);
		Assert.True(title.adExitDialogReferrer.activeSelf);

		SaveData.instance.data.coinNum = 7;
		title.gameObject.SendMessage("Positive");
		Assert.True(Player.Quitting);
		Assert.Contains("\"coinNum\":7", PlayerPrefs.GetString("SaveData"));
	}

	[Fact]
	public void TheTitlesAdOpensOnceEnoughStagesHaveStarsAndAnAdIsLoaded() {
		ShowTitle();
		TitleAdOpner opener = GameObject.Find("TitleAdOpner").GetComponent<TitleAdOpner>();
		Cross.Android.Ad.AdManager.IsLoaded = true;
		Player.Frame();
		Assert.Equal(0, opener.adController.shown);
		for(int i = 1; i < DiamondShop.AdDispStage; i++) { SaveData.instance.data.stageStars.Add(1); }
		Player.Run(3);
		Assert.Equal(1, opener.adController.shown);
	}

	[Fact]
	public void TouchMessageWakesItsTargetsSendsThemAndLoadsItsScene() {
		Host.Boot();
		CountDown target = Player.Create<CountDown>(c => c.sendObjects = new List<CountDown.SendObject>());
		target.gameObject.SetActive(false);
		TouchMessage button = Player.Create<TouchMessage>(t => {
			t.nextSceneName = "Ranking";
			t.sendObjects = new List<TouchMessage.SendObject> { new TouchMessage.SendObject(target.gameObject, "CountDownStop", "") };
		});
		target.backSprite.fillAmount = 0.5f;
		button.gameObject.SendMessage("OnClick");
		Assert.True(target.gameObject.activeSelf);
		Player.Frame();
		Assert.Equal(0.5f, target.backSprite.fillAmount);
		Assert.Equal("Ranking", Application.loadedLevelName);
	}

	static string BackFrom(string scene) {
		SceneManager2.instance.Load(scene);
		Player.Frame();
		// The stage select, the cage and the rankings hold their own.
		if(GameObject.Find("AndroidBackButtonCustom") == null) { Player.Create<AndroidBackButtonCustom>(); }
		Player.Frame();
		Input.Hold(KeyCode.Escape, true);
		Player.Frame();
		Input.Hold(KeyCode.Escape, false);
		Player.Frame();
		return Application.loadedLevelName;
	}

	[Fact]
	public void TheBackKeyGoesWhereEachSceneSays() {
		Host.Boot();
		Assert.Equal("Title", BackFrom("Title"));
		Assert.Equal("Title", BackFrom("StageSelect000"));
		Assert.Equal("StageSelect000", BackFrom("Cage"));
		SaveData.instance.data.cageStartFlag = true;
		Assert.Equal("Cage", BackFrom("StageSelect000"));
		Assert.Equal("Title", BackFrom("Cage"));
		VisitManager.VisitMode = true;
		Assert.Equal("Cage", BackFrom("Cage"));
		VisitManager.VisitMode = false;
		Assert.Equal("StageSelect000", BackFrom("Ranking"));
	}
}
