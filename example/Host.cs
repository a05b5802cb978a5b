// The host's part: the boot scene's objects and a builder for each scene the code loads by name, as the
// scene files would hold them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SimpleSQL;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host {
	// The objects of the boot scene that survive scene loads.
	public static void Boot() {
		RegisterScenes();
		new GameObject("SceneManager2").AddComponent<SceneManager2>();
		ORMAccess database = Player.Create<ORMAccess>(o => {
			o.dbManager = o.gameObject.AddComponent<SimpleSQLManager>();
			using(var sql = new StreamReader(typeof(ORMAccess).Assembly.GetManifestResourceStream("Database.sql"))) {
				o.dbManager.databaseFile = new TextAsset(sql.ReadToEnd());
			}
		});
		ORMAccessMst master = database.gameObject.AddComponent<ORMAccessMst>();
		master.dbManager = database.dbManager;
		Player.Create<SaveData>(s => {
			s.oRMAccess = database;
			s.oRMAccessMst = master;
		});
		// Beside the main manager, the plugins that run by themselves: the analytics (with a placeholder tracking id),
		// Chartboost's videos and the MAT tracking.
		Player.Create<MainManager>(m => {
			Set(m.gameObject.AddComponent<Cross.Android.Analytics.AnalyticsManager>(), "id", "UA-0000000-1");
			m.gameObject.AddComponent<ChartboostCustom>();
			m.gameObject.AddComponent<MatInit>();
		});
		// Its windows start closed, as the boot scene holds them.
		foreach(MessageWindow window in MainManager.instance.GetComponentsInChildren<MessageWindow>(true)) {
			window.Init();
		}
		CloseButton(MainManager.instance.facebookInviteManager.inviteWindow);
	}

	public static void RegisterScenes() {
		Player.RegisterScene("Title", () => {
			TitleManager title = Player.Create<TitleManager>();
			Player.Create<TouchMessage>(t => {
				t.name = "StartButton";
				t.sendObjects = new List<TouchMessage.SendObject> { new TouchMessage.SendObject(title.gameObject, "TouchToStart", "") };
			});
			Player.Create<Cross.Android.AndroidButtonDialogQuitCustom>();
			Player.Create<TitleAdOpner>();
			Player.Create<GooglePlayGamesLoginDialog>();
		});
		Player.RegisterScene("StageSelect000", StageSelect);
		// The normal map makes its pages from the prefabs Stage1-4 as it scrolls; the others clone a page of the scene.
		Player.RegisterScene("StageMap1", () => StageMap("StageMap1", 4, null));
		Player.RegisterScene("StageMapDifficult1", () => StageMap("StageMapDifficult1", 1, "StageIconPack"));
		Player.RegisterScene("StageMapOld", () => StageMap("StageMapOld", 1, "StageIconPack"));
		Player.RegisterScene("StageMapUser", StageMapUser);
		for(int n = 1; n <= 4; n++) { Player.RegisterResource("Stage" + n, IconPack("Stage" + n, 25).gameObject); }
		// The help's pages: blank art.
		for(int n = 1; n <= 8; n++) { Player.RegisterResource("help_jp_" + n, new TextAsset("") { name = "help_jp_" + n }); }
		Player.RegisterScene("RunGame", RunGame);
		Player.RegisterScene("Stage", Stage);
		Player.RegisterScene("Ranking", Ranking);
		Player.RegisterScene("Cage", Cage);
	}

	// The rankings with their tabs, their back button and the back key.
	static void Ranking() {
		RankingManager ranking = Rankings();
		Buttons(ranking.gameObject, ranking.gameObject, "SetRanking", "SetBadgeRanking", "SetStrokeRanking", "SetCageLevelRanking", "SetCreateRanking");
		Button(ranking.backButton, null, null, ranking.gameObject, "TouchBackButton");
		Player.Create<AndroidBackButtonCustom>();
	}

	// The rankings' manager with its list panel, the row it clones and the panel (its window shows and hides
	// the panel itself), closed until a tab loads; on the panel the star and world tabs, and the stroke ranking's
	// buttons (the other type, the next and the previous days).
	static RankingManager Rankings() {
		RankingManager ranking = Player.Create<RankingManager>(r => Set(r, "strokeRankingButton", Buttons(Child(r.gameObject, "strokeRankingButton"), r.gameObject, "ChangeStrokeType", "SetRankingNext", "SetRankingPrev")));
		ranking.messageWindowPanel.window = ranking.messageWindowPanel.gameObject;
		foreach(string tab in new[] { "Star", "World" }) {
			Button(ranking.messageWindowPanel.gameObject, tab + "Tab", null, ranking.gameObject, "SwitchTab", tab);
		}
		CloseButton(ranking.messageWindowPanel);
		ranking.messageWindowPanel.Close();
		return ranking;
	}

	// The stage select: the header with its shops, ranking and settings buttons and the no-life window on
	// the root, the manager with its ready window, items, hearts and play-lock window below; the map comes
	// in additively.
	static void StageSelect() {
		var root = new GameObject("UI Root");
		root.SetActive(false);
		NoLifeWindow noLife = Add<NoLifeWindow>(root);
		Header header = SceneHeader(root, h => h.helpManager = h.catHelpManager = Help(h));
		header.dressUpNum.gameObject.SetActive(false);
		// The no-life window's share (to LINE) and tweet buttons, labelled by the window.
		Share(noLife.noLifeWindow.window, noLife.facebookButtonLabel, false);
		Share(noLife.noLifeWindow.window, noLife.tweetButtonLabel, true);
		Button(root, "RankingButton", "Ranking", root, "SetRankingToStage");
		CreateStageButton create = Add<CreateStageButton>(header.createButton);
		StageSelectManager manager = Add<StageSelectManager>(Child(root, "StageSelectManager"), m => m.createbutton = create, "targetStageIcon", "stageIcon");
		// The create button opens the player stages' window as a pending request does.
		Button(create.gameObject, null, null, manager.playerStageWindow.gameObject, "Open");
		create.GetComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject(create.gameObject, "Click", ""));
		Lock(create.lockObj, create.gameObject, root, "CheckLevel", "5");
		Set(manager, "readyWindowList", new List<GameObject> { manager.readyWindow.window });
		// The ready window's play button (its collider off while the stage's play is locked).
		manager.playButton.transform.SetParent(manager.readyWindow.window.transform, false);
		Button(manager.playButton, null, null, manager.gameObject, "Play");
		manager.playButtonCollider = manager.playButton.AddComponent<BoxCollider>();
		// Out of another world, the header's return button goes back to the one before.
		Button(header.eventMapBackButton, null, null, manager.gameObject, "SetNormalMap");
		Set(manager, "readyStars", new List<UISprite> { Sprite(manager.readyWindow.window), Sprite(manager.readyWindow.window), Sprite(manager.readyWindow.window) });
		manager.lifePointBuyButton2.itemType = BuyDiamondButton.ItemType.LifeUp_2;
		Item(manager, manager.rainbowBlock, BuyDiamondButton.ItemType.Rainbow, BlockManager.Type.SameColorRelease);
		Item(manager, manager.bombBlock, BuyDiamondButton.ItemType.Bomb, BlockManager.Type.Bomb);
		Item(manager, manager.crossBlock, BuyDiamondButton.ItemType.Cross, BlockManager.Type.CrossRelease);
		Item(manager, manager.slowBlock, BuyDiamondButton.ItemType.Slow, BlockManager.Type.Slow);
		Item(manager, manager.movePlus, BuyDiamondButton.ItemType.MovePlus, BlockManager.Type.AddTime);
		// A locked stage's lock opens the unlock window, whose rows unlock it by stars, strokes, time or nuts.
		manager.buyLockStageButton.transform.SetParent(manager.playLock.transform, false);
		Button(manager.buyLockStageButton.gameObject, null, null, manager.playLockWindow.gameObject, "Open");
		foreach(string by in new[] { "Star", "Stroke", "Time", "Diamond" }) {
			GameObject row = (GameObject)typeof(StageSelectManager).GetField("unlock" + by + "Object").GetValue(manager);
			row.transform.SetParent(manager.playLockWindow.window.transform, false);
			Buttons(row, manager.gameObject, "StageUnlock" + by + "Button");
		}
		// The next and previous worlds' buttons: the scene loads again on the other world.
		Button(manager.nextWorldButton, null, null, manager.gameObject, "SetNextWorld").nextSceneSame = true;
		Button(manager.prevWorldButton, null, null, manager.gameObject, "SetPrevWorld").nextSceneSame = true;
		// The event window's play button opens the ready window for the event.
		manager.playEventButton.transform.SetParent(header.eventRankingManager.eventWindow.window.transform, false);
		Button(manager.playEventButton, null, null, manager.gameObject, "PlayEndlessEvent");
		// The player stages' window: its tabs (random, good, hard; of all time or this week), the posted stages, each
		// opening the ready window by a touch.
		UserStageManager users = Add<UserStageManager>(Child(manager.playerStageWindow.window, "UserStageManager"));
		UISprite[] tabs = { users.randomButton, users.goodButton, users.hardButton, users.totalButton, users.NewButton };
		for(int i = 0; i < tabs.Length; i++) {
			Button(tabs[i].gameObject, null, null, users.gameObject, i < 3 ? "LoadUserStage" : "LoadUserStageisNew", (i % 3).ToString());
		}
		Button(users.stageBase.gameObject, null, null, users.stageBase.gameObject, "Play");
		// Its close button also clears the player-stage flags and moves the lives back.
		CloseButton(manager.playerStageWindow, manager.gameObject, "ClosePlayerStage").sendObjects.Add(new TouchMessage.SendObject(create.gameObject, "Close", "userStage"));
		// The login bonus: a row of day cells spread from the base cell (its icon breathes), closed until the
		// server's answer.
		LoginBonus bonus = Add<LoginBonus>(Child(root, "LoginBonus"), b => {
			b.bonusTotalY = 1;
			b.offsetPos = new Vector3(100f, 0f, 0f);
		});
		bonus.bonusBase.icon.gameObject.AddComponent<BreathMove>();
		bonus.bonusParticle.SetActive(false);
		Bonus(bonus);
		Unlock(manager.unlockManager);
		// The first day's offer starts its day as it closes.
		CloseButton(manager.firstLoginMessageWindow, manager.gameObject, "CountStartFirstLogin");
		CloseButtons(manager.readyWindow, manager.playLockWindow, manager.playLockTextWindow, noLife.noLifeWindow);
		CloseWindows(root);
		Notices(header, root);
		// No cage in this scene: the shop rows' cage is none, and their clones' too.
		foreach(CageManager none in root.GetComponentsInChildren<CageManager>(true)) {
			none.gameObject.SetActive(false);
			none.transform.SetParent(null, false);
			Object.Destroy(none.gameObject);
		}
		Player.Create<BannerObject>(b => b.gameObject.AddComponent<Cross.Android.Ad.AdController>());
		root.SetActive(true);
		Player.Create<Dog>();
		Player.Create<AndroidBackButtonCustom>();
	}

	// The header on the scene's root: its scene move button and the buttons to the other worlds; the event rankings
	// are popups of their own, closed until asked for; the shops; the settings, opened by their button.
	static Header SceneHeader(GameObject root, Action<Header> setup = null) {
		Header header = Add<Header>(root, h => {
			// The scene move button is the object of its TouchMessage, whose scene the header sets.
			h.SceneMoveButtonMessage = Button(root, "sceneMoveButton", null);
			h.sceneMoveButton = h.SceneMoveButtonMessage.gameObject;
			Set(h, "userStageButton", Button(root, "userStageButton", null, root, "SetSelectStageWorld").gameObject);
			Set(h, "difficultButton", Button(root, "difficultButton", null, root, "SetDifficultWorld").gameObject);
			setup?.Invoke(h);
		});
		foreach(MessageWindow popup in new[] { header.eventRankingManager.rankingWindow, header.weeklyEventRankingManager.rankingWindow, header.raceRankingManager.rankingWindow }) {
			popup.window = popup.gameObject;
		}
		Shops(header);
		// While a stage-level lock shows, it lies over its button: a touch on it opens the level's window.
		Lock(Get<GameObject>(header, "difficultButtonLevelLockSprite"), Get<GameObject>(header, "difficultButton"), root, "CheckLevel", "11");
		Lock(Get<GameObject>(header, "userStageButtonLevelLockSprite"), Get<GameObject>(header, "userStageButton"), root, "CheckLevel", "5");
		CloseButton(Get<MessageWindow>(header, "levelShortageWindow"));
		// The event buttons open the events' windows; the sale button the starter pack's.
		Button(header.eventButton, null, null, root, "OpenEventWindow");
		Button(header.weeklyEventButton, null, null, root, "OpenWeeklyEventWindow");
		Button(header.saleButton, null, null, header.saleWindow.gameObject, "Open");
		Add<SetStarterLabel>(Child(header.saleWindow.window, "StarterLabel"));
		CloseButton(header.saleWindow);
		// Beside the life purchase: the video (its own code hides it in the cage) and the LINE message that give a life.
		UnityAdsButton ads = Add<UnityAdsButton>(Child(root, "UnityAdsButton"));
		LineSendMessageButtonCustom line = Add<LineSendMessageButtonCustom>(Child(root, "LineSendMessageButton"), l => Set(l, "limit", 1));
		CloseButtons(header.eventRankingManager.eventWindow, header.weeklyEventRankingManager.eventWindow, Get<MessageWindow>(ads, "getItemWindow"), line.errorWindow);
		Button(root, "SettingButton", null, Settings(header).gameObject, "Open");
		// The help buttons open the help.
		Button(header.helpButton, null, null, header.helpManager.gameObject, "OpenHelp");
		Button(header.catHelpButton, null, null, header.catHelpManager.gameObject, "OpenHelp");
		return header;
	}

	// The header's shop windows are the shops, opened by the shop and coin buttons: the nut shop (its packs as the
	// server lists them, the VIP tiers) and the coin shop.
	static void Shops(Header header) {
		header.diamondShopWindow.window = Add<DiamondShop>(Child(header.gameObject, "DiamondShop")).gameObject;
		Add<VipWindow>(Child(header.diamondShopWindow.window, "VipWindow"));
		header.coinShopWindow.window = Add<CoinShop>(Child(header.gameObject, "CoinShop"), c => c.diamondShopWindow = header.diamondShopWindow).gameObject;
		Button(header.shopButton, null, null, header.gameObject, "OpenDiamondShopWindow");
		Button(header.coinButton, null, null, header.gameObject, "OpenCoinShopWindow");
		CloseButtons(header.diamondShopWindow, header.coinShopWindow, header.coinShopWindow.window.GetComponent<CoinShop>().buySuccessWindow);
	}

	// The settings, opened by their button: a row a label, top to bottom, the cage-only ones marked, with the
	// buttons of its setting (the help's opening the header's help); the volume sliders; the close and privacy policy
	// buttons; the name window and the device change (its code got, its change window opened).
	static Setting Settings(Header header) {
		Setting setting = Add<Setting>(Child(header.gameObject, "Setting"), s => {
			// Each slider calls its setting as it moves.
			foreach(string volume in new[] { "BGM", "SE" }) {
				UIProgressBar slider = Child(s.gameObject, volume + "Volume").AddComponent<UIProgressBar>();
				slider.onChange.Add(new EventDelegate(s, "Set" + volume + "Volume"));
				Set(s, volume.ToLower() + "Volume", slider);
			}
		});
		UISprite[] cageOnly = { setting.babyNotificationLabel, setting.trainingNotificationLabel, setting.catNameLabel, setting.cageStartSprite };
		UISprite[] rows = { setting.lifeNotificationLabel, setting.babyNotificationLabel, setting.pushNotificationLabel, setting.trainingNotificationLabel, setting.seLabel, setting.languageLabel, setting.buttonLanguageLabel, setting.nameInputLabel, setting.catNameLabel, setting.helpLabel, setting.cageStartSprite };
		string[] buttons = { "ToggleNotification", "ToggleBabyNotification", "TogglePushNotification", "ToggleTrainingNotification", "ToggleMute ToggleMuteSE", "SetJpLanguage SetEnLanguage", "SetJpButtonLanguage SetEnButtonLanguage", "OpenNameInputWindow", "ToggleNameDisp", "", "CageStart StageSelectStart" };
		for(int i = 0; i < rows.Length; i++) {
			setting.contentsList.Add(new Setting.Contents { col = rows[i].gameObject, catOnly = Array.IndexOf(cageOnly, rows[i]) >= 0 });
			Buttons(rows[i].gameObject, setting.gameObject, buttons[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		}
		Buttons(setting.helpLabel.gameObject, header.helpManager.gameObject, "OpenHelp");
		Buttons(setting.window.window, setting.gameObject, "Close", "OpenPlivacyPolicy");
		DeviceChangeCode change = Add<DeviceChangeCode>(Child(setting.gameObject, "DeviceChangeCode"));
		Buttons(change.gameObject, change.gameObject, "DeviceLoadChangeCode", "OpenChangeWindow");
		Buttons(change.changeWindow.window, change.gameObject, "DeviceExecuteDeviceChange");
		CloseButtons(change.changeWindow, change.codeWindow, change.errorWindow);
		// In its window, Facebook: the login (hidden once signed in), the login/logout (its label shows while signed
		// out) and the friends' invite for hearts.
		Add<Cross.FacebookLoginButtonCustom>(Child(setting.window.window, "FacebookLoginButton"), b => Set(b, "toggle", new List<GameObject> { Child(b.gameObject, "Label") }));
		Add<Cross.FacebookLoginLogoutButtonCustom>(Child(setting.window.window, "FacebookLoginLogoutButton"), b => Set(b, "target", new List<MonoBehaviour> { Child(b.gameObject, "Label").AddComponent<UILabel>() }));
		Child(setting.window.window, "FacebookAppRequestButton").AddComponent<FacebookAppRequestButtonCustom>();
		return setting;
	}

	// A share button of a window, to Twitter or else to LINE, with its label and its own error window.
	static void Share(GameObject window, UILabel label, bool twitter) {
		NormalTweetButton button = Add<NormalTweetButton>(Child(window, twitter ? "TweetButton" : "ShareButton"), b => {
			b.twitterOnly = twitter;
			b.methodName = string.Empty;
			b.errorWindow = Part<MessageWindow>(b, "ErrorWindow");
			b.errorLabel = b.errorWindow.textMesh;
		});
		label.transform.SetParent(button.transform, false);
		CloseButton(button.errorWindow);
	}

	// A scene's popups start closed, each with its window and filters; a buy window buys by its buy button and closes
	// unbought by its close button, a shortage notice closes by its own; a name window saves by its OK button and
	// suggests a name by its random button.
	static void CloseWindows(GameObject root) {
		foreach(BuyCheckWindow notice in root.GetComponentsInChildren<BuyCheckWindow>(true)) {
			notice.messageWindow = notice.messageWindow ?? Add<MessageWindow>(Child(notice.gameObject, "messageWindow"));
		}
		foreach(MessageWindow window in root.GetComponentsInChildren<MessageWindow>(true)) {
			Player.Fill(window, 1);
			window.Init();
		}
		foreach(BuyDiamondWindow buy in root.GetComponentsInChildren<BuyDiamondWindow>(true)) {
			Button(buy.messageWindow.window, "BuyButton", null, buy.gameObject, "Buy");
			Button(buy.messageWindow.window, "CloseButton", null, buy.gameObject, "Close");
		}
		foreach(BuyCheckWindow notice in root.GetComponentsInChildren<BuyCheckWindow>(true)) {
			CloseButton(notice.messageWindow);
		}
		foreach(NameInputWindow name in root.GetComponentsInChildren<NameInputWindow>(true)) {
			Button(name.window.window, "OkButton", null, name.gameObject, "SaveUserName");
			Button(name.nameRandomButtom, null, null, name.gameObject, "Random");
		}
	}

	// The shortage notices under root, closed, open the header's shops by their button.
	static void Notices(Header header, GameObject root) {
		foreach(BuyCheckWindow notice in root.GetComponentsInChildren<BuyCheckWindow>(true)) {
			Set(notice, "diamondShopWindow", header.diamondShopWindow);
			Set(notice, "coinShopWindow", header.coinShopWindow);
			Player.Fill(notice, 2);
			Button(notice.messageWindow.window, "ShopButton", null, notice.gameObject, "ClickCheckWindow");
		}
	}

	// The user world's map: the stages made by players in a grid, each played by its play button through the stage
	// select.
	static void StageMapUser() {
		var root = new GameObject("StageMapUser");
		root.SetActive(false);
		SelectStageManager select = Add<SelectStageManager>(root, m => {
			m.OffsetX = 200f;
			m.OffsetY = 250f;
		});
		CreateStageIcon icon = Add<CreateStageIcon>(select.selectStageBase, c => c.stageSelectManager = StageMapManager.stageSelectManager);
		Button(icon.playCollider.gameObject, null, null, icon.gameObject, "Play");
		root.SetActive(true);
	}

	// An item of the ready window, chosen or let go by a touch.
	static void Item(StageSelectManager manager, StageItem item, BuyDiamondButton.ItemType type, BlockManager.Type block) {
		item.itemType = type;
		item.buyButton.itemType = type;
		item.checkSprite.gameObject.SetActive(false);
		Button(item.gameObject, null, null, manager.gameObject, "UseItem", block.ToString());
	}

	// A map: background tiles, the cat, the camera and the pages of stage icons. pack names the page the scene
	// holds; without one the pages come from Resources.
	static void StageMap(string name, int mapNum, string pack) {
		var root = new GameObject(name);
		root.SetActive(false);
		GameObject camera = Child(root, "Camera");
		Add<StageMapManager>(root, m => {
			m.mapNum = mapNum;
			m.bgCamera = camera.AddComponent<UICamera>();
			m.touchMove = root.AddComponent<TouchMove>();
			m.touchMove.camera = camera.AddComponent<Camera>();
			m.catIcon = Add<CatManager>(Child(root, "Cat"), null, "cageManager", "trainingLevelManager");
			for(int i = 0; i < (pack == null ? 3 : 1); i++) { m.stageSelectMapBgList.Add(Add<StageSelectMapBg>(Child(root, "Bg" + i))); }
			if(pack == null) {
				for(int i = 0; i < mapNum; i++) {
					m.stageIconParentList.Add(null);
					m.stageIconPrefabList.Add(null);
				}
				GameObject creater = Child(root, "StageIconCreater");
				creater.SetActive(false);
				Add<StageIconCreater>(creater, c => c.stageMapManager = m, "stageIconPack");
			}
			else {
				// The first page of the scene's map shows two icons less.
				StageIconPack page = IconPack(pack, name == "StageMapOld" ? 12 : 23);
				page.transform.SetParent(root.transform, false);
				page.stageMapManager = m;
				m.stageIconPrefabList.Add(page);
			}
		}, name == "StageMapOld" ? new string[0] : new[] { "oldDraggablePanel" });
		root.SetActive(true);
	}

	// A page of stage icons, each tapped through its TouchMessage, going up the map in a zigzag.
	static StageIconPack IconPack(string name, int icons) {
		var page = new GameObject(name);
		page.SetActive(false);
		StageIconPack pack = page.AddComponent<StageIconPack>();
		for(int i = 0; i < icons; i++) {
			StageIcon icon = Add<StageIcon>(Child(page, "StageIcon"), s => s.gameObject.AddComponent<TouchMessage>().sendObjects = new List<TouchMessage.SendObject>(), "stageSelectManager", "stageMapManager", "createStageIcon");
			icon.transform.localPosition = new Vector3(((i % 4) - 1.5f) * 120f, i * 50f, 0f);
			pack.stageIconList.Add(icon);
		}
		page.SetActive(true);
		return pack;
	}

	// The cage: its manager and the parts it is wired to; windows, fingers and pages start hidden.
	static void Cage() {
		CageManager cage = Player.Create<CageManager>(c => {
			TrainingLevelManager training = Part<TrainingLevelManager>(c, "TrainingLevel", t => t.trainingLevelMeter = Part<TrainingLevelMeter>(c, "TrainingLevelMeter", m => m.trainingLevelManager = t));
			c.trainingLevelWindow = training.levelUpWindow.window;
			c.catBase = Part<CatManager>(c, "Cat", cat => cat.trainingLevelManager = training);
			c.animalsAnimation = Part<HamsterAnimation>(c, "AnimalsAnimation", cat => {
				cat.trainingLevelManager = training;
				for(int type = 0; type < (int)DressUp.Type.Max; type++) {
					Part<DressUp>(cat, "Dress", d => d.type = (DressUp.Type)type);
				}
			});
			c.dustManagerBase = Part<DustManager>(c, "Dust", d => d.trainingLevelManager = training);
			// The dress-up window, the gacha window, the capacity and gacha buttons and the furniture shop's rows buy
			// through one window.
			BuyDiamondWindow buy = Part<BuyDiamondWindow>(c, "BuyDiamondWindow");
			// The furniture shop: a row for each item of the chosen tab's category, its use button placing it; a tab
			// for each category.
			c.furniturShopWindow = buy.shopWindow = Part<ShopWindow>(c, "FurnitureShop", s => s.shopItemBase = Part<ShopItem>(s, "ShopItem", i => i.buyDiamondButton = Part<BuyDiamondButton>(i, "BuyButton", b => b.buyDiamondWindow = buy)));
			Button(c.furniturShopWindow.shopItemBase.useButton, null, null, c.furniturShopWindow.shopItemBase.gameObject, "Click").sendObjects.Add(new TouchMessage.SendObject(c.gameObject, "ClickShopUseButton", ""));
			for(BuyDiamondWindow.Category category = BuyDiamondWindow.Category.Cat; category <= BuyDiamondWindow.Category.Swing; category++) {
				Part<TabItem>(c.furniturShopWindow, category.ToString(), t => t.category = category);
			}
			Set(c, "dressWindow", Part<DressUpWindow>(c, "DressUpWindow", w => {
				w.animalsAnimation = c.animalsAnimation;
				// Its rows, each worn or taken off by a touch.
				w.dressUpItemBase = Part<DressUpItem>(w, "DressUpItem", i => i.animalsAnimation = DressedAnimal(i));
				Button(w.dressUpItemBase.gameObject, null, null, w.dressUpItemBase.gameObject, "Click");
				w.dressCapacityPlusButton = Part<BuyDiamondButton>(w, "DressCapacityButton", b => {
					b.itemType = BuyDiamondButton.ItemType.DressCapacity;
					b.buyDiamondWindow = buy;
				});
				// A tab for each dress type.
				for(int type = 0; type < (int)DressUp.Type.Max; type++) {
					Button(w.gameObject, (DressUp.Type)type + "Tab", null, w.gameObject, "ChangeCategory", type.ToString()).sendObjects.Add(new TouchMessage.SendObject(c.gameObject, "SetDressFinger", "6"));
				}
			}));
			Part<GachaTest>(c, "Gacha", g => {
				MessageWindow window = Part<MessageWindow>(g, "GachaWindow", m => m.window = m.gameObject);
				c.gachawindow = window.gameObject;
				Set(g, "messageWindow", window);
				Animator anime = Child(g.gameObject, "GachaAnime").AddComponent<Animator>();
				c.gachaAnime = anime.gameObject;
				Set(g, "gachaAnimator", anime);
				// A touch on the animation skips it once the prize is out.
				Button(anime.gameObject, null, null, g.gameObject, "TouchSkipObject");
				g.collectionRouletteButton = Part<BuyDiamondButton>(window, "CollectionGachaButton", b => {
					b.itemType = BuyDiamondButton.ItemType.CollectionGacha;
					b.buyDiamondWindow = buy;
				});
				g.dressUpButton = Part<BuyDiamondButton>(window, "DressUpGachaButton", b => {
					b.itemType = BuyDiamondButton.ItemType.DressUpGacha;
					b.buyDiamondWindow = buy;
				});
				g.animalsAnimation = DressedAnimal(g);
				g.animalsAnimation.gameObject.SetActive(false);
			});
			// The collection: the grid's item template (one description window for all, opened by a touch) and the
			// rewards: the animals button gives the reward's animal, the close button of its window loads the cage again.
			CollectionManager collection = Part<CollectionManager>(c, "CollectionManager");
			Part<CollectionWindow>(c, "CollectionWindow", w => {
				w.collectionManager = collection;
				MessageWindow description = Part<MessageWindow>(w, "ItemMessageWindow");
				w.collectionItemBase = Part<CollectionItem>(w, "CollectionItem", i => i.itemMessageWindow = description);
				Button(w.collectionItemBase.gameObject, null, null, w.collectionItemBase.gameObject, "OpenItemMessageWindow");
			});
			Button(collection.animalsButton, null, null, collection.gameObject, "OpenHamsterGetWindow");
			Buttons(collection.itemGetWindow.window, collection.gameObject, "GetHamsterCloseButton");
			// The cat bonus, opened after the day's login bonus.
			LoginBonus catBonus = Part<LoginBonus>(c, "CatBonus", b => {
				b.catBonusFlag = true;
				b.bonusTotalY = 1;
				b.offsetPos = new Vector3(100f, 0f, 0f);
			});
			catBonus.bonusParticle.SetActive(false);
			Bonus(catBonus);
			c.normalCage = Room(c, "NormalCage");
			c.dressUp = Room(c, "DressUpRoom");
			c.toy = Furniture<FurnitureManager>(c, ORMAccess.CategoryType.Toy);
			c.hurdle = Furniture<FurnitureManager>(c, ORMAccess.CategoryType.Hurdle);
			c.wheel = Furniture<WheelManager>(c, ORMAccess.CategoryType.Wheel);
			c.swing = Furniture<SwingManager>(c, ORMAccess.CategoryType.Swing);
			c.ground.Add(Furniture<FurnitureManager>(c, ORMAccess.CategoryType.Ground));
			c.backGround.Add(Furniture<FurnitureManager>(c, ORMAccess.CategoryType.BackGround));
			c.fence.Add(Furniture<FurnitureManager>(c, ORMAccess.CategoryType.Fence));
			c.decorationManager = Part<DecorationManager>(c, "Decorations", d => {
				d.decorationBase = Furniture<FurnitureManager>(d, ORMAccess.CategoryType.Decoration);
				d.decorationBase.gameObject.SetActive(false);
			});
			c.moveItemList = new List<StationaryMove>();
			foreach(FurnitureManager item in new FurnitureManager[] { c.normalCage.bowl, c.normalCage.bed, c.normalCage.pool, c.normalCage.slide, c.dressUp.bowl, c.dressUp.bed, c.dressUp.pool, c.dressUp.slide, c.toy, c.hurdle, c.wheel, c.swing, c.decorationManager.decorationBase }) {
				c.moveItemList.Add(item.stationaryMove);
			}
			// The help: its end goes on to the cage's tutorial.
			c.catHelpManager = Help(c);
			foreach(GameObject end in new[] { c.catHelpManager.endObject, c.catHelpManager.flagEndObject }) {
				end.GetComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject(c.gameObject, "EndPaper", ""));
			}
			c.nameInputWindow = Part<NameInputWindow>(c, "NameInput", n => n.catHelpManager = c.catHelpManager);
			NameInputWindow catName = Part<NameInputWindow>(c, "CatNameInput", n => {
				n.catNameFlag = true;
				n.catHelpManager = c.catHelpManager;
			});
			// The animal's status window, its name button opening the name window.
			c.catStatusWindow = Part<CatStatusWindow>(c, "CatStatusWindow", w => {
				w.nameInputWindow = catName;
				w.catManager = Part<CatManager>(w, "Cat", cat => cat.trainingLevelManager = training);
			});
			Buttons(c.catStatusWindow.catStatusWindow.window, c.catStatusWindow.gameObject, "ChangeName");
			c.catSelectWindow = Part<CatSelectWindow>(c, "CatSelectWindow", w => {
				w.babyNameInputWindow = Part<NameInputWindow>(c, "BabyNameInput", n => {
					n.catNameFlag = n.babyCatNameFlag = true;
					n.catHelpManager = c.catHelpManager;
				});
				// The cage's icons are no skill icons: a touch puts the animal in or out, or picks it for mixing.
				w.catIconBase = Part<CatIcon>(w, "CatIcon", i => i.catManager = Part<CatManager>(i, "Cat", cat => cat.trainingLevelManager = training), "catSkillSelectWindow", "catSkillUnlockWindow");
				Button(w.catIconBase.gameObject, null, null, w.catIconBase.gameObject, "SelectCat");
			});
			// The animals' window mixes the chosen pair by its start button; its close button goes on with the tutorial.
			Buttons(c.catSelectWindow.catSelectWindow.window, c.catSelectWindow.gameObject, "StartCoupling");
			Button(c.catSelectWindow.catSelectWindow.window, "CloseButton", null, c.catSelectWindow.catSelectWindow.gameObject, "Close").sendObjects.Add(new TouchMessage.SendObject(c.gameObject, "CheckCatDisp", ""));
			// The skill window, opened by the skill button (the chosen animal): an icon for each animal, chosen by a
			// touch, a locked skill unlocked for coins in its own window.
			Part<CatSkillSelectWindow>(c, "CatSkillSelectWindow", w => {
				w.catSkillUnlockWindow = Part<CatSkillUnlockWindow>(w, "CatSkillUnlockWindow", u => u.unlockCatIcon = Part<CatIcon>(u, "CatIcon", i => i.catManager = Part<CatManager>(i, "Cat", cat => cat.trainingLevelManager = training)));
				Button(w.catSkillUnlockWindow.gameObject, "UnlockButton", null, w.catSkillUnlockWindow.gameObject, "Unlock");
				w.catIconBase = Part<CatIcon>(w, "CatIcon", i => {
					i.catSkillUnlockWindow = w.catSkillUnlockWindow;
					i.catManager = Part<CatManager>(i, "Cat", cat => cat.trainingLevelManager = training);
				});
				Button(w.catIconBase.gameObject, null, null, w.catIconBase.gameObject, "SelectCatSkill");
				w.catSkillButton = Part<CatSkillButton>(c, "CatSkillButton", b => b.catManager = Part<CatManager>(b, "Cat", cat => cat.trainingLevelManager = training));
				Button(w.catSkillButton.gameObject, null, null, w.gameObject, "Open");
			});
			c.tutorialFlontObj = new List<GameObject>(new GameObject[11]);
			c.dressTutorialFlontObj = new List<GameObject>(new GameObject[10]);
			c.dressUpSceneObjectList = new List<GameObject> { c.dressUp.gameObject, c.animalsAnimation.gameObject };
			c.nomalCageObjectList = new List<GameObject> { c.normalCage.gameObject };
		});
		// The name window's panel is the window itself: the tutorial hides its finger while it shows.
		cage.nameInputMessageWindowPanel = cage.nameInputWindow.window;
		cage.nameInputMessageWindowPanel.window = cage.nameInputMessageWindowPanel.gameObject;
		CloseWindows(cage.gameObject);
		// The animals' notice closes by its back button, the gacha by its button back to the cage, the other notices and
		// windows by their close buttons.
		cage.catSelectWindow.catOverBackButton.transform.SetParent(cage.catOverWindow.window.transform, false);
		Button(cage.catSelectWindow.catOverBackButton, null, null, cage.catOverWindow.gameObject, "Close");
		Button(cage.gachawindow, "CloseButton", null, GameObject.Find("Gacha"), "TouchCage");
		CollectionWindow collection = GameObject.Find("CollectionWindow").GetComponent<CollectionWindow>();
		CatSkillSelectWindow skill = GameObject.Find("CatSkillSelectWindow").GetComponent<CatSkillSelectWindow>();
		CloseButtons(cage.catBase.trainingLevelManager.levelUpWindow, cage.userTiredWindow, cage.userTiredMaxWindow, cage.menuWindow, collection.collectionWindow,
			collection.collectionItemBase.itemMessageWindow, skill.catSelectWindow, skill.catSkillUnlockWindow.unlockWindow);
		// A touch on the first start's wallpaper ends it.
		Button(GameObject.Find("firstWallPaper"), null, null, cage.gameObject, "FirstWallPaperAmime");
		CageHeader(cage);
		// The banner, which its check hides when the server turns banners off, once the banner balance has laid out the
		// cage.
		BannerObject banner = Player.Create<BannerObject>(b => b.gameObject.AddComponent<Cross.Android.Ad.AdController>());
		Player.Create<BannerAdCheck>(b => Set(b, "adBanner", banner.gameObject));
		foreach(GameObject hidden in new GameObject[] { cage.finger.gameObject, cage.tutorialMessage, cage.tutorialFillter, cage.dressTutorialFillter, cage.gachaAnime, cage.gachawindow, GameObject.Find("firstWallPaper"), GameObject.Find("rouletteButton"), GameObject.Find("dressFinger") }) {
			hidden.SetActive(false);
		}
	}

	// The cage's header, hidden on a visit but for the friend's like and return buttons; its furniture shop, dress-up
	// window and help are the cage's, its coin shop opens for a skill short of coins; its buttons for visits, the stroke
	// ranking, the dress-up room, the race, the collection and the gacha. The rankings send the cage level. The
	// back key.
	static void CageHeader(CageManager cage) {
		var root = new GameObject("UI Root");
		root.SetActive(false);
		VisitManager visit = cage.visitManager;
		Header header = SceneHeader(root, h => {
			h.helpManager = h.catHelpManager = cage.catHelpManager;
			Set(visit, "goodButton", h.visitGoodButton = Child(visit.gameObject, "visitGoodButton"));
			h.visitReturnButton = Child(visit.gameObject, "visitReturnButton");
		});
		header.furnitureShopWindow.window = cage.furniturShopWindow.gameObject;
		// The dress-up window is the header's, opened by its dress-up button in the dress-up room.
		header.dressUpWindow.window = GameObject.Find("DressUpWindow");
		Button(header.dressUpButton, null, null, root, "OpenDressUpWindow").sendObjects.Add(new TouchMessage.SendObject(cage.gameObject, "SetDressFinger", "5"));
		// The screenshot button: its window shows the shot, which a touch zooms in and back (on its filter too while
		// zoomed), and its share button shares it.
		ScreenShotButton shot = Add<ScreenShotButton>(header.screenShotButton);
		MessageWindow shotWindow = Get<MessageWindow>(shot, "screenShotWindow");
		foreach(GameObject zoom in new[] { Get<UITexture>(shot, "targetTexture").gameObject, Get<GameObject>(shot, "zoomFilter") }) {
			zoom.transform.SetParent(shotWindow.window.transform, false);
			Button(zoom, null, null, shot.gameObject, "TextureZoom");
		}
		Get<GameObject>(shot, "zoomFilter").SetActive(false);
		CloseButtons(header.dressUpWindow, shotWindow);
		GameObject.Find("CatSkillUnlockWindow").GetComponent<CatSkillUnlockWindow>().coinShopWindow = header.coinShopWindow;
		// The furniture shop's buttons (open, use, close) also step the tutorial.
		Button(header.furnitureShopButton, null, null, root, "OpenFurnitureShopWindow").sendObjects.Add(new TouchMessage.SendObject(cage.gameObject, "ClickShopButton", ""));
		Button(cage.furniturShopWindow.gameObject, "ShopCloseButton", null, header.furnitureShopWindow.gameObject, "Close").sendObjects.Add(new TouchMessage.SendObject(cage.gameObject, "CheckBowlDisp", ""));
		Button(header.visitButtonHidden.gameObject, null, null, visit.gameObject, "OpenVisitWindow");
		// Over the visit button its locks: by training level, and by stage level.
		Lock(header.visitButtonHidden.lockSprite.gameObject, header.visitButtonHidden.gameObject, cage.gameObject, "CheckTrainingLevel", "2");
		Lock(Get<UISprite>(visit, "levelLockSprite").gameObject, header.visitButtonHidden.gameObject, root, "CheckLevel", "13");
		Button(header.visitGoodButton, null, null, visit.gameObject, "GoodButton");
		Button(header.visitReturnButton, null, null, visit.gameObject, "SetVisitReturnCage");
		Add<GoodButtonLabel>(Child(header.visitGoodButton, "GoodButtonLabel"));
		CloseButtons(visit.visitWindow, visit.visitDesWindow, visit.visitErrorWindow, visit.visitGoodWindow, Get<MessageWindow>(visit, "getItemWindow"));
		// The visitor panel, shown once players have visited: its ticker opens the visitors' list and its arrow slides
		// it; the list's close button.
		GameObject visitors = Get<GameObject>(visit, "visitorWindow");
		Button(Get<GameObject>(visit, "visitorLabelWindow"), null, null, visit.gameObject, "OpenVisitorWindow").transform.SetParent(visitors.transform, false);
		Button(visit.arrow.gameObject, null, null, visit.gameObject, "MoveVisitorWindow").transform.SetParent(visitors.transform, false);
		CloseButton(visit.visitorListWindow, visit.gameObject, "CloseVisitorWindow");
		visitors.SetActive(false);
		Button(header.strokeRankingButton, null, null, Rankings().gameObject, "SetStrokeRanking");
		Button(header.dressUpSceneButton, null, null, cage.gameObject, "SetDressUpScene");
		// The house plate opens the animals' window (in the tutorial, its next step); the mix button, locked below
		// level 3, is in that window and turns mixing on or off.
		Button(header.catHousePanel, "CatSelectButton", null, cage.gameObject, "OpenCatSelectWindow").sendObjects.Add(new TouchMessage.SendObject(cage.gameObject, "SetFinger", "1"));
		header.mixHidden.transform.SetParent(cage.catSelectWindow.catSelectWindow.window.transform, false);
		Button(header.mixHidden.gameObject, null, null, cage.catSelectWindow.gameObject, "ChangeCouplingMode");
		Lock(header.mixHidden.lockSprite.gameObject, header.mixHidden.gameObject, root, "CheckLevel", "3");
		Button(header.raceButton, null, "RunGame");
		Button(header.collectionButton, null, null, GameObject.Find("CollectionWindow"), "OpenCollectionWindow");
		Button(header.gachaButton, null, null, GameObject.Find("Gacha"), "OpenCollectionRouletteWindow").sendObjects.Add(new TouchMessage.SendObject(cage.gameObject, "SetDressFinger", "1"));
		// The training-level locks of the dress-up room and the dress gacha; their window closes by its button.
		Lock(Get<GameObject>(cage, "dressUpLock"), header.dressUpSceneButton, cage.gameObject, "CheckTrainingLevel", "1");
		Lock(Get<GameObject>(cage, "dressGachaLock"), GameObject.Find("Gacha").GetComponent<GachaTest>().dressUpButton.gameObject, cage.gameObject, "CheckTrainingLevel", "1");
		MessageWindow dressUp = Get<MessageWindow>(cage, "dressUpWindow");
		Get<UILabel>(cage, "dressUpLabel").transform.SetParent(dressUp.window.transform, false);
		CloseButton(dressUp);
		// The achievements button is the cage's too.
		Object.Destroy(cage.achieveButton);
		cage.achieveButton = header.achieveButton;
		Button(header.achieveButton, null, null, cage.gameObject, "ShowAchievementsUI");
		CloseWindows(root);
		Notices(header, root);
		Notices(header, cage.gameObject);
		root.SetActive(true);
		Player.Create<AndroidBackButtonCustom>();
	}

	// A help, closed: its pages (blank art) turned by its buttons, its end closing it.
	static HelpManager Help(Component parent) {
		HelpManager help = Part<HelpManager>(parent, "Help", h => {
			h.helpStatusList.Add(new HelpManager.HelpStatus { tabSpriteList = new List<UISprite>(), tabLabelList = new List<UILabel>() });
			h.resourcesBytesLoader = Part<ResourcesBytesLoader>(h, "HelpPage", l => {
				l.material = new Material();
				l.gameObject.AddComponent<Renderer>();
			});
		});
		Button(help.nextPaperButton.gameObject, null, null, help.gameObject, "NextPaper");
		Button(help.prevPaperButton.gameObject, null, null, help.gameObject, "PrevPaper");
		foreach(GameObject end in new[] { help.endObject, help.flagEndObject }) {
			Button(end, null, null, help.gameObject, "EndPaper");
		}
		help.helpPaper.SetActive(false);
		return help;
	}

	// An animal that shows dress items: a still icon with a dress slot of each type.
	static HamsterAnimation DressedAnimal(Component parent) {
		return Part<HamsterAnimation>(parent, "AnimalsAnimation", a => {
			a.iconFlag = true;
			for(int type = 0; type < (int)DressUp.Type.Max; type++) {
				Part<DressUp>(a, "Dress", d => d.type = (DressUp.Type)type);
			}
		}, "cageManager", "trainingLevelManager");
	}

	// A room's bowl, bed, pool and slide.
	static CageItem Room(CageManager cage, string name) {
		return Part<CageItem>(cage, name, room => {
			room.bowl = Furniture<BowlManager>(room, ORMAccess.CategoryType.Bowl, bowl => bowl.bowlObject = bowl.gameObject);
			room.bed = Furniture<BedManager>(room, ORMAccess.CategoryType.Bed);
			room.pool = Furniture<FurnitureManager>(room, ORMAccess.CategoryType.Pool);
			room.slide = Furniture<FurnitureManager>(room, ORMAccess.CategoryType.Slide);
		});
	}

	// A piece of furniture of that category, moved by its own StationaryMove.
	static T Furniture<T>(Component parent, ORMAccess.CategoryType category, Action<T> setup = null) where T : FurnitureManager {
		return Part<T>(parent, category.ToString(), item => {
			item.category = category;
			item.stationaryMove = item.gameObject.AddComponent<StationaryMove>();
			Player.Fill(item.stationaryMove);
			setup?.Invoke(item);
		});
	}

	// A child of parent named so, with T added as by Add.
	public static T Part<T>(Component parent, string name, Action<T> setup = null, params string[] unset) where T : Component {
		return Add<T>(Child(parent.gameObject, name), setup, unset);
	}

	// Adds T to an object not yet active and fills it as Player.Create does, but the named fields stay unset,
	// as a scene leaves what the code sets at run time.
	static T Add<T>(GameObject go, Action<T> setup = null, params string[] unset) where T : Component {
		T c = go.AddComponent<T>();
		setup?.Invoke(c);
		var none = new GameObject("unset");
		none.SetActive(false);
		foreach(string field in unset) { Set(c, field, none.AddComponent(typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FieldType)); }
		Player.Fill(c);
		foreach(string field in unset) { Set(c, field, null); }
		Object.Destroy(none);
		return c;
	}

	static T Get<T>(object target, string field) {
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	static void Set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static GameObject Child(GameObject parent, string name) {
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static UISprite Sprite(GameObject parent) {
		return Child(parent, "Star").AddComponent<UISprite>();
	}

	// The stage: the board with its block template, the tutorial and the stage manager with its score, result
	// window (back to the map), menu (its back button closes it, its give-up button goes to the map) and
	// footer (hammer and shuffle buttons).
	static void Stage() {
		var root = new GameObject("UI Root");
		root.SetActive(false);
		BlockManager board = Add<BlockManager>(Child(root, "BlockManager"), b => b.blockBase = Add<Block>(Child(b.gameObject, "BlockBase")));
		Score score = Add<Score>(Child(root, "Score"));
		// Before the manager: the window hides itself as it wakes, before the manager's Init.
		ResultWindow result = Add<ResultWindow>(Child(root, "ResultWindow"), r => r.score = score);
		Tutorial tutorial = Child(root, "Tutorial").AddComponent<Tutorial>();
		StageModeManager manager = Add<StageModeManager>(Child(root, "StageModeManager"), m => {
			m.blockManager = tutorial.blockManager = board;
			m.tutorial = tutorial;
			tutorial.stageModeManager = m;
			m.score = score;
			m.resultWindow = result;
			m.effect = Add<Effect>(Child(m.gameObject, "Effect"), e => e.effectLevel = new List<Effect.EffectLevel> {
				new Effect.EffectLevel { combo = 2, spriteName = "combo_1" },
				new Effect.EffectLevel { combo = 4, spriteName = "combo_2" },
				new Effect.EffectLevel { combo = 6, spriteName = "combo_3" },
			});
		});
		Player.Fill(tutorial);
		manager.resultStars = new List<UISprite> { Sprite(manager.resultWindow.gameObject), Sprite(manager.resultWindow.gameObject), Sprite(manager.resultWindow.gameObject) };
		Button(manager.resultWindow.gameObject, "MapButton", "StageSelect000");
		Child(manager.resultWindow.gameObject, "StageShareButton").AddComponent<StageShareButton>();
		Button(manager.menuWindow.gameObject, "BackButton", null, manager.menuWindow.gameObject, "Close");
		Button(manager.menuWindow.gameObject, "GiveUpButton", "StageSelect000");
		Button(manager.hammerObject, null, null, manager.gameObject, "UseHammer");
		Button(manager.shuffleObject, null, null, manager.gameObject, "UseShuffle");
		manager.hammerBuyButton.itemType = BuyDiamondButton.ItemType.HammerOne;
		CloseWindows(root);
		root.SetActive(true);
		Player.Create<Dog>();
	}

	// A button (on the object itself without a name) that sends method to target, then loads scene.
	static TouchMessage Button(GameObject parent, string name, string scene, GameObject target = null, string method = null, string param = "") {
		TouchMessage button = (name == null ? parent : Child(parent, name)).AddComponent<TouchMessage>();
		button.nextSceneName = scene;
		button.sendObjects = new List<TouchMessage.SendObject>();
		if(target != null) { button.sendObjects.Add(new TouchMessage.SendObject(target, method, param)); }
		return button;
	}

	// A popup's close button on its window: it closes the popup, then sends each handler to target.
	static TouchMessage CloseButton(MessageWindow popup, GameObject target = null, params string[] handlers) {
		TouchMessage button = Button(popup.window, "CloseButton", null, popup.gameObject, "Close");
		foreach(string handler in handlers) { button.sendObjects.Add(new TouchMessage.SendObject(target, handler, "")); }
		return button;
	}

	static void CloseButtons(params MessageWindow[] popups) {
		foreach(MessageWindow popup in popups) { CloseButton(popup); }
	}

	// A login or cat bonus closes by its close button as its close animation would end.
	static void Bonus(LoginBonus bonus) {
		Button(bonus.messageWindow.window, "CloseButton", null, bonus.gameObject, "close").sendObjects.Add(new TouchMessage.SendObject(bonus.gameObject, "FinishClose", ""));
	}

	// The unlock announcement closes by its OK button.
	static void Unlock(UnlockManager unlock) {
		unlock.okButton.transform.SetParent(unlock.unlockWindow.window.transform, false);
		Button(unlock.okButton, null, null, unlock.unlockWindow.gameObject, "Close");
	}

	// A lock lies over its button: a touch on it sends the level that unlocks it.
	static void Lock(GameObject lockObject, GameObject button, GameObject target, string method, string level) {
		lockObject.transform.SetParent(button.transform, false);
		Button(lockObject, null, null, target, method, level);
	}

	// Buttons on parent, each named after the handler of target that it sends.
	static GameObject Buttons(GameObject parent, GameObject target, params string[] handlers) {
		foreach(string handler in handlers) { Button(parent, handler, null, target, handler); }
		return parent;
	}

	// The run: the runner with its dress slots, three ground pieces with seeds and obstacles, named as
	// the collision checks expect.
	static void RunGame() {
		RunGameManager run = Player.Create<RunGameManager>(m => {
			m.groundList = new List<GroundBase>();
			for(int type = 0; type < (int)DressUp.Type.Max; type++) {
				DressUp dress = Player.Create<DressUp>(d => d.type = (DressUp.Type)type);
				dress.transform.parent = m.transform;
			}
			m.charactorManager = Player.Create<Charactor>(c => c.name = "HumsterRoot");
			m.charactorManager.eatRangeCollider.name = "EatRange";
			GameOverColider fall = m.charactorManager.gameOverCollider.gameObject.AddComponent<GameOverColider>();
			fall.charactorManager = m.charactorManager;
			fall.charactor = m.charactorManager.charactor;
			typeof(RunGameManager).GetField("dressSet", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m, true);
		});
		// As the editor fills the dress lists from the slots, once the runner is there.
		run.SendMessage("OnValidate", null, SendMessageOptions.DontRequireReceiver);
		// The result window: retry (refused past the day's runs) and back to the cage.
		Button(run.resultWindow.window, "RetryButton", null, run.gameObject, "SetEventData");
		Button(run.resultWindow.window, "BackButton", "Cage");
		CloseButton(run.raceDaily);
		CloseWindows(run.gameObject);
		Player.Create<MoveBackGround>(b => b.moveX = 60f);
		for(int i = 0; i < 3; i++) {
			GroundBase ground = Player.Create<GroundBase>(g => {
				g.name = "Ground";
				g.runGameManager = run;
				g.itemList = new List<ScoreItem> { Player.Create<ScoreItem>(item => {
					item.rungameManager = run;
					item.charactor = run.charactorManager.transform;
				}) };
			});
			foreach(Obstacle obstacle in new[] { ground.obstacleObject, ground.obstacleObject2, ground.obstacleObject3 }) {
				obstacle.charactorManager = run.charactorManager;
			}
			ground.obstacleObject.name = "Obstacle1";
			run.groundList.Add(ground);
		}
	}
}
