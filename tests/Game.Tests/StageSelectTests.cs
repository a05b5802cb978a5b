/*
 * Loads the stage select with given stars and drives its map icons, ready window, stage locks,
 * header, settings, rankings, player stages, sale window and banner. The constructor puts every
 * static these screens read back to its start value so tests don't leak into one another. Show
 * boots in English, appends the stars to the normal world's save and returns the manager. Icon
 * finds a map icon by its three-digit stage name, and Text reads a label.
 */
using System.Linq;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;

public class StageSelectTests : HostTest {
	// The statics of the worlds and the stage select, as at a new start.
	public StageSelectTests() {
		// Set before each test, so one test's world, stage numbers, first-show flags, queued start
		// blocks or strokes don't carry into the next.
		WorldManager.worldMode = WorldManager.prevWorldMode = WorldManager.Mode.Normal;
		StageData.stageNumber = DifficultStageData.stageNumber = 1;
		StageData.worldNumber = DifficultStageData.worldNumber = -1;
		StageSelectManager.firstFlag = StageSelectManager.difficultFirstFlag = true;
		StageModeManager.CreateFlag = false;
		BlockManager.startCreateBlocks.Clear();
		Heart.HeartAnimeNum = Heart2.HeartAnimeNum = 0;
		CatManager.StrokeNum = 0;
		DiamondShop.DifficultStageButtonActive = DiamondShop.EventButtonActive = false;
	}

	// Boots with these stars in the normal world and English texts, then shows the stage select and its map.
	static StageSelectManager Show(params int[] stars) {
		Host.Boot();
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		SaveData.instance.data.stageStars.AddRange(stars);
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(3);
		return GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();
	}

	static StageIcon Icon(int stage) {
		// Icons are named by stage number padded to three digits, for example 12 as "012".
		return GameObject.Find(stage.ToString("000")).GetComponent<StageIcon>();
	}

