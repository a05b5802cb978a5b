/*
 * Drives whole scenes of the game through the host and checks what the game gives and reports for
 * video ads, Facebook login and invites, tweets, LINE messages and shares, as well as the banner,
 * analytics and the Google Play Games prompt. Most tests open a LocalServer, boot, set a language
 * or save values, load a scene and step frames with Player.Run or Player.Frame. They then wait
 * with LocalServer.RunUntil until no JSON operation is running before asserting. Sent and Action
 * read the user actions the server recorded while holding the lock on its players object.
 */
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
	/// <summary>
	/// True as soon as any recorded action has that category, which makes it a condition
	/// LocalServer.RunUntil can poll while the report is still on its way.
	/// </summary>
	static bool Sent(LocalServer local, string category) {
		lock(local.server.players) {
			return local.server.players.actions.Any(a => a.fields["action_category"] == category);
		}
	}

	/// <summary>
	/// Single throws when no action or more than one has the category, so each use also asserts
	/// that the report was sent exactly once.
	/// </summary>
	static GameServer.UserAction Action(LocalServer local, string category) {
		lock(local.server.players) {
			return local.server.players.actions.Single(a => a.fields["action_category"] == category);
		}
	}

	// Boots with texts in that language and shows the stage select, once the server has answered.
	static GameObject StageSelect(int language) {
		Host.Boot();
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, language);
		SceneManager2.instance.Load("StageSelect000");
		// Three frames let the scene start, and waiting until no JSON operation runs lets the
		// server's answers land before the caller looks at the UI.
		Player.Run(3);
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		return GameObject.Find("UI Root");
	}

	[Fact]
	public void TheHeadersVideoFillsTheHeartMeterAndAFullMeterGivesALifeOnceADay() {
		using var local = new LocalServer();
		StageSelect(MainManager.languageEnglish);
		UnityAdsButton ads = GameObject.Find("UnityAdsButton").GetComponent<UnityAdsButton>();
		GameObject button = Field<GameObject>(ads, "buttonObject");
		// No lives, the daily ad mode and a meter one video short of full, so the next watched
		// video fills it.
		SaveData.instance.data.chancePoint = 0;
		DiamondShop.unityAdsType = DiamondShop.UnityAdsType.Daily;
		SaveData.instance.data.unityAdsHeartNum = DiamondShop.UnityAdsHeartMaxNum - 1;
		// With no video ready the button stays hidden after 100 frames, and a click changes
		// neither the meter nor the label, which shows the one video still missing.
		Player.Run(100);
		Assert.False(button.activeSelf);
		ads.gameObject.SendMessage("OnClick");
		Assert.Equal(DiamondShop.UnityAdsHeartMaxNum - 1, SaveData.instance.data.unityAdsHeartNum);
		Assert.Equal("1 more videos.", Field<UILabel>(ads, "restNumLabel").text);

		// Marking the reward video ready shows the button on the next frame.
		MainManager.instance.adfurikunMovieRewardUtility.ready = true;
		Player.Frame();
		Assert.True(button.activeSelf);
		ads.gameObject.SendMessage("OnClick");
		// After the watched video and 27 frames the full meter empties, one life is added and the
		// get-item window is open.
		Player.Run(27);
		Assert.Equal(0f, Field<UISprite>(ads, "heartSprite").fillAmount);
		Assert.Equal(1, SaveData.instance.data.chancePoint);
		Assert.True(Field<MessageWindow>(ads, "getItemWindow").openFlag);
		// The category 111 report follows the reward, so the test waits for it before reading its
		// fields.
		LocalServer.RunUntil(() => Sent(local, "111"));
		Assert.Equal("5", Action(local, "111").fields["action_state02"]);

		// A second ready video on the same day keeps the button hidden, the day's count having
		// reached 1.
		MainManager.instance.adfurikunMovieRewardUtility.ready = true;
		Player.Frame();
		Assert.False(button.activeSelf);
		Assert.Equal(1, SaveData.instance.data.unityAdsDaily);
	}

	[Fact]
	public void TheSettingsFacebookLoginCanBePressedOnTheFirstStageSelectGivesNutsOnceAndLoginLogoutTogglesItsLabel() {
		using var local = new LocalServer();
		StageSelect(MainManager.languageEnglish);
		GameObject.Find("SettingButton").SendMessage("OnClick");
		GameObject login = GameObject.Find("FacebookLoginButton");
		// One frame after the settings open, the login button's collider is on, so it can be
		// pressed on the first stage select.
		Player.Frame();
		Assert.True(Field<BoxCollider>(login.GetComponent<FacebookLoginButtonCustom>(), "boxCollider").enabled);
		FacebookLoginLogoutButtonCustom logout = GameObject.Find("FacebookLoginLogoutButton").GetComponent<FacebookLoginLogoutButtonCustom>();
		MonoBehaviour label = Field<List<MonoBehaviour>>(logout, "target").Single();
		Player.Frame();
		// Without AcceptLogin the click does not log in and gives no nuts.
		login.SendMessage("OnClick");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(0, SaveData.instance.data.diamondPoint);

		FacebookManager.AcceptLogin = true;
		// A successful login hides the button, gives 3 nuts and writes them into the saved JSON
		// under SaveData.
		login.SendMessage("OnClick");
		Assert.False(login.activeSelf);
		Assert.Equal(3, SaveData.instance.data.diamondPoint);
		Assert.Contains("\"diamondPoint\":3", PlayerPrefs.GetString("SaveData"));
		Player.Frame();
		// The logout button's single target label is off while logged in and each click flips it;
		// logging in again gives no more nuts, so the reward comes once.
		Assert.False(label.enabled);
		logout.gameObject.SendMessage("OnClick");
		Player.Frame();
		Assert.True(label.enabled);
		logout.gameObject.SendMessage("OnClick");
		Player.Frame();
		Assert.False(label.enabled);
		Assert.Equal(3, SaveData.instance.data.diamondPoint);

		// The app request button opens the invite window, and its CloseButton closes it.
		GameObject.Find("FacebookAppRequestButton").SendMessage("OnClick");
		MessageWindow invite = MainManager.instance.facebookInviteManager.inviteWindow;
		Assert.True(invite.openFlag);
		Press(invite.window, "CloseButton");
		Assert.False(invite.openFlag);
	}

	[Fact]
	public void TheNoLifeWindowsTweetAndTheHeadersLineNeedTheAppAndLineGivesALifeWithinTheLimit() {
		using var local = new LocalServer();
		Cross.Android.Ad.AdManager.Percentages[22] = 100;
		StageSelect(MainManager.languageJapanese);
		// Lives are emptied after the first load, so reloading the stage select brings up the
		// no-life window.
		SaveData.instance.data.chancePoint = 0;
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(3);
		NoLifeWindow noLife = GameObject.Find("UI Root").GetComponent<NoLifeWindow>();
		Assert.True(noLife.noLifeWindow.openFlag);
		Assert.Equal("ツイートする", noLife.tweetButtonLabel.text);
		NormalTweetButton tweet = noLife.tweetButtonLabel.transform.parent.GetComponent<NormalTweetButton>();
		// Before TwitterManager.IsExistApplication is set, tweeting opens the error window with
		// the not-installed text; once it is set, the error window stays closed.
		tweet.gameObject.SendMessage("OnClick");
		Assert.True(tweet.errorWindow.openFlag);
		Assert.Equal("インストールしてないよ！", tweet.errorWindow.text);
		tweet.errorWindow.Close();
		TwitterManager.IsExistApplication = true;
		tweet.gameObject.SendMessage("OnClick");
		Assert.False(tweet.errorWindow.openFlag);

		GameObject line = GameObject.Find("LineSendMessageButton");
		// With the app present, the first LINE message gives a life once the server answers; the
		// second gives none, so lives stay at 1 and are saved with that value.
		LineManager.IsExistApplication = true;
		line.SendMessage("OnClick");
		LocalServer.RunUntil(() => SaveData.instance.data.chancePoint == 1);
		line.SendMessage("OnClick");
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		Assert.Equal(1, SaveData.instance.data.chancePoint);
		Assert.Contains("\"chancePoint\":1", PlayerPrefs.GetString("SaveData"));
	}

	[Fact]
	public void TheResultsStageShareBuildsItsTextAndReportsTheShareOnce() {
		using var local = new LocalServer();
		Host.Boot();
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageEnglish);
		// Two cleared stages, with 3 and 2 stars, in the save data.
		SaveData.instance.data.stageStars = new List<int> { 3, 2 };
		SceneManager2.instance.Load("Stage");
		Player.Run(2);
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		// Finish ends the stage, and 70 frames bring up the results screen with its share button.
		GameObject.Find("StageModeManager").SendMessage("Finish");
		Player.Run(70);
		GameObject share = GameObject.Find("StageShareButton");
		// Two clicks share twice, yet Action below finds exactly one category 201 report once the
		// requests finish.
		share.SendMessage("OnClick");
		share.SendMessage("OnClick");
		Assert.Equal(2, SocialConnector.SocialConnector.Shared.Count);
		// Shared[0][0] is the text of the first share, which embeds the player's serial code from
		// resisteredId.
		Assert.Equal("\n\nLet's play together!\n\nSerial code : " + SaveData.instance.data.resisteredId + "\n\nAndroid\n\n\n#animalslife_game", SocialConnector.SocialConnector.Shared[0][0]);
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		GameServer.UserAction action = Action(local, "201");
		Assert.Equal("0", action.fields["action_state01"]);
		Assert.Equal("5", action.fields["user_state03"]);
	}

	[Fact]
	public void TheCageHeadersScreenshotIsWrittenShownAndSharedWithItsText() {
		using var local = new LocalServer();
		Host.Boot();
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageEnglish);
		SaveData.instance.data.userName = "Player";
		SceneManager2.instance.Load("Cage");
		Player.Run(3);
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		GameObject button = GameObject.Find("UI Root").GetComponent<Header>().screenShotButton;
		Assert.True(button.activeSelf);
		// A folder that can't be made stops the shot and leaves the button working.
		string folder = UserData.ExternalStorageDirectory + Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "/animalsLife";
		// A plain file written where the folder should go blocks the folder for the first click;
		// deleting it lets the second click go through.
		Directory.CreateDirectory(Path.GetDirectoryName(folder));
		File.WriteAllText(folder, "");
		button.SendMessage("OnClick");
		Player.Run(5);
		File.Delete(folder);
		button.SendMessage("OnClick");
		ScreenShotButton shot = button.GetComponent<ScreenShotButton>();
		Player.Run(5);
		// After the successful shot the texture is shown in the screenshot window and its file
		// lies under the storage folder.
		UITexture texture = Field<UITexture>(shot, "targetTexture");
		ScreenShotShareButton share = Field<ScreenShotShareButton>(shot, "screenShotShareButton");
		Assert.True(Field<MessageWindow>(shot, "screenShotWindow").openFlag);
		Assert.True(texture.gameObject.activeSelf);
		Assert.Equal(1, texture.mainTexture.width);
		Assert.StartsWith(storage, share.textureUrl);
		Assert.True(File.Exists(share.textureUrl));
		// The picture is passed to Android's MediaScannerConnection.scanFile, which adds it to the
		// device's media store.
		Assert.Contains(AndroidJavaObject.Calls, c => c.StartsWith("android.media.MediaScannerConnection.scanFile"));
		Assert.Equal("Cute animals's Life!\n\nLet's play together!\n\nSerial code : " + SaveData.instance.data.resisteredId
			+ "\n\nAndroid\nhttp://app.example/android\n\n#forestlife_game", share.text);
		share.gameObject.SendMessage("OnClick");
		// The share passes the text, an empty second value and the image's path.
		Assert.Equal(new[] { share.text, "", share.textureUrl }, SocialConnector.SocialConnector.Shared.Single());

		// A touch on the shot zooms it in and forward; a touch on its filter puts it back.
		texture.gameObject.SendMessage("OnClick");
		// Forty frames are given for the zoom's movement to end before scale and depth are read,
		// and again for the way back.
		Player.Run(40);
		Assert.Equal((Vector3.one * 2, -200f), (texture.transform.localScale, texture.transform.localPosition.z));
		GameObject filter = Field<GameObject>(shot, "zoomFilter");
		filter.SendMessage("OnClick");
		Player.Run(40);
		Assert.Equal((Vector3.one, 0f), (texture.transform.localScale, texture.transform.localPosition.z));
		Assert.False(filter.activeSelf);
	}

	[Fact]
	public void TheCagesBannerIsHiddenByItsCheckOnceTheServerTurnsBannersOff() {
		Host.Boot();
		SaveData.instance.data.userName = "Player";
		SceneManager2.instance.Load("Cage");
		Player.Run(3);
		// The banner is on at the first load; once BannerDisp is off, the reload runs the check
		// again and hides it.
		Assert.True(BannerObject.controller.gameObject.activeSelf);
		DiamondShop.BannerDisp = false;
		SceneManager2.instance.Load("Cage");
		Player.Run(3);
		Assert.False(BannerObject.controller.gameObject.activeSelf);
	}

	[Fact]
	public void TheBootsAnalyticsSendsTheMapsScreenViewToTheDevice() {
		// An event sent before boot makes no Android call, so the call list is still empty.
		AnalyticsManager.SendEvent("Stage", "Clear", "1");
		Assert.Empty(AndroidJavaObject.Calls);
		// Opening the stage select sends the screen view of StageMap1.
		StageSelect(MainManager.languageEnglish);
		Assert.Contains("com.obveza.analytics.AnalyticsManager.sendScreenView(UA-0000000-1, StageMap1)", AndroidJavaObject.Calls);
	}

	[Fact]
	public void TheTitleAsksForGooglePlayGamesOnceAndKeepsTheAnswer() {
		Host.Boot();
		SceneManager2.instance.Load("Title");
		Player.Run(2);
		// The first title shows one dialog; after the Negative answer a reload shows no new dialog
		// and finds no dialog object.
		Assert.Single(AlertDialog.Shown);
		GameObject dialog = GameObject.Find("GooglePlayGamesLoginDialog");
		dialog.SendMessage("Negative", "", SendMessageOptions.RequireReceiver);
		SceneManager2.instance.Load("Title");
		Player.Run(2);
		Assert.Single(AlertDialog.Shown);
		Assert.Null(GameObject.Find("GooglePlayGamesLoginDialog"));

		// After Restart and a new boot the title shows no dialog at all, so the refusal outlives
		// the restart.
		Restart();
		Host.Boot();
		SceneManager2.instance.Load("Title");
		Player.Run(2);
		Assert.Empty(AlertDialog.Shown);
	}
}
