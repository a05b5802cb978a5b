using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class GachaTests : HostTest {
	static void English() {
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
	}

	// The stage select with its login bonus, run until the server's answer is read.
	static LoginBonus LoginBonusShown() {
		Host.Boot();
		English();
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(2);
		LoginBonus bonus = GameObject.Find("LoginBonus").GetComponent<LoginBonus>();
		LocalServer.RunUntil(() => Field<LoginBonus.LoginBonusFlag>(bonus, "loginBonusFlag") != null);
		Player.Run(90);
		return bonus;
	}

	[Fact]
	public void ANewDaysLoginGrantsThatDaysBonusAndResetsTheDailyCountsTheSameDayGrantsNothing() {
		using var local = new LocalServer();
		LoginBonus bonus = LoginBonusShown();
		Assert.True(bonus.messageWindow.window.activeSelf);
		Assert.Equal(100, SaveData.instance.data.coinNum);
		Assert.Equal("You got Coin x100!", bonus.itemLabel.text);
		Assert.Equal("Day 1 consecutive login.", bonus.continueLabel.text);
		Assert.True(GameObject.Find("bonus_0_0").GetComponent<LoginBonusBase>().check.gameObject.activeSelf);
		Assert.Equal(101, RouletteManager.roulette_list[0].id);
		Press(bonus.messageWindow.window, "CloseButton");
		Assert.False(bonus.messageWindow.window.activeSelf || bonus.loginBonusPanel.activeSelf || bonus.dispFilter.activeSelf);

		// The cage's cat bonus opens after it, once, and pays too.
		OpenCage();
		Player.Run(90);
		Assert.True(Find<LoginBonus>("CatBonus").messageWindow.window.activeSelf);
		Assert.Equal((200, 1), (SaveData.instance.data.coinNum, SaveData.instance.data.totalLoginDayCat));

		// The next day, in a row: the second cell pays and the day's counters start again.
		local.server.players.Get(Global.deviceId).lastCheck = DateTime.Today.AddDays(-1);
		SaveData.instance.data.raceDaily = SaveData.instance.data.cageGoodNumDaily = SaveData.instance.data.stageCreateDaily = 2;
		SaveData.instance.Save();
		Restart();
		bonus = LoginBonusShown();
		Assert.Equal(300, SaveData.instance.data.coinNum);
		Assert.Equal((2, 2), (SaveData.instance.data.continueLoginTotal, SaveData.instance.data.totalLoginDay));
		Assert.Equal((0, 0, 0), (SaveData.instance.data.raceDaily, SaveData.instance.data.cageGoodNumDaily, SaveData.instance.data.stageCreateDaily));
		Assert.True(GameObject.Find("bonus_1_0").GetComponent<LoginBonusBase>().check.gameObject.activeSelf);
		Assert.False(GameObject.Find("bonus_0_0").GetComponent<LoginBonusBase>().check.gameObject.activeSelf);

		// The same day again: nothing opens or pays.
		SaveData.instance.data.raceDaily = 1;
		SaveData.instance.Save();
		Restart();
		bonus = LoginBonusShown();
		Assert.False(bonus.loginBonusPanel.activeSelf);
		Assert.Equal((300, 1), (SaveData.instance.data.coinNum, SaveData.instance.data.raceDaily));
	}

	[Fact]
	public void TheCollectionShowsOwnedAndMissingItemsAndFiveTenAndTwentyKindsEachGiveTheirAnimalOnce() {
		Host.Boot();
		English();
		for(int i = 0; i < 9; i++) { SaveData.instance.collectionNumList[i * 2] = i + 1; }
		OpenCage();
		CollectionWindow window = Find<CollectionWindow>("CollectionWindow");
		CollectionManager manager = window.collectionManager;
		Find<Header>("UI Root").collectionButton.SendMessage("OnClick");
		Player.Frame();
		List<CollectionItem> items = Field<List<CollectionItem>>(window, "saveCollectionList");
		Assert.Equal(48, items.Count);
		Assert.True(items[4].numLabel.text == "3" && items[4].sprite.color == Color.white);
		Assert.True(items[5].numLabel.text == "0" && items[5].sprite.color == Color.black);
		Assert.Equal("c_2_2", items[5].sprite.spriteName);
		items[5].gameObject.SendMessage("OnClick");
		Assert.Equal("Collection 6", items[5].itemMessageWindow.titleLabel.text);

		// Nine kinds: the animals button gives animal 11, once; ten are not reached.
		Assert.True(manager.animalsButton.activeSelf && !manager.helpButton.activeSelf);
		manager.animalsButton.SendMessage("OnClick");
		manager.animalsButton.SendMessage("OnClick");
		Assert.Single(SaveData.instance.oRMAccess.GetDataItemList(ORMAccess.CategoryType.Cat, 11));
		Assert.True(manager.itemGetWindow.openFlag);
		Assert.Equal("chara_11_1", manager.itemGetSprite.spriteName);
		Assert.Equal("5 types collected reward!", manager.itemGetWindow.titleLabel.text);
		window.OpenCollectionWindow();
		Assert.True(!manager.animalsButton.activeSelf && manager.helpButton.activeSelf);

		// Twenty kinds: animals 18 and 19 in turn.
		for(int i = 0; i < 20; i++) { SaveData.instance.collectionNumList[i] = 1; }
		foreach(int animal in new[] { 18, 19 }) {
			window.OpenCollectionWindow();
			manager.animalsButton.SendMessage("OnClick");
			Assert.Single(SaveData.instance.oRMAccess.GetDataItemList(ORMAccess.CategoryType.Cat, animal));
		}
		Assert.Equal("20 types collected reward!", manager.itemGetWindow.titleLabel.text);
		window.OpenCollectionWindow();
		Assert.False(manager.animalsButton.activeSelf);
	}

	// The cage of a player with a name, so no name window opens over it.
	static void OpenCage() {
		SaveData.instance.data.userName = "Player";
		SceneManager2.instance.Load("Cage");
		Player.Run(3);
	}

	static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	static void Press(string button) {
		GameObject.Find(button).SendMessage("OnClick");
	}

	[Fact]
	public void TheGachaListComesFromTheServerASpinPaysPicksByWeightAndGivesTheItem() {
		using var local = new LocalServer();
		var start = new List<GachaTest.RouletteList>(GachaTest.roulette_list);
		local.server.data["gaccaList"] = JsonMapper.ToObject(@"[
			{""id"": 1, ""gacca_id"": 1, ""weight"": 300, ""e_cat"": 1},
			{""id"": 2, ""gacca_id"": 1, ""weight"": 0, ""piece_id"": 1, ""piece_weight"": 5, ""e_cat"": 73, ""e_id"": 1, ""rare"": 1},
			{""id"": 3, ""gacca_id"": 1, ""weight"": 1, ""piece_id"": 2, ""piece_weight"": 5, ""e_cat"": 73, ""e_id"": 5, ""rare"": 1},
			{""id"": 4, ""gacca_id"": 2, ""weight"": 15, ""e_cat"": 21},
			{""id"": 5, ""gacca_id"": 2, ""weight"": 1, ""piece_id"": 1, ""piece_weight"": -1, ""e_cat"": 75, ""e_id"": 1, ""e_vol"": 4, ""rare"": 4}]");
		try {
			Host.Boot();
			English();
			SaveData.instance.data.coinNum = 300;
			OpenCage();
			LocalServer.RunUntil(() => GachaTest.roulette_list.Count == 5);
			GachaTest gacha = Find<GachaTest>("Gacha");
			BuyDiamondWindow buy = Find<BuyDiamondWindow>("BuyDiamondWindow");
			Find<Header>("UI Root").gachaButton.SendMessage("OnClick");
			Assert.Equal("x300", gacha.priceLabel.text);

			gacha.collectionRouletteButton.gameObject.SendMessage("OnClick");
			Press("BuyButton");
			Assert.Equal(0, SaveData.instance.data.coinNum);
			Assert.Equal((0, 1), (SaveData.instance.collectionNumList[0], SaveData.instance.collectionNumList[4]));
			Assert.True(Field<GameObject>(gacha, "newLabelCollrction").activeSelf);
			Player.Run(70);
			Assert.False(Field<Animator>(gacha, "gachaAnimator").gameObject.activeSelf);
			Assert.True(gacha.collectionRouletteButton.gameObject.activeInHierarchy);

			// Short of coins, the shortage notice opens and nothing is drawn; a ticket pays instead.
			gacha.collectionRouletteButton.gameObject.SendMessage("OnClick");
			Press("BuyButton");
			Assert.True(buy.buyCheckWindow.messageWindow.openFlag);
			Assert.Equal(1, SaveData.instance.collectionNumList[4]);
			SaveData.instance.data.collectionGachaTicket = 1;
			Press("BuyButton");
			Assert.Equal((0, 0, 2), (SaveData.instance.data.collectionGachaTicket, SaveData.instance.data.coinNum, SaveData.instance.collectionNumList[4]));
			// A touch on the animation skips it, once the prize is out.
			GameObject anime = Field<Animator>(gacha, "gachaAnimator").gameObject;
			anime.SendMessage("OnClick");
			Assert.True(anime.activeSelf);
			Player.Run(35);
			anime.SendMessage("OnClick");
			Assert.False(anime.activeSelf);
			Assert.True(gacha.collectionRouletteButton.gameObject.activeInHierarchy);
			Assert.False(Field<GameObject>(gacha, "newLabelCollrction").activeSelf);

			// The dress-up gacha's first spin is free: the item is held and the animal shows it.
			gacha.dressUpButton.gameObject.SendMessage("OnClick");
			Press("BuyButton");
			Assert.Equal((1, 0), (SaveData.instance.GetDress(DressUp.Type.Clothes, 4), SaveData.instance.data.diamondPoint));
			Assert.Equal(1, SaveData.instance.data.gachaFree);
			Player.Frame();
			Assert.Equal(4, gacha.animalsAnimation.GetComponentsInChildren<DressUp>(true).First(d => d.type == DressUp.Type.Clothes).ItemNo);
			LocalServer.RunUntil(() => local.server.players.actions.Count == 6);
			Assert.Equal(2, local.server.players.actions.Count(a => a.fields["action_state01"] == "5"));
		}
		finally {
			GachaTest.roulette_list = start;
		}
	}

	[Fact]
	public void DressUpWearsAnOwnedItemTakesItOffAndAFullCapacityOpensItsPurchase() {
		Host.Boot();
		English();
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.DressUpGacha, (int)DressUp.Type.Head, 2);
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.DressUpGacha, (int)DressUp.Type.Head, 2);
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.DressUpGacha, (int)DressUp.Type.Face, 3);
		// In the dress-up room, past the cage's tutorial, the header's dress-up button opens the window.
		CageManager.CatTutorialFlag = CageManager.DressUpScene = true;
		OpenCage();
		Find<Header>("UI Root").dressUpButton.SendMessage("OnClick");
		Player.Run(2);
		DressUpWindow window = Find<DressUpWindow>("DressUpWindow");
		Assert.Equal(10, window.dressUpItemList.Count);
		Assert.Equal("Lv:2", window.dressUpItemList[1].itemNumLabel.text);
		window.dressUpItemList[0].gameObject.SendMessage("OnClick");
		window.dressUpItemList[1].gameObject.SendMessage("OnClick");
		Assert.Equal(2, SaveData.instance.GetUseDress(DressUp.Type.Head));
		Player.Frame();
		Assert.True(window.dressUpItemList[1].checkSprite.gameObject.activeSelf);
		Assert.Equal(2, window.animalsAnimation.GetComponentsInChildren<DressUp>(true).First(d => d.type == DressUp.Type.Head).ItemNo);
		Assert.Equal("2", window.staminaLabel.text);

		// One worn fills the one place: on the face tab, the face opens the place's purchase; bought, it is worn too.
		GameObject.Find("FaceTab").SendMessage("OnClick");
		Player.Frame();
		window.dressUpItemList[2].gameObject.SendMessage("OnClick");
		BuyDiamondWindow buy = Find<BuyDiamondWindow>("BuyDiamondWindow");
		Assert.True(buy.messageWindow.openFlag);
		Assert.Equal("Dress slot\n×1", buy.descriptionLabel.text);
		Assert.Equal(0, SaveData.instance.GetUseDress(DressUp.Type.Face));
		SaveData.instance.data.diamondPoint = 10;
		Press("BuyButton");
		window.dressUpItemList[2].gameObject.SendMessage("OnClick");
		Assert.Equal((2, 3), (SaveData.instance.data.dressCapacity, SaveData.instance.GetUseDress(DressUp.Type.Face)));
		Assert.Equal("3", window.staminaLabel.text);

		// Taken off.
		Player.Frame();
		window.dressUpItemList[2].gameObject.SendMessage("OnClick");
		Assert.Equal((0, 1), (SaveData.instance.GetUseDress(DressUp.Type.Face), SaveData.instance.GetDressUseNum()));
	}

	// Past the cage's tutorial, at the dress-up's training level with the free spin used: in the dress-up room the
	// tutorial's finger goes from the header's dress-up button to the tab of the owned part, onto it, and wearing it ends
	// the tutorial for good.
	[Fact]
	public void TheDressUpTutorialIsFollowedByItsButtonsToItsEnd() {
		Host.Boot();
		English();
		SaveData.instance.data.trainingExp = 94;
		SaveData.instance.data.gachaFree = 1;
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.DressUpGacha, (int)DressUp.Type.Clothes, 5);
		CageManager.CatTutorialFlag = CageManager.DressUpScene = true;
		OpenCage();
		CageManager cage = Find<CageManager>("CageManager");
		Assert.Equal("Dress up fox with new parts.", cage.tutorialLabel.text);
		Header header = Find<Header>("UI Root");
		header.dressUpButton.SendMessage("OnClick");
		Player.Frame();
		Assert.Equal("Please select partd you want to use.", cage.tutorialLabel.text);
		// Another type's tab keeps the finger on the tabs.
		Press("HeadTab");
		Player.Frame();
		Assert.Equal(5, CageManager.DressUpTutorialFlag);
		Press("ClothesTab");
		Player.Frame();
		DressUpWindow window = Find<DressUpWindow>("DressUpWindow");
		Assert.Equal(window.dressUpItemList[4].transform.localPosition + new Vector3(-10, 70), Field<GameObject>(cage, "dressFinger").transform.localPosition);
		Assert.True(CageManager.notOpenWindow);
		window.dressUpItemList[4].gameObject.SendMessage("OnClick");
		Player.Frame();
		Assert.Equal(5, SaveData.instance.GetUseDress(DressUp.Type.Clothes));
		Assert.Equal("Parametor of the followings\nwill reflect by race.", cage.tutorialLabel.text);
		OpenCage();
		Assert.False(Find<CageManager>("CageManager").tutorialMessage.activeSelf);
		Assert.False(CageManager.notOpenWindow);
	}
}