	static string Text(string name) {
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	[Fact]
	public void SetWorldLoadsTheStageSelectAndSavedStarsComeBackAfterARestart() {
		Host.Boot();
		// SetWorld records Normal as the previous mode and loads the stage select with the
		// difficult map.
		WorldManager.SetWorld(WorldManager.Mode.Difficult);
		Player.Frame();
		Assert.Equal("StageSelect000", Application.loadedLevelName);
		Assert.Equal(WorldManager.Mode.Normal, WorldManager.prevWorldMode);
		Player.Run(2);
		Assert.NotNull(GameObject.Find("StageMapDifficult1"));

		// As a cleared stage saves: the list it read, with the new stars.
		List<int> stars = WorldManager.GetStageStars();
		stars.Add(3);
		Assert.True(WorldManager.SaveStarData(stars, 1, 3));
		stars = WorldManager.GetStageStars();
		stars.Add(2);
		Assert.True(WorldManager.SaveStarData(stars, 2, 2));
		Assert.Equal(new List<int> { 3, 2 }, WorldManager.GetStageStars());
		Assert.Equal(5, WorldManager.getStageStarsNum());
		Assert.Equal(0, WorldManager.getStageStarsNum(WorldManager.Mode.Normal));

		Restart();
		Host.Boot();
		Player.Frame();
		// After the relaunch the difficult stars come back from the save, two stages counted.
		Assert.Equal(new List<int> { 3, 2 }, SaveData.instance.stageStarsData.difficult);
		Assert.Equal(2, WorldManager.GetStageStarsCount());
	}

	[Fact]
	public void TheMapLocksStagesAfterTheFirstWithoutStarsAndAnOpenIconOpensTheReadyWindow() {
		// Stars 3 and 1: stage 3 is open as the next to play, while stage 4 is locked with no
		// touch handler. The header shows 3 + 1 = 4 stars.
		StageSelectManager manager = Show(3, 1);

		Assert.Equal("star_1", Icon(1).star3.spriteName);
		Assert.Equal("star_1", Icon(2).star1.spriteName);
		Assert.NotEqual("star_1", Icon(2).star2.spriteName);
		Assert.True(Icon(3).unlockFlag);
		Assert.False(Icon(4).unlockFlag);
		Assert.True(Icon(4).lockIcon.gameObject.activeSelf);
		Assert.Null(Icon(4).GetComponent<TouchMessage>());
		// Stage 12's digits are drawn low digit first: "num_2" in num1 and "num_1" in num2.
		Assert.Equal("num_2", Icon(12).num1.spriteName);
		Assert.Equal("num_1", Icon(12).num2.spriteName);
		Assert.Equal("4", Text("stageStarNum"));

		Icon(4).gameObject.SendMessage("OnClick");
		// The locked icon's click opens nothing, while the open stage 2 opens the ready window on
		// its number.
		Assert.False(manager.readyWindow.openFlag);
		Icon(2).gameObject.SendMessage("OnClick");
		Assert.True(manager.readyWindow.openFlag);
		Assert.Equal("STAGE:2", Text("stageNumLabel"));
		Assert.Equal(2, WorldManager.GetStageNumber());
		// The dog, near that icon, walks the last step to it and waits there.
		Dog.instance.transform.position = Icon(2).transform.position;
		Player.Run(60);
		Assert.Equal(Dog.ActionType.StageSelectNeutral, Dog.instance.actionType);
	}

	[Fact]
	public void ReadyWindowPaysItemsFromNutsAndPlaySpendsALifeThenLoadsTheStage() {
		// Sixteen cleared stages open stage 17. There are 13 nuts and one bomb held: the bomb uses
		// the held one, the rainbow is bought, and the cross is refused with the buy notice.
		StageSelectManager manager = Show(3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3);
		SaveData.Data data = SaveData.instance.data;
		data.diamondPoint = 13;
		data.bombPoint = 1;
		Icon(17).gameObject.SendMessage("OnClick");
		manager.bombBlock.gameObject.SendMessage("OnClick");
		manager.rainbowBlock.gameObject.SendMessage("OnClick");
		manager.crossBlock.gameObject.SendMessage("OnClick");
		Assert.True(manager.bombBlock.checkSprite.gameObject.activeSelf);
		Assert.True(manager.rainbowBlock.checkSprite.gameObject.activeSelf);
		Assert.False(manager.crossBlock.checkSprite.gameObject.activeSelf);
		Assert.True(Field<BuyCheckWindow>(manager, "buyCheckWindow").messageWindow.openFlag);
		Assert.Equal(new List<BlockManager.Type> { BlockManager.Type.Bomb, BlockManager.Type.SameColorRelease }, BlockManager.startCreateBlocks);

		manager.playButton.SendMessage("OnClick");
		Player.Frame();
		Assert.Equal("4", Text("heartLabel"));
		Player.Run(40);
		Assert.Equal("Stage", Application.loadedLevelName);
		// Play spends one life, and the rainbow cost 10 nuts, 13 to 3.
		Assert.Equal(4, data.chancePoint);
		Assert.Equal(3, data.diamondPoint);
		// The rainbow bought and the bomb held go on the board.
		Assert.Equal(0, data.rainbowPoint + data.bombPoint);
		Assert.Contains(GameObject.Find("BlockManager").GetComponent<BlockManager>().blocks.Cast<Block>(), b => b.special == BlockManager.Type.Bomb);
	}

	[Fact]
	public void PlayerStagesSpendALife2AndWithoutLivesTheNoLifeAndBuyWindowsOpen() {
		Cross.Android.Ad.AdManager.Percentages[22] = 100;
		StageSelectManager manager = Show(3);
		UserStage stage = Player.Create<UserStage>(u => {
			u.stageSelectManager = manager;
			u.userName = "Mika";
			u.id = 7;
			// The first 17 values of StageData.data, comma joined, serve as the posted stage's
			// data.
			u.data = string.Join(",", StageData.data, 0, 17);
		});
		stage.Play();
		Assert.True(StageModeManager.CreateFlag);
		Assert.Equal("CREATE:Mika", Text("stageNumLabel"));
		manager.playButton.SendMessage("OnClick");
		Player.Run(40);
		Assert.Equal("Stage", Application.loadedLevelName);
		// A player stage takes its life from life_2 and leaves chancePoint at 5.
		Assert.Equal(4, SaveData.instance.data.life_2);
		Assert.Equal(5, SaveData.instance.data.chancePoint);

		StageModeManager.CreateFlag = false;
		// With no lives left, the stage select opens the no-life window on return. Play then stays
		// in the stage select and opens the life buy window.
		SaveData.instance.data.chancePoint = 0;
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(3);
		NoLifeWindow noLife = GameObject.Find("UI Root").GetComponent<NoLifeWindow>();
		Assert.True(noLife.noLifeWindow.openFlag);
		Assert.Equal("No Life!!", noLife.titleLabel.text);
		manager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();
		Icon(1).gameObject.SendMessage("OnClick");
		manager.playButton.SendMessage("OnClick");
		Player.Run(40);
		Assert.Equal("StageSelect000", Application.loadedLevelName);
		Assert.True(manager.lifePointBuyButton.buyDiamondWindow.messageWindow.openFlag);
	}

	[Fact]
	public void ALockedStageOpensByStarsStrokesTimeOrNuts() {
		StageSelectManager manager = Show();
		SaveData save = SaveData.instance;
		// The stages before it cleared, the stage select comes back and the player taps the locked stage, then the lock.
		System.Action<int> tapLock = stage => {
			// Cleared stages are added at 3 stars until the tapped stage is the next to play, then
			// the screen reloads so the map shows its lock.
			while(save.data.stageStars.Count < stage - 1) { save.data.stageStars.Add(3); }
			SceneManager2.instance.Load("StageSelect000");
			Player.Run(3);
			manager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();
			Icon(stage).gameObject.SendMessage("OnClick");
			manager.buyLockStageButton.gameObject.SendMessage("OnClick");
			Assert.True(manager.playLockWindow.openFlag);
		};
		System.Action<int> opened = next => {
			Player.Frame();
			Assert.False(manager.playLock.activeSelf);
			Assert.False(manager.playLockWindow.openFlag);
			Assert.Equal(next, save.data.playLockStage);
		};

		tapLock(21);
		Assert.True(save.playLockFlag);
		// The wait set on tapping is 12 hours in seconds, 43200. Each way of opening moves the
		// next lock ten stages on, 21 to 31 and so on.
		Assert.Equal(12 * 60 * 60, save.data.playLockTimer);
		Click("StageUnlockStarButton");
		opened(31);
		Assert.Contains("StageLockOpen", MasterAudio.Played);

		tapLock(31);
		Click("StageUnlockStrokeButton");
		// Strokes short gives the notice; with 100 strokes the lock opens and the stroke unlock is
		// counted once.
		Assert.Equal("Short of stroke", manager.playLockTextWindow.text);
		CatManager.StrokeNum = 100;
		Click("StageUnlockStrokeButton");
		opened(41);
		Assert.Equal(1, save.data.unlockStroke);

		save.data.playLockTimer = -1f;
		tapLock(41);
		Click("StageUnlockTimeButton");
		Assert.Equal("Please wait", manager.playLockTextWindow.text);
		// A 0.05 second timer runs out within the four frames, so the time button then opens the
		// lock.
		save.data.playLockTimer = 0.05f;
		Player.Run(4);
		Click("StageUnlockTimeButton");
		opened(51);

		tapLock(51);
		Click("StageUnlockDiamondButton");
		// Short of nuts: the notice's button opens the nut shop.
		Click("ShopButton");
		Assert.True(GameObject.Find("UI Root").GetComponent<Header>().diamondShopWindow.openFlag);
		save.data.diamondPoint = 12;
		Click("StageUnlockDiamondButton");
		opened(61);
		// With 12 nuts the unlock costs 10, leaving 2.
		Assert.Equal(2, save.data.diamondPoint);
	}

	[Fact]
	public void TheEventButtonOpensTheEventWindowWhosePlayButtonPlaysTheEvent() {
		Show(3);
		// The flag only shows the event button once the stage select is loaded again.
		DiamondShop.EventButtonActive = true;
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(3);
		Click("eventButton");
		StageSelectManager manager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();
		Click("playEventButton");
		// The event play starts the endless event, whose label shows "STAGE" with no number.
		Assert.True(StageData.EndlessEventFlag);
		Assert.Equal("STAGE", Text("stageNumLabel"));
		manager.playButton.SendMessage("OnClick");
		Player.Run(40);
		Assert.Equal("Stage", Application.loadedLevelName);
		Assert.Equal("Event", Text("stageNoLabel"));
	}

	[Fact]
	public void TheHeaderCountsLivesFollowsTheSaveOpensItsWindowsSwitchesWorldAndLocksByLevel() {
		Show(3);
		Header header = GameObject.Find("UI Root").GetComponent<Header>();
		SaveData.Data data = SaveData.instance.data;
		data.chancePoint = 3;
		// The half-second refill timer runs out within the 40 frames and adds one life (3 to 4).
		// The timer then restarts at 29:59 and the second label reads FULL.
		data.addChanceTimer = 0.5f;
		data.diamondPoint = 42;
		data.coinNum = 7;
		Player.Run(40);
		Assert.Equal(4, data.chancePoint);
		Assert.Equal("4", header.heartLabel.text);
		Assert.Equal("29:59", header.timerLabel.text);
		Assert.Equal("FULL", header.timerLabel2.text);
		Assert.Equal("42", header.diamondNum.text);
		Assert.Equal("7", header.coinNum.text);

		// Each way in opens its window: the shop by message, the diamond and coin shops by button,
		// and the life buy window directly.
		header.SendMessage("OpenShopWindow", null, SendMessageOptions.RequireReceiver);
		header.shopButton.SendMessage("OnClick");
		header.coinButton.SendMessage("OnClick");
		header.OpenLifePointBuyWindow();
		Assert.True(header.shopWindow.openFlag && header.diamondShopWindow.openFlag && header.coinShopWindow.openFlag);
		Assert.True(header.lifePointBuyButton.buyDiamondWindow.messageWindow.openFlag);
		// Short of nuts, the life is not bought: the shortage notice opens.
		data.diamondPoint = 0;
		GameObject.Find("BuyButton").SendMessage("OnClick");
		Assert.True(header.lifePointBuyButton.buyDiamondWindow.buyCheckWindow.messageWindow.openFlag);
		Assert.Equal(4, data.chancePoint);

		// Level 2 is below the difficult world's level of 11, so its lock covers the button and
		// the mix button's collider stays off.
		data.level = 2;
		DiamondShop.DifficultStageButtonActive = true;
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(3);
		header = GameObject.Find("UI Root").GetComponent<Header>();
		Assert.False(header.mixHidden.colider.enabled);
		// The difficult world's lock, over its button, tells the level that opens it; its window closes by its button.
		Click("difficultButtonLevelLockSprite");
		MessageWindow shortage = GameObject.Find("levelShortageWindow").GetComponent<MessageWindow>();
		Assert.Equal("Please stage level\n11 to unlock.", shortage.text);
		Press(shortage.window, "CloseButton");
		Assert.False(shortage.window.activeSelf);

		// The difficult button still switches worlds, and its sprite turns to "normal" as the way
		// back. At level 11 the lock is gone and the mix collider is on.
		Click("difficultButton");
		Player.Run(3);
		Assert.Equal(WorldManager.Mode.Difficult, WorldManager.worldMode);
		Assert.NotNull(GameObject.Find("StageMapDifficult1"));
		Assert.Equal("normal", GameObject.Find("difficultButtonSprite").GetComponent<UISprite>().spriteName);
		data.level = 11;
		Click("difficultButton");
		Player.Run(3);
		Assert.Equal(WorldManager.Mode.Normal, WorldManager.worldMode);
		Assert.Null(GameObject.Find("difficultButtonLevelLockSprite"));
		Assert.True(GameObject.Find("UI Root").GetComponent<Header>().mixHidden.colider.enabled);

		// With no stage cleared the tutorial's player can't leave the stage select.
		data.stageStars.Clear();
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(3);
		Assert.False(GameObject.Find("UI Root").GetComponent<Header>().sceneMoveButton.activeSelf);
	}

	[Fact]
	public void TheSettingsSwitchToJapaneseAndIssueADeviceChangeCode() {
		using var local = new LocalServer();
		Show(3);
		Click("SettingButton");
		Setting setting = GameObject.Find("Setting").GetComponent<Setting>();
		Assert.True(setting.window.openFlag);
		Click("SetJpLanguage");
		// Switching to Japanese relabels the code title. The code shown matches the first one the
		// server issued.
		Assert.Equal("データ引き継ぎ", setting.deviceChangeCodeTitleLabel.text);
		DeviceChangeCode change = GameObject.Find("DeviceChangeCode").GetComponent<DeviceChangeCode>();
		Click("DeviceLoadChangeCode");
		LocalServer.RunUntil(() => change.codeWindow.openFlag);
		Assert.Equal(local.server.players.codes[0].code, change.changeCodeLabel.text);
		Assert.Equal("有効期限", change.expirationDateDesLabel.text);
	}

	[Fact]
	public void TheRankingButtonShowsTheRankingsWhoseBackButtonReturnsWhereEscapeGoesToTheTitle() {
		using var local = new LocalServer();
		Show(3);
		// The stage select's own requests are answered before the player moves on.
		LocalServer.RunUntil(() => SaveData.instance.oRMAccess.LoadStageCreate() != null);
		Click("RankingButton");
		Player.Frame();
		RankingManager ranking = GameObject.Find("RankingManager").GetComponent<RankingManager>();
		Click("SetRanking");
		LocalServer.RunUntil(() => ranking.messageWindowPanel.openFlag);
		Player.Frame();
		Click("backButton");
		Player.Run(2);
		Assert.Equal("StageSelect000", Application.loadedLevelName);
		// Escape is held for one frame and released; from the stage select it loads the title.
		Input.Hold(KeyCode.Escape, true);
		Player.Frame();
		Input.Hold(KeyCode.Escape, false);
		Player.Frame();
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void TheCreateButtonOpensThePlayerStagesWindowWithThePostedStages() {
		using var local = new LocalServer();
		StageSelectManager manager = Show(3);
		// Level 5 lets the create button open the player stages window. The wait holds until the
		// server's two posted stages are listed.
		SaveData.instance.data.level = 5;
		Click("createButton");
		Assert.True(manager.playerStageWindow.openFlag);
		UserStageManager posted = GameObject.Find("UserStageManager").GetComponent<UserStageManager>();
		LocalServer.RunUntil(() => Field<List<UserStage>>(posted, "stageList").Count == 2);
	}

	// The sale window shows the starter pack as the server describes it, and closes by its close button.
	[Fact]
	public void TheSaleButtonOpensTheStarterPackWithTheServersTextUntilItsCloseButton() {
		using var local = new LocalServer();
		Host.Boot();
		// A starter timer of 600 seconds makes the sale button show.
		SaveData.instance.data.StarterTimer = 600f;
		SceneManager2.instance.Load("StageSelect000");
		LocalServer.RunUntil(() => JsonOperation.Running == 0 && GameObject.Find("saleButton") != null);
		Click("saleButton");
		Header header = GameObject.Find("UI Root").GetComponent<Header>();
		Assert.Equal("Starter pack $1.99", GameObject.Find("StarterLabel").GetComponent<SetStarterLabel>().label.text);
		Press(header.saleWindow.window, "CloseButton");
		Assert.False(header.saleWindow.openFlag);
	}

	[Fact]
	public void TheBannerPlaysOnTheFirstStageSelectOnly() {
		// The view count is reset and an ad counts as loaded: the first stage select shows the
		// banner once, and a reload shows none.
		BannerObject.bannerviewCount = 0;
		Cross.Android.Ad.AdManager.IsLoaded = true;
		Show();
		Assert.Equal(1, BannerObject.controller.shown);
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(3);
		Assert.Equal(0, BannerObject.controller.shown);
	}
}
