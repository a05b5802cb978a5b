using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cross;
using Cross.Android;
using Cross.Android.Analytics;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;

public class AdsSocialTests : HostTest {
	static bool Sent(LocalServer local, string category) {
		lock(local.server.players) {
			return local.server.players.actions.Any(a => a.fields["action_category"] == category);
		}
	}

	static GameServer.UserAction Action(LocalServer local, string category) {
		lock(local.server.players) {
			return local.server.players.actions.Single(a => a.fields["action_category"] == category);
		}
	}

	[Fact]
	public void AFinishedVideoFillsTheHeartMeterAndAFullMeterGivesALifeOnceADay() {
		using var local = new LocalServer();
		Host.Boot();
		SaveData.instance.data.chancePoint = 0;
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		DiamondShop.unityAdsType = DiamondShop.UnityAdsType.Daily;
		SaveData.instance.data.unityAdsHeartNum = DiamondShop.UnityAdsHeartMaxNum - 1;
		UnityAdsButton ads = Player.Create<UnityAdsButton>();
		GameObject button = Field<GameObject>(ads, "buttonObject");
		UISprite heart = Field<UISprite>(ads, "heartSprite");
		Player.Run(100);
		Assert.False(button.activeSelf);
		Assert.Equal(0.8f, heart.fillAmount, 3);
		Assert.Equal("1more videos.", Field<UILabel>(ads, "restNumLabel").text);

		MainManager.instance.adfurikunMovieRewardUtility.ready = true;
		Player.Frame();
		Assert.True(button.activeSelf);
		ads.gameObject.SendMessage("OnClick");
		Player.Run(12);
		Assert.InRange(heart.fillAmount, 0.85f, 0.99f);
		Player.Run(15);
		Assert.Equal(0f, heart.fillAmount);
		Assert.Equal(1, SaveData.instance.data.chancePoint);
		Assert.True(Field<MessageWindow>(ads, "getItemWindow").openFlag);
		Assert.Equal(0, SaveData.instance.data.unityAdsHeartNum);
		LocalServer.RunUntil(() => Sent(local, "111"));
		Assert.Equal("5", Action(local, "111").fields["action_state02"]);

		MainManager.instance.adfurikunMovieRewardUtility.ready = true;
		Player.Frame();
		Assert.False(button.activeSelf);
		Assert.Equal(1, SaveData.instance.data.unityAdsDaily);
	}

	[Fact]
	public void TheFirstFacebookLoginGivesDiamondsOnceAndLoginLogoutTogglesTheTargets() {
		Host.Boot();
		DiamondShop.FacebookFlag = true;
		GameObject invite = new GameObject("Invite");
		FacebookLoginButtonCustom login = Player.Create<FacebookLoginButtonCustom>(b => SetField(b, "toggle", new List<GameObject> { invite }));
		UILabel shown = Player.Create<UILabel>();
		FacebookLoginLogoutButtonCustom logout = Player.Create<FacebookLoginLogoutButtonCustom>(b => SetField(b, "target", new List<MonoBehaviour> { shown }));
		Player.Frame();
		login.gameObject.SendMessage("OnClick");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(0, SaveData.instance.data.diamondPoint);
		Assert.True(invite.activeSelf);

		FacebookManager.AcceptLogin = true;
		login.gameObject.SendMessage("OnClick");
		Assert.False(login.gameObject.activeSelf);
		Assert.False(invite.activeSelf);
		Assert.Equal(3, SaveData.instance.data.diamondPoint);
		Assert.Contains("\"diamondPoint\":3", PlayerPrefs.GetString("SaveData"));
		Player.Frame();
		Assert.False(shown.enabled);

		logout.gameObject.SendMessage("OnClick");
		Player.Frame();
		Assert.True(shown.enabled);
		login.gameObject.SetActive(true);
		Assert.True(invite.activeSelf);
		login.gameObject.SendMessage("OnClick");
		Player.Frame();
		Assert.False(shown.enabled);
		Assert.Equal(3, SaveData.instance.data.diamondPoint);

		Player.Create<FacebookAppRequestButtonCustom>().gameObject.SendMessage("OnClick");
		Assert.True(MainManager.instance.facebookInviteManager.inviteWindow.openFlag);
	}

	[Fact]
	public void SharesNeedTheAppSuccessCallsTheTargetAndLineGivesALifeWithinTheLimit() {
		using var local = new LocalServer();
		Host.Boot();
		SaveData.instance.data.chancePoint = 0;
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageJapanese);
		MessageWindow done = Player.Create<MessageWindow>();
		NormalTweetButton tweet = Player.Create<NormalTweetButton>(t => {
			t.twitterOnly = true;
			t.target = done.gameObject;
			t.methodName = "Open";
		});
		LineSendMessageButtonCustom line = Player.Create<LineSendMessageButtonCustom>(l => SetField(l, "limit", 1));
		Player.Frame();
		tweet.gameObject.SendMessage("OnClick");
		Assert.True(tweet.errorWindow.openFlag);
		Assert.Equal("インストールしてないよ！", tweet.errorLabel.text);
		Assert.False(done.openFlag);
		TwitterManager.IsExistApplication = true;
		tweet.gameObject.SendMessage("OnClick");
		Assert.True(done.openFlag);

		LineManager.IsExistApplication = true;
		line.gameObject.SendMessage("OnClick");
		LocalServer.RunUntil(() => SaveData.instance.data.chancePoint == 1);
		line.gameObject.SendMessage("OnClick");
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		Assert.Equal(1, SaveData.instance.data.chancePoint);
		Assert.Contains("\"chancePoint\":1", PlayerPrefs.GetString("SaveData"));
	}

	[Fact]
	public void TheStageShareBuildsItsTextAndReportsTheShareOnce() {
		using var local = new LocalServer();
		Host.Boot();
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageEnglish);
		SaveData.instance.data.stageStars = new List<int> { 3, 2 };
		StageShareButton share = Player.Create<StageShareButton>(s => {
			s.bodyText = "Stage 2 cleared!";
			s.stageNo = 2;
		});
		Player.Frame();
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		string serial = SaveData.instance.data.resisteredId;
		share.gameObject.SendMessage("OnClick");
		share.gameObject.SendMessage("OnClick");
		Assert.Equal(2, SocialConnector.SocialConnector.Shared.Count);
		Assert.Equal("Stage 2 cleared!\n\nLet's play together!\n\nSerial code : " + serial + "\n\nAndroid\n\n\n#animalslife_game", SocialConnector.SocialConnector.Shared[0][0]);
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		GameServer.UserAction action = Action(local, "201");
		Assert.Equal("2", action.fields["action_state01"]);
		Assert.Equal("0", action.fields["action_state02"]);
		Assert.Equal("5", action.fields["user_state03"]);
	}

	[Fact]
	public void TheScreenshotIsWrittenShownAndSharedWithItsText() {
		string storage = Path.Combine(Path.GetTempPath(), "game-storage-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(storage, "Android", "data", "app", "files"));
		try {
			using var local = new LocalServer();
			Host.Boot();
			PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageEnglish);
			ScreenShotButton shot = Player.Create<ScreenShotButton>();
			Player.Frame();
			LocalServer.RunUntil(() => JsonOperation.Running == 0);
			shot.gameObject.SendMessage("OnClick");
			Player.Run(5);
			UITexture texture = Field<UITexture>(shot, "targetTexture");
			ScreenShotShareButton share = Field<ScreenShotShareButton>(shot, "screenShotShareButton");
			Assert.True(Field<MessageWindow>(shot, "screenShotWindow").openFlag);
			Assert.True(texture.gameObject.activeSelf);
			Assert.Equal(1, texture.mainTexture.width);
			Assert.StartsWith(storage, share.textureUrl);
			Assert.True(File.Exists(share.textureUrl));
			Assert.Contains(AndroidJavaObject.Calls, c => c.StartsWith("android.media.MediaScannerConnection.scanFile"));
			Assert.Equal("Cute animals's Life!\n\nLet's play together!\n\nSerial code : " + SaveData.instance.data.resisteredId
				+ "\n\nAndroid\nhttp://app.example/android\n\n#forestlife_game", share.text);
			share.gameObject.SendMessage("OnClick");
			Assert.Equal(new[] { share.text, "", share.textureUrl }, SocialConnector.SocialConnector.Shared.Single());
		}
		finally {
			Restart();
			if(Directory.Exists(storage)) { Directory.Delete(storage, true); }
		}
	}

	[Fact]
	public void AnalyticsReachTheDeviceOnlyWithATrackerInTheScene() {
		AnalyticsManager.SendEvent("Stage", "Clear", "1");
		Player.Create<AnalyticsManager>(a => SetField(a, "id", "UA-1"));
		AnalyticsManager.SendScreenView("Cage");
		AnalyticsManager.SendEvent("Stage", "Clear", "1");
		Assert.Equal(new[] {
			"com.obveza.analytics.AnalyticsManager.sendScreenView(UA-1, Cage)",
			"com.obveza.analytics.AnalyticsManager.sendEvent(UA-1, Stage, Clear, 1)"
		}, AndroidJavaObject.Calls);
	}

	[Fact]
	public void GooglePlayGamesAsksOnceAndKeepsTheAnswer() {
		GooglePlayGamesLoginDialog dialog = Player.Create<GooglePlayGamesLoginDialog>();
		GooglePlayGamesLoginDialog again = Player.Create<GooglePlayGamesLoginDialog>();
		Player.Frame();
		Assert.Single(AlertDialog.Shown);
		Assert.True(again == null);
		dialog.gameObject.SendMessage("Negative", "", SendMessageOptions.RequireReceiver);

		Restart();
		Player.Create<GooglePlayGamesLoginDialog>();
		Player.Frame();
		Assert.Empty(AlertDialog.Shown);
	}
}
